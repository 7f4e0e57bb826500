/*
 * Keeps files under a local directory in step with a Dropbox sandbox folder through a BoxitClient,
 * reporting each operation's outcome through an optional Action<bool>. SyncFolder lists local and
 * remote file names, then a SyncTrampoline walks them one file at a time, each SyncFile callback
 * starting the next. Only one folder sync may run: _currentSync holds it, and once it is cleared
 * or replaced the older trampoline's callbacks do nothing. Paths are normalized to a forward-slash
 * form relative to persistentDataPath before they reach the client, and the entry points that
 * check for a null client report false instead of failing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Boxit;

namespace PocketShooter
{
	public class DropboxService : AbstractService
	{
		private const string ACCESS_TOKEN = "YOUR_DROPBOX_ACCESS_TOKEN";
		private const string ACCESS_SECRET = "YOUR_DROPBOX_ACCESS_SECRET";

		private readonly BoxitClient _boxitClient;

		private SyncTrampoline _currentSync = null;

		public DropboxService(BoxitClient boxitClient)
		{
			_boxitClient = boxitClient;
			PSAssert.Validate( _boxitClient != null && _boxitClient.logLevel == default( BoxitClient.LOG_LEVEL ),
				"BoxIt Client log level is set to 'All', that's bound to crash unity." );
		}

		public override void Start()
		{
			if( _boxitClient == null )
				return;

			_boxitClient.AccessToken = new oAuthToken( ACCESS_TOKEN, ACCESS_SECRET );
		}

		protected override void DisposeManagedResources()
		{
			StopSyncing();
		}

		private void LinkAccount()
		{
			_boxitClient.Link( (id, token) =>
			{
				PSDebug.Log( "Boxit link succes: {0}", token.Token );
			} );
		}

		public void EndAuthorization()
		{
			if( _boxitClient == null )
				return;

			_boxitClient.EndAuthorization();
		}

		/// <summary>
		/// Chooses the transfer by where the file exists: missing locally means download; present
		/// locally means a metadata lookup decides between deleting the local copy, syncing it, or
		/// uploading it.
		/// </summary>
		public void SyncFile( string directory, string name, Action<bool> successAction = null )
		{
			if( _boxitClient == null )
			{
				// dropbox not initialized -> no dropbox support folder don't sync but don't fail either
				Call( successAction, false );
				return;
			}


			string localPath = Path.Combine( directory, name );
			string normalizedPath = NormalizePath( localPath );

			if( File.Exists( localPath ) )
			{
				_boxitClient.GetMetaData( ROOT.sandbox, normalizedPath,
					(id, meta) =>
					{
						if( meta != null )
						{
							// A remote deletion wins only when it is newer than the local file's
							// last write; otherwise the local file is pushed back through
							// UpdateFile.
							if( meta.Is_Deleted && meta.ModifiedDate > new FileInfo( localPath ).LastWriteTime )
							{
								PSDebug.Log( "DropBox sync: Deleting local file {0}", normalizedPath );
								File.Delete( localPath );
								Call( successAction, true );
							}
							else
							{
								UpdateFile( localPath, successAction );
							}
						}
						else
						{
							UploadFile( localPath, successAction );
						}
					},
					(id, error) =>
					{
						// A 404 means the file is not on the server yet, so it is uploaded rather
						// than reported as a failure.
						if( error.Contains( "404 Not Found" ) )
							UploadFile( localPath, successAction );
						else
							// another error we don't know what happens
							// call the action with an error and let
							// the service deal with it
							Call( successAction, false, error );
					},
					10000, null, true, true );
			}
			else
			{
				PSDebug.Log( "DropBox sync: syncing local file {0}", normalizedPath );
				// Any download error reaches successAction as false, which stops a running folder
				// sync.
				DownloadFile( localPath, successAction );
			}
		}

		public void UpdateFile( string path, Action<bool> successAction = null )
		{
			string serverPath = NormalizePath( path );
			PSDebug.Log( "DropBox sync: syncing local file {0}", serverPath );

			_boxitClient.SyncFile( ROOT.sandbox, serverPath, serverPath, 
				( id, data ) => Call( successAction, true ),
				( id, error ) => Call( successAction, false, error ) );
		}

		public void SyncFolder( string path, Action<bool> successAction = null )
		{
			if( _boxitClient == null )
			{
				// dropbox not initialized -> no sync
				Call( successAction, false );
				return;
			}

			// A second request while a sync (or its initial listing) is running is rejected with
			// false and a logged message.
			if( _currentSync != null )
			{
				Call( successAction, false, "Sync Process running" );
				return;
			}

			// build listing of local file names
			var localFiles = Directory.Exists( path )
				? Directory.GetFiles( path ).Select( p => Path.GetFileName( p ) ).ToList()
				: new List<string>();

			// Marked as running until the listing returns, so a second request meanwhile fails too.
			_currentSync = new SyncTrampoline();

			ListFiles( path, names =>
			{
				if( names != null )
				{
					// build listing of remote file names
					List<string> remoteFiles = names.Select( n => Path.GetFileName( n ) ).ToList();

					// Replaces the marker set above; a remote name missing locally will be
					// downloaded and a local name missing remotely uploaded.
					_currentSync = new SyncTrampoline
					{
						Service = this,
						Directory = path,
						LocalFiles = localFiles,
						RemoteFiles = remoteFiles,
						SuccessAction = successAction
					};
					_currentSync.Start();
				}
				else
				{
					// A failed listing clears the running marker before reporting, so a new sync
					// can be requested at once.
					StopSyncing();
					Call( successAction, false );
				}

			} );
		}

		public void DownloadFile( string path, Action<bool> successAction = null )
		{
			string normalizedPath = NormalizePath( path );
			_boxitClient.DownloadFile( ROOT.sandbox, normalizedPath, normalizedPath, ( id, path2 ) => Call( successAction, true ), ( id, error ) => Call( successAction, false, error ) );
		}

		public void UploadFile( string path, Action<bool> successAction = null )
		{
			if( _boxitClient == null )
			{
				// dropbox not initialized -> no sync
				Call( successAction, false );
				return;
			}

			path = NormalizePath( path );

			_boxitClient.UploadFile( ROOT.sandbox, path, path, ( id, data ) => Call( successAction, true, "DropBox Upload Succeeded: " + data.Path ),
			                           ( id, error ) =>
				                           {
					                           PSDebug.LogError( "DropBox Upload Error: {0}", error );
					                           Call( successAction, false, error ); 
				                           } );
		}

		public void DeleteFile( string path, Action<bool> successAction = null )
		{
			string normalizedPath = NormalizePath( path );
			_boxitClient.Delete( ROOT.sandbox, normalizedPath, ( id, data ) => Call( successAction, true, "DropBox Delete Succeeded: " + normalizedPath ),
			                           ( id, error ) => Call( successAction, false, error ) );
		}

		public void ListFiles( string path, Action<IEnumerable<string>> callback )
		{
			if( _boxitClient == null )
			{
				callback( null );
				return;
			}

			path = NormalizePath( path );

			// Remote entries come back normalized like local paths; a null result (no client or an
			// error other than 404) is treated by SyncFolder as failure.
			_boxitClient.GetMetaData( ROOT.sandbox, path,
				( id, data ) => callback( data.Contents.Select( d => NormalizePath( d.Path ) ) ),
				( id, error ) =>
				{
					// A folder missing remotely lists no files, so its local files are uploaded.
					if( error.Contains( "404 Not Found" ) )
						callback( new string[ 0 ] );
					else
					{
						PSDebug.LogError( "DropBox Error: {0}", error );
						callback( null );
					}
				} );
		}

		private void StopSyncing()
		{
			_currentSync = null;
		}

		private bool SyncRunning( SyncTrampoline syncTrampoline )
		{
			return _currentSync == syncTrampoline;
		}

		/// <summary>
		/// The action runs before the message is logged; a true value logs the message as info,
		/// false as an error, and a null message logs nothing.
		/// </summary>
		private static void Call( Action<bool> action, bool value, string message = null )
		{
			if( action != null )
				action( value );

			if( message != null )
			{
				if( value )
					PSDebug.Log( message );
				else
					PSDebug.LogError( message );
			}
		}

		/// <summary>
		/// Example with persistentDataPath "C:/Data": "C:\Data\save\a.json" becomes
		/// "C:/Data/save/a.json", then "/save/a.json", then "save/a.json".
		/// </summary>
		private static string NormalizePath( string path )
		{
			// swap path seperators
			path = path.Replace( '\\', '/' );

			if( path.StartsWith( UnityEngine.Application.persistentDataPath ) )
				path = path.Substring( UnityEngine.Application.persistentDataPath.Length );

			if( path.Length > 0 && path[ 0 ] == '/' )
				path = path.Substring( 1 );

			return path;
		}

		/// <summary>
		/// Example: local [a, b], remote [b, c] syncs c (downloaded, as it is not local), then b,
		/// then the local-only a; the first false result stops the run.
		/// </summary>
		private class SyncTrampoline
		{
			public DropboxService Service = null;
			public string Directory = null;
			public List<string> LocalFiles = null;
			public List<string> RemoteFiles = null;
			public Action<bool> SuccessAction = null;

			public void Start()
			{
				SyncNext();
			}

			private void SyncNext()
			{
				// A trampoline that is no longer the current sync quits here, so a stop or a newer
				// sync ends it on its next step.
				if( !Service.SyncRunning( this ) )
					return;

				if( RemoteFiles.Count > 0 )
				{
					int index = RemoteFiles.Count - 1;
					string name = RemoteFiles[ index ];
					RemoteFiles.RemoveAt( index );

					// remove from local list as well to not trigger
					// the local only transfer
					LocalFiles.Remove( name );

					// Names are taken from the end of the list, and a name found remotely is
					// dropped from the local list so it is transferred only once.
					Service.SyncFile( Directory, name, Success );
				}
				else if( LocalFiles.Count > 0 )
				{
					int index = LocalFiles.Count - 1;
					string name = LocalFiles[ index ];
					LocalFiles.RemoveAt( index );

					Service.SyncFile( Directory, name, Success );
				}
				else
				{
					// Both lists are empty, so every file succeeded.
					Stop( true );
				}
			}

			private void Success( bool success )
			{
				// Callbacks arriving after the sync was stopped or replaced are ignored.
				if( !Service.SyncRunning( this ) )
					return;

				if( success )
					SyncNext();
				else
					Stop( false );
			}

			private void Stop( bool success )
			{
				// Stopped before the callback, so the callback may start another sync.
				Service.StopSyncing();

				if( SuccessAction != null )
					SuccessAction( success );
			}
		}
	}
}
