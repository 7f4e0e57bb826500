using System.Collections.Generic;
using System.Linq;

namespace PocketShooter
{
	/// <summary>
	/// Wraps the JSON dictionary that is saved locally and sent to the server; components each read
	/// and write their own keys.
	/// </summary>
	public class GameState
	{
		// Keys for game state
		public const string GENERATION_KEY = "gen";
		public const string TYPE_KEY = "type";
		public const string UTC_KEY = "utc";
		public const string CHEATER_KEY = "cheater";

		#region GameState
		public string GameStateType { get; set; } // There can be multiple so called game types that will reset the player to different states. For example after Android reset of the device
		public bool Cheater { get; set; } // True, if the player was frozen based on validated local checks
		public long Generation { get; set; }
		public int? UtcMinutesOffset { get; set; }
		#endregion

		#region Game State Components
		public Inventory Inventory { get; private set; }
		public PECrafting PeCrafting { get; private set; }
		public PEStoryMissions PeStoryMissions { get; private set; }
		public PEBureauMissions PeBureauMissions { get; private set; }
		public PEPlayer PePlayer { get; private set; }
		public PEStorySequences PeStorySequences { get; private set; }
		public PETransactions PeTransactions { get; private set; }
		public PEOffers PeOffers { get; private set; }
		public PEDailyQuests PeDailyQuests { get; private set; }
		public PEUnlockCelebrations PeUnlockCelebrations { get; private set; }
		public PETournament PeTournamentState { get; private set; }
		#endregion

		public GameState( Dictionary<string, object> dict )
		{
			// get shallow values
			JSONDict jsonDict = JSONDict.Wrap( dict );
			// The generation decides which of local and server state is newer on start-up. A stored
			// "gen" was used by the save that wrote it, so the state goes on with the next one.
			Generation = ( jsonDict.Get<long?>( GENERATION_KEY ) + 1 ) ?? 0;
			GameStateType = jsonDict.Get<string>( TYPE_KEY );
			Cheater = jsonDict.Get<bool>( CHEATER_KEY );
			UtcMinutesOffset = jsonDict.Get<int?>( UTC_KEY );

			// get components from json
			Inventory = new Inventory();
			Inventory.FromJson( dict );

			PeCrafting = new PECrafting();
			PeCrafting.FromJson( dict );

			PePlayer = new PEPlayer();
			PePlayer.FromJson( dict );

			PeStoryMissions = new PEStoryMissions();
			PeStoryMissions.FromJson( dict );

			PeBureauMissions = new PEBureauMissions();
			PeBureauMissions.FromJson( dict );

			PeStorySequences = new PEStorySequences();
			PeStorySequences.FromJson( dict );

			PeTransactions = new PETransactions();
			PeTransactions.FromJson( dict );

			PeOffers = new PEOffers();
			PeOffers.FromJson( dict );

			PeDailyQuests = new PEDailyQuests();
			PeDailyQuests.FromJson( dict );

			PeUnlockCelebrations = new PEUnlockCelebrations();
			PeUnlockCelebrations.FromJson( dict );

			PeTournamentState = new PETournament();
			PeTournamentState.FromJson( dict );
		}

		public static long GetGeneration( Dictionary<string, object> dict )
		{
			object generation;
			if( dict.TryGetValue( GENERATION_KEY, out generation ) )
				return (long)generation;
			else
				return 0;
		}

		/// <summary>
		/// Shallow values are written only when set; the generation is not written here.
		/// </summary>
		public Dictionary<string, object> AsJson()
		{
			// create main part of the game state
			var list = new Dictionary<string, object>();

			// See if shallow values are set
			if( Cheater )
				list.Add( CHEATER_KEY, Cheater );
			if( !string.IsNullOrEmpty( GameStateType ) )
				list.Add( TYPE_KEY, GameStateType );
			if( UtcMinutesOffset != null )
				list.Add( UTC_KEY, UtcMinutesOffset.Value );

			// join with various game state components
			return list.Concat( Inventory.AsJson() )
				.Concat( PePlayer.AsJson() )
				.Concat( PeStoryMissions.AsJson() )
				.Concat( PeBureauMissions.AsJson() )
				.Concat( PeCrafting.AsJson() )
				.Concat( PeStorySequences.AsJson() )
				.Concat( PeTransactions.AsJson() )
				.Concat( PeOffers.AsJson() )
				.Concat( PeDailyQuests.AsJson() )
				.Concat( PeUnlockCelebrations.AsJson() )
				.Concat( PeTournamentState.AsJson() ) // keep new stuff at the end
				.ToDictionary( kvp => kvp.Key, kvp => kvp.Value );
		}
	}
}
