/*
 * Holds every definition table in static fields, which stay null until InitializeDefinitions fills
 * them, and then joins rows across tables. InitializeDefinitions sets ABTests and the folder first
 * because Load reads both, then loads the tables one after another, and calls Link last because
 * Link reads continents, areas, missions, players and XP rows together. Items and Raid are
 * containers: each is created first, and then its sub-registries are loaded in place one at a
 * time.
 */
using System.IO;
using System.Linq;

namespace PocketShooter
{
	/// <summary>
	/// The definition tables, loaded once from root + Configs/Definitions/Exported/&lt;variant&gt;/. A
	/// table is read from the first file that exists among the names its A/B test variants give
	/// (ABTests.GetVariantNames), each with the extension .txt.
	/// </summary>
	public static class Definitions
	{
		/// <summary>
		/// Set before any table is loaded, because Load asks it for each table's candidate file
		/// names.
		/// </summary>
		public static ABTests ABTests;

		public static Continents Continents;
		public static Areas Areas;
		public static Missions Missions;
		public static DefinitionsRegistry<MissionLinkDefinition> MissionsLinks;
		public static DefinitionsRegistry<LoadingScreenDefinition> LoadingScreen;
		public static DefinitionsRegistry<StorySequenceDefinition> StorySequences;
		public static DefinitionsRegistry<UnlockDefinition> Unlocks;
		public static DefinitionsRegistry<XPDefinition> XPs;
		public static DefinitionsRegistry<PlayerDefinition> Players;
		public static MedalSystemDefinitionRegistry MedalSystem;
		public static ComboDefinitionRegistry Combos;
		public static DefinitionsRegistry<EquationDefinition> Equations;
		public static Items Items;
		public static DefinitionsRegistry<PerkPackDefinition> PerkPacks;
		public static ShopWeapons ShopWeapons;
		public static DefinitionsRegistry<ShopArmorDefinition> ShopArmors;
		public static DefinitionsRegistry<ShopEnergyPack> ShopEnergyPacks;
		public static DefinitionsRegistry<IAPDefinition> IAP;
		public static DefinitionsRegistry<IAPBundle> IAPBundles;
		public static DefinitionsRegistry<IAPOffer> IAPOffers;

		public static Enemies Enemies;
		public static EnemiesModels EnemiesModels;
		public static EnemiesArmors EnemiesArmors;
		public static EnemyHealth EnemyHealth;
		public static EnemiesWeapons EnemiesWeapons;
		public static DefinitionsRegistry<HealthPackDefinition> HealthPack;
		public static DefinitionsRegistry<AirstrikeDefinition> Airstrike;

		public static RaidRegistry Raid;
		public static MaterialsPerRaidRegistry MaterialsPerRaid;
		public static TournamentDivisions TournamentDivisions;
		public static LootBundleSelectorDefinitionRegistry LootBundleSelector;
		public static DefinitionsRegistry<DropBundleDefinition> DropBundles;
		public static DefinitionsRegistry<DropPackDefinition> DropPacks;
		public static DefinitionsRegistry<DropGroupDefinition> DropGroups;
		public static DefinitionsRegistry<BureauMissionDefinition> BureauMissions;

		/// <summary>
		/// The folder of the last load. Because it is non-null once a load has run, it also marks
		/// the tables as loaded.
		/// </summary>
		static string _folder;

		public static bool IsInitialized
		{
			get { return _folder != null; }
		}

