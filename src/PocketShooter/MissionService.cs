/*
 * Tracks story mission progress and turns area definitions into SMArea models that carry unlock,
 * completion and per-mission availability. The completed-mission set is built lazily from
 * persistence: every story mission up to the last completed area, plus the missions completed
 * individually since then. An area unlocks when the area before it is complete. When the medal A/B
 * test is on, medal totals add extra gates. Finishing or undoing a mission updates both the
 * in-memory set and persistence, fires CompletedStoryMission, and moves the current area to the
 * last unlocked one.
 */
using MiniJSON;
using System.Collections.Generic;
using System.Linq;

namespace PocketShooter
{
	public class MissionService : AbstractService, IMissionService
	{
		public static readonly int MAX_STARS_PER_MISSION = 3;

		private const string DefaultFirstMissionId = "north_america_a0_s1";

		private SMArea _currentArea;
		private ContinentDefinition _selectedContinent;
		private HashSet<string> _completedStoryMissions;
		private readonly string _baseConfigPath;

		public event System.Action CompletedStoryMission = delegate {};
		public event System.Action MissionSelectionChanged = delegate {};

		public MissionService(string baseConfigPath)
		{
			_baseConfigPath = baseConfigPath;
		}

		public static string FirstMissionId
		{
			get
			{
				string customFirstMission = Config.GetText("first_mission_id");
				return !string.IsNullOrEmpty(customFirstMission)
					? customFirstMission
					: DefaultFirstMissionId;
			}
		}

		protected override void DisposeManagedResources()
		{
			base.DisposeManagedResources();

			CompletedStoryMission = delegate { };
			MissionSelectionChanged = delegate { };
		}

		public SMArea CurrentArea
		{
			// Built on first read from the last unlocked, available area, then cached until a
			// select or finish replaces it.
			get => _currentArea ?? (_currentArea = CreateAreaModel(LastUnlockedAreaDefinition()));
			private set => _currentArea = value;
		}

		public SMArea LastUnlockedArea => CreateAreaModel(LastUnlockedAreaDefinition());

		public SMArea LastAvailableArea => CreateAreaModel(LastAvailableAreaDefinition());

		public Option<MissionID> FirstEnabledMissionID
			=> LastUnlockedArea.FirstEnabledStoryMission.Select(d => d.MissionID);

		public ContinentDefinition SelectedContinent
		{
			get => _selectedContinent ?? (_selectedContinent = Definitions.Continents.GetFirstContinent());
			private set => _selectedContinent = value;
		}

		private HashSet<string> CompletedStoryMissions
		{
			get
			{
				// The cache is built once per service. CheatUndoMission resets it to null so that
				// the next read rebuilds it from persistence.
				if (_completedStoryMissions == null)
				{
					PEStoryMissions peStoryMissions = Persistency.PeStoryMissions;

					_completedStoryMissions = new HashSet<string>();

					AreaID id = peStoryMissions.LastCompletedArea;

					// When no area has been fully completed, only the individually listed missions
					// count.
					if (id != null)
					{
						var missions = Definitions.Areas.GetStoryMissionsUpTo(id);

						foreach (MissionDefinition missionDefinition in missions)
						{
							if (missionDefinition.IsStoryMission)
							{
								_completedStoryMissions.Add(missionDefinition.ID());
							}

						}
					}

					foreach (MissionID minimalId in peStoryMissions.CompletedStoryMissions)
					{
						_completedStoryMissions.Add(Definitions.Missions.GetByID(minimalId).ID());
					}
				}

				return _completedStoryMissions;
			}
		}

		/// <summary>
		/// Only the in-memory set changes; persistence does not. If the set was not built yet, it
		/// starts empty, so persisted progress is not loaded afterwards.
		/// </summary>
		public void ForceFinishStoryMission(bool isRunningFromTestEnviroment, string missionId)
		{
			PSAssert.Validate(isRunningFromTestEnviroment, "Uncle Bob will hunt you down. This is only for tests.");

			if (isRunningFromTestEnviroment)
			{
				if (_completedStoryMissions == null)
				{
					_completedStoryMissions = new HashSet<string>();
				}

				_completedStoryMissions.Add(missionId);
			}
		}

		/// <summary>
		/// Walks the list in the given order and returns the first area that is unlocked with that
		/// mission enabled. If none qualifies, it returns the area of the last mission walked, and
		/// null for an empty list.
		/// </summary>
		private SMArea FirstUnlockedAndEnabledOrLast(List<MissionDefinition> missionDefinitions)
		{
			SMArea foundArea = null;
			foreach (MissionDefinition missionDefinition in missionDefinitions)
			{
				foundArea = CreateAreaModel(missionDefinition);
				if ((foundArea.IsUnlocked && foundArea.IsMissionEnabled(missionDefinition.ID())))
				{
					break;
				}
			}

			return foundArea;
		}

