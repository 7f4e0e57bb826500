using System.Collections.Generic;

namespace PocketShooter
{
	/// <summary>
	/// Keeps the game state in a hash-checked local file with a manifest and sends the latest
	/// serialized state to the server on Flush.
	/// </summary>
	public class ChimeraGameStateStore : IGameStateStore
	{
		private const string HASH_SEED = "gamestate";

		private readonly string _storageFile;
		private readonly string _manifestFile;
		private readonly BackendConnection _connection;
		private Dictionary<string, object> _remoteGameState;
		private string _serializedState = null;

		public ChimeraGameStateStore( string storageFile, BackendConnection backendConnection, Dictionary<string, object> initialGameState )
		{
			_storageFile = storageFile;
			_manifestFile = storageFile + ".manifest";
			_connection = backendConnection;
			_remoteGameState = initialGameState;
		}

		#region IGameStateStore implementation
		public void Reset()
		{
			BackendAuth.Reset();
		}

		public GameState GetInitialGameState()
		{
			// load game state from local storage
			string localGameStateText = FileHelper.TryReadHashProtectedTextFile( _storageFile, _manifestFile, HASH_SEED );
			if( !string.IsNullOrEmpty( localGameStateText ) )
			{
				// continue playing with local gamestate
				var localGameState = (Dictionary<string, object>)MiniJSON.Json.Deserialize( System.IO.File.ReadAllText( _storageFile ) );

				// check if remote or local game state are newer
				long localGeneration = GameState.GetGeneration( localGameState );
				long remoteGeneration = GameState.GetGeneration( _remoteGameState );
				PSDebug.Log( "Local game state is newer that server state: {0} ({1} > {2})",
					localGeneration > remoteGeneration, localGeneration, remoteGeneration );
				// A negative remote generation marks a placeholder state, and the local state is
				// then used.
				bool remoteIsDummy = remoteGeneration < 0;

				return new GameState( ( remoteIsDummy || ( localGeneration > remoteGeneration ) )
					? localGameState : _remoteGameState );
			}
			else
			{
				return new GameState( _remoteGameState );
			}
		}

		public void SaveGameState( string serializedState )
		{
			// unreference any remote game state
			_remoteGameState = null;

			// save serialized game state
			_serializedState = serializedState;

			// save game state text to file
			FileHelper.WriteAllTextAtomicWithManifest( _storageFile, serializedState, _manifestFile, HASH_SEED, overwrite: true );
		}

		public void Flush()
		{
			if( _serializedState != null )
			{
				string sentState = _serializedState;
				_connection.Execute( new BackendUpdateTask( _serializedState, false ),
					(context) =>
					{
						PSDebug.Log( "Saved game state to server" );
						// Cleared only on success, so a failed send keeps the state for the next
						// Flush while the request is retried; a newer save is kept as well.
						if( _serializedState == sentState )
							_serializedState = null;
					},
					(exception) =>
					{
						PSDebug.Log( "Error sending game state to server" );
						_connection.RetryRequest();
					} );
			}
		}
		#endregion
	}
}