		/// <summary>
		/// Loads every table; with reload false, tables already loaded are kept. Without A/B tests
		/// the default variants are used.
		/// </summary>
		public static void InitializeDefinitions(string root, ABTests abTests, string variant, bool reload)
		{
			// A second call with reload false returns here, so any new root, variant or abTests
			// passed in that call is ignored.
			if (IsInitialized && !reload)
				return;

			// A null abTests is replaced by an ABTests built from null, so Load can call
			// GetVariantNames without a null check.
			ABTests = abTests ?? new ABTests(null);
			// Path.Combine joins root, the definitions path and the variant. If a later part is
			// rooted, the earlier parts are dropped.
			_folder = Path.Combine(root, ResourcePaths.RESOURCES_PATH_DEFINITIONS, variant);

			Continents = Load(new Continents(), "continents");
			Areas = Load(new Areas(), "areas");
			Missions = Load(new Missions(), "missions");
			MissionsLinks = Load(new DefinitionsRegistry<MissionLinkDefinition>(), "mission_links");
			LoadingScreen = Load(new DefinitionsRegistry<LoadingScreenDefinition>(), "loading_screens");
			StorySequences = Load(new DefinitionsRegistry<StorySequenceDefinition>(), "story_sequences");
			Unlocks = Load(new DefinitionsRegistry<UnlockDefinition>(), "unlocks");
			XPs = Load(new DefinitionsRegistry<XPDefinition>(), "xp");
			Players = Load(new DefinitionsRegistry<PlayerDefinition>(), "players");
			MedalSystem = Load(new MedalSystemDefinitionRegistry(), "medal_system");
			Combos = Load(new ComboDefinitionRegistry(), "combos");
			Equations = Load(new DefinitionsRegistry<EquationDefinition>(), "equations");

			// Load returns each sub-registry it fills, but those return values are not kept,
			// because the registries already live inside Items.
			Items = new Items();
			Load(Items.InGame, "items_ingame");
			Load(Items.CurrencyTemplates, "currencies");
			Load(Items.Boosters, "boosters");
			Load(Items.Materials, "materials");
			Load(Items.Blueprints, "blueprints");
			Load(Items.Perks, "perks");
			PerkPacks = Load(new DefinitionsRegistry<PerkPackDefinition>(), "perk_packs");
			ShopWeapons = Load(new ShopWeapons(), "shop_weapons");
			ShopArmors = Load(new DefinitionsRegistry<ShopArmorDefinition>(), "shop_armors");
			ShopEnergyPacks = Load(new DefinitionsRegistry<ShopEnergyPack>(), "shop_energy_packs");
			IAP = Load(new DefinitionsRegistry<IAPDefinition>(), "iap");
			// This is the only registry that is given a parser at this point.
			IAPBundles = Load(new DefinitionsRegistry<IAPBundle>(new IAPBundleParser()), "iap_bundles");
			IAPOffers = Load(new DefinitionsRegistry<IAPOffer>(), "iap_offers");

			Enemies = Load(new Enemies(), "enemies");
			EnemiesModels = Load(new EnemiesModels(), "enemy_models");
			EnemiesArmors = Load(new EnemiesArmors(), "enemy_armors");
			EnemyHealth = Load(new EnemyHealth(), "enemy_health");
			EnemiesWeapons = Load(new EnemiesWeapons(), "enemy_weapons");
			HealthPack = Load(new DefinitionsRegistry<HealthPackDefinition>(), "health_pack");
			Airstrike = Load(new DefinitionsRegistry<AirstrikeDefinition>(), "airstrike");

			// Raid works like Items: the container is created first and its two registries are
			// then filled in place.
			Raid = new RaidRegistry();
			Load(Raid.Raids, "raids");
			Load(Raid.RaidTemplatePools, "raid_template_pools");
			MaterialsPerRaid = Load(new MaterialsPerRaidRegistry(), "materials_per_raid");
			TournamentDivisions = Load(new TournamentDivisions(), "tournament_divisions");
			LootBundleSelector = Load(new LootBundleSelectorDefinitionRegistry(), "loot_bundle_selector");
			DropBundles = Load(new DefinitionsRegistry<DropBundleDefinition>(), "drop_bundles");
			DropPacks = Load(new DefinitionsRegistry<DropPackDefinition>(), "drop_packs");
			DropGroups = Load(new DefinitionsRegistry<DropGroupDefinition>(), "drop_groups");
			BureauMissions = Load(new DefinitionsRegistry<BureauMissionDefinition>(), "bureau_missions");

			// Link must run after every table has loaded; on a reload it joins the newly built
			// rows again.
			Link();
		}

		static T Load<T>(T registry, string table) where T : IDefinitionsRegistry
		{
			// Candidates are tried in the order GetVariantNames returns them. With names A and B,
			// where only B.txt exists in the folder, B.txt is read.
			string[] names = ABTests.GetVariantNames(table);
			// When no candidate file exists, the path falls back to table.txt without checking
			// that this file exists either.
			string path = names.Select(n => Path.Combine(_folder, n + ".txt")).FirstOrDefault(File.Exists)
				?? Path.Combine(_folder, table + ".txt");
			registry.Load(path);
			PSDebug.Log("Definitions: loaded {0} from {1}", table, path);
			return registry;
		}

		/// <summary>
		/// Joins what the tables name by id: areas to their continent, missions to their area, and
		/// players to their XP curve.
		/// </summary>
		static void Link()
		{
			// Every continent is passed to Areas.ConnectToContinent before any area is given its
			// missions.
			foreach (var continent in Continents.All)
				Areas.ConnectToContinent(continent);

			foreach (var area in Areas.All)
			{
				// A mission belongs to an area only when both its continent and its area columns
				// match; test rows are left out.
				area.AllValidMissions = Missions.All.FindAll(m => m.continent == area.continent && m.area == area.area && !m.IsTest);
				area.StoryMissions = area.AllValidMissions.FindAll(m => m.IsStoryMission);
				// RequiredMissions is the same list object as StoryMissions, so a change made
				// through one shows in the other.
				area.RequiredMissions = area.StoryMissions;
			}

			// Each player row gets the XP row whose id equals its xp column.
			foreach (var player in Players.All)
				player.XPDefinition = XPs.GetByID(player.xp);
		}
	}
}