		/// <summary>
		/// Always returns three entries, in the order reptile, bionic, droid. Each type is tried
		/// from the highest MissionID down. An entry is null when no mission of that type exists.
		/// </summary>
		public IEnumerable<SMArea> GetOneRaidMissionPerType()
		{
			var raidAreas = new List<SMArea>();

			var raidReptileMissions = Definitions.Missions.All
				.Where(m => m.Type == MissionDefinitionBase.MissionType.raid_reptile)
				.OrderByDescending(m => m.MissionID)
				.ToList();

			raidAreas.Add(FirstUnlockedAndEnabledOrLast(raidReptileMissions));

			var raidBionicMissions = Definitions.Missions.All
				.Where(m => m.Type == MissionDefinitionBase.MissionType.raid_bionic)
				.OrderByDescending(m => m.MissionID)
				.ToList();

			raidAreas.Add(FirstUnlockedAndEnabledOrLast(raidBionicMissions));

			var raidDroidMissions = Definitions.Missions.All
				.Where(m => m.Type == MissionDefinitionBase.MissionType.raid_droid)
				.OrderByDescending(m => m.MissionID)
				.ToList();

			raidAreas.Add(FirstUnlockedAndEnabledOrLast(raidDroidMissions));

			return raidAreas;
		}

		/// <summary>
		/// Raid missions read "&lt;levelName&gt;_enc.txt" inside the level folder; other missions
		/// read the file named by enemy_config there. Returns null when the file cannot be loaded.
		/// </summary>
		public Dictionary<string, object> GetLevelConfig(MissionDefinitionBase missionDefinition, string levelName)
		{
			string levelPath = Paths.Combine(_baseConfigPath, "Levels/", levelName);

			if (missionDefinition.IsRaidMission)
			{
				levelPath = levelPath + "/" + levelName + "_enc";
			}
			else
			{
				levelPath = levelPath + "/" + missionDefinition.enemy_config;
			}

			string json = TextLoader.LoadTextFromFile(string.Format("{0}.txt", levelPath));
			if (json == null)
			{
				return null;
			}

			var result = Json.Deserialize(json) as Dictionary<string, object>;
			PSAssert.IsNotNull(result, "json was not deserialized");
			return result;
		}

		public bool NextAreaExists(AreaDefinition areaDefinition)
		{
			return Definitions.Areas.GetNextAreaOf(areaDefinition) != null;
		}

		private SMArea CreateAreaModel(MissionDefinition missionDefinition)
		{
			PSAssert.IsNotNull(missionDefinition, "invalid param missionDefiniton");

			// Matches the mission to the first area definition that shares its area value.
			var foundAreaDef = Definitions.Areas.All.FirstOrDefault(areaDef => areaDef.area == missionDefinition.area);
			PSAssert.IsNotNull(foundAreaDef, "area not found for mission: {0}", missionDefinition.ID());
			return CreateAreaModel(foundAreaDef, missionDefinition);
		}

		private SMArea CreateAreaModel(AreaDefinition areaDefinition, MissionDefinitionBase missionDefinition = null)
		{
			PSAssert.IsNotNull(areaDefinition, "invalid area definition");

			bool isCompleted = AreaIsCompleted(areaDefinition);
			bool isUnlocked = AreaIsUnlocked(areaDefinition);
			bool isCompleteByMedals = AreaIsCompletedByMedals(areaDefinition);
			bool isUnlockedByMedals = AreaIsUnlockedByMedals(areaDefinition);

			List<string> completedIDs = new List<string>();
			List<string> availableIDs = new List<string>();
			// The mission lists are filled only when the area is unlocked by both progress and
			// medals, so a locked area reports none available.
			if (isUnlocked && isUnlockedByMedals)
			{
				foreach (MissionDefinition missionDef in areaDefinition.AllValidMissions)
				{
					string missionDefId = missionDef.ID();
					if (IsMissionComplete(missionDefId))
					{
						completedIDs.Add(missionDefId);
					}
					else
					{
						availableIDs.Add(missionDefId);
					}
				}

				// A mission link keeps its End mission out of the available list until its Start
				// mission is complete. This chains missions inside an area.
				foreach (MissionLinkDefinition missionLinkDef in Definitions.MissionsLinks.All)
				{
					if (!IsMissionComplete(missionLinkDef.Start))
					{
						availableIDs.Remove(missionLinkDef.End);
					}
				}
			}

			return new SMArea(
				areaDefinition,
				missionDefinition,
				isUnlocked,
				isUnlockedByMedals,
				isCompleted,
				isCompleteByMedals,
				availableIDs,
				completedIDs
			);
		}

		public void FinishMission(MissionDefinition missionDefinition)
		{
			PSAssert.Validate(missionDefinition.IsStoryMission, "not a story mission, cannot finish it.");

			string missionId = missionDefinition.ID();

			// Calling this again for an already completed mission does nothing.
			if (!CompletedStoryMissions.Contains(missionId))
			{
				// This is added before the area check so that AreaIsCompleted counts the mission
				// just finished.
				CompletedStoryMissions.Add(missionId);

				PEStoryMissions storyMissions = Persistency.PeStoryMissions;

				if (AreaIsCompleted(Definitions.Areas.GetByID(missionDefinition.AreaID)))
				{
					// Once the area is done, persistence keeps only LastCompletedArea and drops
					// the per-mission list. The lazy loader rebuilds those missions from the area
					// instead.
					storyMissions.LastCompletedArea = missionDefinition.AreaID;
					storyMissions.CompletedStoryMissions.Clear();
				}
				else
				{
					storyMissions.CompletedStoryMissions.Add(missionDefinition.MissionID);
				}

				CompletedStoryMission();
				// This must run before SmartSelectNextMission, because it compares CurrentArea
				// with the last unlocked area and asks for the continent view only when they
				// differ.
				RequestContinentViewAfterClearingAnArea(missionDefinition);
				SmartSelectNextMission();
			}
		}

		public void AwardReward(Item reward, float comboCoinMod)
		{
			if (reward != null && reward.Id == "coins" && comboCoinMod > 0.0f)
			{
				// The amount is truncated after scaling. For example, 100 coins with a modifier of
				// 0.5 gives 150, and 15 coins with 0.3 gives 19.
				reward.Amount = (int)(reward.Amount * (1 + comboCoinMod));
			}

			Persistency.Inventory.Add(reward);
		}

		public void CheatUndoMission()
		{
			PEStoryMissions missions = Persistency.PeStoryMissions;

			int lastIndex = missions.CompletedStoryMissions.Count - 1;

			// With missions listed individually, only the most recent one is removed and its score
			// reset.
			if (lastIndex >= 0)
			{
				var last = missions.CompletedStoryMissions[lastIndex];
				Persistency.PeStoryMissions.SetScore(Definitions.Missions.GetByID(last), 0, 0);

				missions.CompletedStoryMissions.RemoveAt(lastIndex);
			}
			else
			{
				// Otherwise it steps back one whole area and re-lists all of that area's story
				// missions except the last, whose score is reset.
				var lastComplete = missions.LastCompletedArea;
				var prevArea = lastComplete.PreviousAreaID();

				// An area whose previous id is itself is treated as the first area, so no area
				// counts as completed afterwards.
				if (lastComplete == prevArea)
				{
					prevArea = null;
				}

				missions.LastCompletedArea = prevArea;

				var missionDefinitions = Definitions.Areas.GetByID(lastComplete).StoryMissions;

				missions.CompletedStoryMissions.Clear();
				for (int i = 0; i < missionDefinitions.Count - 1; ++i)
				{
					missions.CompletedStoryMissions.Add(missionDefinitions[i].MissionID);
				}

				var last = missionDefinitions[missionDefinitions.Count - 1];
				Persistency.PeStoryMissions.SetScore(last, 0, 0);
			}

			_completedStoryMissions = null;

			CompletedStoryMission();
			SmartSelectNextMission();
		}

		/// <summary>
		/// The checks run in a fixed order, so a locked area that is also short of medals reports
		/// locked, not locked_medals.
		/// </summary>
		public AreaStatus GetAreaStatus(AreaDefinition areaDefinition)
		{
			if (!AreaIsAvailable(areaDefinition))
			{
				return AreaStatus.coming_soon;
			}

			if (!AreaIsUnlocked(areaDefinition))
			{
				return AreaStatus.locked;
			}

			if (!AreaIsUnlockedByMedals(areaDefinition))
			{
				return AreaStatus.locked_medals;
			}

			return AreaIsCompleted(areaDefinition) && AreaIsCompletedByMedals(areaDefinition)
				? AreaStatus.cleared
				: AreaStatus.active;
		}

		private bool AreaIsUnlockedByMedals(AreaDefinition areaDefinition)
		{
			if (!Definitions.ABTests.UseMedalSystem())
			{
				return true;
			}

			var scoreService = ServiceLocator.Get<ScoreService>();
			return scoreService.GetTotalMedalsWon() >= areaDefinition.medals_required;
		}

		private bool AreaIsCompletedByMedals(AreaDefinition areaDefinition)
		{
			if (!Definitions.ABTests.UseMedalSystem())
			{
				return true;
			}

			// The area needs full marks on every story mission. For example, 4 story missions × 3
			// = 12 medals.
			int medals_needed = areaDefinition.StoryMissions.Count * MAX_STARS_PER_MISSION;
			var scoreService = ServiceLocator.Get<ScoreService>();
			var medals_won = scoreService.MedalsWonInArea(areaDefinition);
			return medals_won >= medals_needed;
		}

		private bool AreaIsUnlocked(AreaDefinition areaDefinition)
		{
			PSAssert.Validate(areaDefinition != null, "area definition can not be null");

			AreaDefinition previousDefinition = Definitions.Areas.GetPreviousAreaOf(areaDefinition);
			bool noPreviousArea = previousDefinition == null;
			if (noPreviousArea)
			{
				return true;
			}

			// Only progress completion of the previous area counts here; medal completion of that
			// area does not.
			return AreaIsCompleted(previousDefinition);
		}

		private bool AreaIsAvailable(AreaDefinition areaDefinition)
		{
			return areaDefinition.available;
		}

		private bool AreaIsUnlockedAndAvailable(AreaDefinition areaDefinition)
		{
			bool unlockedAndAvailable = AreaIsAvailable(areaDefinition) && AreaIsUnlocked(areaDefinition);
			return unlockedAndAvailable && (!Definitions.ABTests.UseMedalSystem() || AreaIsUnlockedByMedals(areaDefinition));
		}

		public void SelectArea(AreaDefinition areaDefinition)
		{
			CurrentArea = CreateAreaModel(areaDefinition);
		}

		private bool AreaIsCompleted(AreaDefinition areaDefinition)
		{
			var missions = areaDefinition.RequiredMissions;

			// An area with no required missions never counts as completed.
			return missions.Count > 0 && missions.All(IsMissionComplete);
		}

		public bool IsMissionComplete(string missionId)
		{
			return CompletedStoryMissions.Contains(missionId);
		}

		public bool IsMissionComplete(MissionDefinition mission)
		{
			return IsMissionComplete(mission.ID());
		}

		public MissionDefinitionBase GetSelectedMission()
		{
			return CurrentArea.SelectedMission.Value;
		}

		public void SetSelectedMission(MissionDefinitionBase mission)
		{
			CurrentArea = CreateAreaModel(CurrentArea.Definition, mission);
		}

		public string GetTeaserImageForMission(MissionDefinitionBase mission)
		{
			LoadingScreenDefinition storyLoadingScreenDef = Definitions.LoadingScreen.GetByID(mission.story_type);
			return !string.IsNullOrEmpty(storyLoadingScreenDef.loading_screen_image)
									? "UINEW/loading_screen/" + storyLoadingScreenDef.loading_screen_image
									: null;
		}

		private AreaDefinition LastAvailableAreaDefinition()
		{
			// Enumerable.Last throws InvalidOperationException when no area matches.
			return Definitions.Areas.All.Last(AreaIsAvailable);
		}
		
		private AreaDefinition LastUnlockedAreaDefinition()
		{
			return Definitions.Areas.All.Last(AreaIsUnlockedAndAvailable);
		}

		private void SmartSelectNextMission()
		{
			CurrentArea = CreateAreaModel(LastUnlockedAreaDefinition());
		}

		private void RequestContinentViewAfterClearingAnArea(MissionDefinitionBase missionDefinition)
		{
			if (missionDefinition.IsStoryMission && LastUnlockedAreaDefinition().id != CurrentArea.Definition.id && GameController.Instance != null)
			{
				GameController.Instance.RequestMapView(MapViewType.continent);
			}
		}

		public void SelectPrevContinent()
		{
			// At either end of the continent order, the selection stays where it is.
			ContinentDefinition prevCont = Definitions.Continents.GetPreviousContinentOf(SelectedContinent);
			SelectedContinent = prevCont ?? SelectedContinent;
		}

		public void SelectNextContinent()
		{
			ContinentDefinition nextCont = Definitions.Continents.GetNextContinentOf(SelectedContinent);
			SelectedContinent = nextCont ?? SelectedContinent;
		}

		public void SelectContinent(ContinentDefinition continentDef)
		{
			SelectedContinent = continentDef;
		}

		public MissionDefinition GetHighestLevelMission()
		{
			MissionDefinition hardest = null;

			foreach (string missionId in CompletedStoryMissions)
			{
				PSAssert.ValidString(missionId);
				var mission = Definitions.Missions.GetByID(missionId);

				PSAssert.IsNotNull(mission, "id does not match any mission " + missionId);
				PSAssert.Validate(mission.IsStoryMission, "not a story mission " + missionId);

				// Picks the completed mission with the highest EnemyMax. On a tie, whichever the
				// set yields later wins, and set order is not defined.
				if (hardest == null || mission.EnemyMax >= hardest.EnemyMax)
				{
					hardest = mission;
				}
			}

			if (hardest == null)
			{
				// With nothing completed, it falls back to the first defined mission.
				hardest = Definitions.Missions.All[0];
			}
			return hardest;
		}
	}
}
