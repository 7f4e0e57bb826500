/*
 * Keeps the one current GameState in memory behind a reader-writer lock. Read callbacks run under
 * the reader lock, and Update and Write callbacks run under the writer lock. After a Write
 * callback the whole state is serialized to JSON. Only if that text differs from the last saved
 * text is it handed to the IGameStateStore, with a "gen" field in front, and the state's
 * Generation is then raised. Flushing the store is a separate step that StopFlushing can turn off,
 * and snapshots are plain JSON exports that ImportGameState loads back in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace PocketShooter
{
    public class GameStateService : AbstractService
    {
        private readonly IGameStateStore _gameStateStore;

        /// <summary>
        /// One lock covers every access to the state; each acquire passes int.MaxValue milliseconds
        /// as its timeout, so in practice callers wait without limit.
        /// </summary>
        private readonly ReaderWriterLock _lock = new ReaderWriterLock();
        private volatile GameState _gameState;
        /// <summary>
        /// Text most recently given to the store, before the "gen" field is added; a serialization
        /// equal to it is not saved again.
        /// </summary>
        private volatile string _lastSerializedState;
        /// <summary>
        /// Set by StopFlushing; it makes TryFlush skip and makes Flush report an error instead of
        /// flushing.
        /// </summary>
        private bool _noFlush;

        public GameStateService(IGameStateStore gameStateStore)
        {
            _gameStateStore = gameStateStore;
            // The store supplies the starting state and nothing is saved here, so
            // _lastSerializedState stays null and the first Write always saves.
            GameState = _gameStateStore.GetInitialGameState();
        }

        public GameState GameState { get { return _gameState; } private set { _gameState = value; } }

        public int GetUtcOffset()
        {
            // The offset is worked out once, from the scheduler's device time minus UTC time, and
            // kept on the state object so later calls reuse it.
            int? utcMinutesOffset = _gameState.UtcMinutesOffset;
            if (!utcMinutesOffset.HasValue) {
                var scheduler = ServiceLocator.Get<Scheduler>();
                TimeSpan deviceTimeLocalOffset = scheduler.DeviceNow - scheduler.UtcNow;
                GameState state = _gameState;
                utcMinutesOffset = (int)deviceTimeLocalOffset.TotalMinutes;
                state.UtcMinutesOffset = utcMinutesOffset;
            }

            // Minutes are wrapped into one day and turned into seconds: 120 gives 7200, and -300
            // gives -18000 because C# % keeps the sign.
            return (utcMinutesOffset.Value % (60 * 24)) * 60;
        }

        public string SnapShotsDir {
            get { return Path.Combine(Paths.GetModelsFolder(), "snapshots"); }
        }

        /// <summary>
        /// Both arguments are checked first. Variant "a" of "RelaxedPersistency" gets a
        /// ChimeraGameStateStore backed by gamestate.json in the models folder, and any other group
        /// gets a RemoteGameStateStore.
        /// </summary>
        public static GameStateService RemoteGameStateService(
                BackendConnection backendConnection,
                Dictionary<string, object> initialGameState)
        {
            PSAssert.IsNotNull(backendConnection);
            PSAssert.IsNotNull(initialGameState);

            if (Definitions.ABTests.IsInVariantGroup("RelaxedPersistency", "a")) {
                var gameStateFile = Path.Combine(Paths.GetModelsFolder(), "gamestate.json");
                var gameStateStore = new ChimeraGameStateStore(gameStateFile, backendConnection, initialGameState);
                return new GameStateService(gameStateStore);
            }
            var remoteGameStateStore = new RemoteGameStateStore(backendConnection, initialGameState);
            return new GameStateService(remoteGameStateStore);
        }

        public static GameStateService LocalGameStateService()
        {
            string storageFile = Path.Combine(Paths.GetModelsFolder(), "gamestate.json");

            return LocalGameStateService(storageFile);
        }

        public static GameStateService LocalGameStateService(string storageFile)
        {
            return new GameStateService(new LocalGameStateStore(storageFile));
        }

        /// <summary>
        /// Afterwards the GameState property is null, so Read and Update callbacks receive null
        /// until ImportGameState sets a new state.
        /// </summary>
        public void ResetState()
        {
            _lock.AcquireWriterLock(int.MaxValue);
            try {
                _gameStateStore.Reset();
                GameState = null;
            } finally {
                _lock.ReleaseWriterLock();
            }
        }

        public void Read(Action readAction)
        {
            Read(_ => readAction());
        }

        public void Read(Action<GameState> readAction)
        {
            _lock.AcquireReaderLock(int.MaxValue);
            try {
                readAction(GameState);
            } finally {
                _lock.ReleaseReaderLock();
            }
        }

        public TResult Read<TResult>(Func<TResult> readFunc)
        {
            return Read(gameState => readFunc());
        }

        public TResult Read<TResult>(Func<GameState, TResult> readFunc)
        {
            _lock.AcquireReaderLock(int.MaxValue);
            try {
                return readFunc(GameState);
            } finally {
                _lock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Changes the state under the writer lock without saving; they reach the store only when a
        /// later Write serializes the whole state.
        /// </summary>
        public void Update(Action writeAction)
        {
            Update(_ => writeAction());
        }

        public void Update(Action<GameState> writeAction)
        {
            _lock.AcquireWriterLock(int.MaxValue);
            try {
                writeAction(GameState);
            } finally {
                _lock.ReleaseWriterLock();
            }
        }

        public void Write(Action writeAction)
        {
            Write(_ => writeAction());
        }

        public void Write(Action<GameState> writeAction)
        {
            _lock.AcquireWriterLock(int.MaxValue);
            try {
                GameState gameState = GameState;
                writeAction(gameState);
                // The save runs before the lock is released, so no other thread can see or change
                // the state between the callback and the save.
                SaveIfChanged(gameState);
            } finally {
                _lock.ReleaseWriterLock();
            }
        }

        private void SaveIfChanged(GameState gameState)
        {
            string serializedState = MiniJSON.Json.Serialize(gameState.AsJson());
            // Generation rises only after a real save, and the value written is the one before the
            // rise: with Generation 3 the store gets "gen":3 and the state then holds 4.
            if (SaveIfChanged(gameState.Generation, serializedState)) {
                gameState.Generation++;
            }
        }

        private bool SaveIfChanged(long generation, string serializedState)
        {
            if (serializedState == _lastSerializedState) {
                return false;
            }
            PSDebug.Log("game state: saving changed");
            // Remembered after the store is called, so if SaveGameState throws, the same text is
            // tried again by the next Write.
            _gameStateStore.SaveGameState(AddGeneration(serializedState, generation));
            _lastSerializedState = serializedState;
            return true;
        }

        private static string AddGeneration(string serializedState, long generation)
        {
            // Splices the field in right after the first brace, so {"a":1} with generation 5
            // becomes {"gen":5,"a":1}; the doubled braces in the format string stand for literal
            // braces.
            var openBracePos = serializedState.IndexOf('{');
            return string.Format("{{\"{0}\":{1},{2}", "gen", generation, serializedState.Substring(openBracePos + 1));
        }

        public TResult Write<TResult>(Func<TResult> writeFunc)
        {
            return Write(gameState => writeFunc());
        }

        public TResult Write<TResult>(Func<GameState, TResult> writeFunc)
        {
            _lock.AcquireWriterLock(int.MaxValue);
            try {
                GameState gameState = GameState;
                var result = writeFunc(gameState);
                SaveIfChanged(gameState);
                return result;
            } finally {
                _lock.ReleaseWriterLock();
            }
        }

        public void StopFlushing()
        {
            _noFlush = true;
        }

        public void StartFlushing()
        {
            _noFlush = false;
        }

        /// <summary>
        /// Flushes quietly when allowed; unlike Flush it does nothing at all while flushing is
        /// stopped.
        /// </summary>
        public void TryFlush()
        {
            IGameStateStore gameStateStore = _gameStateStore;
            if (!_noFlush && gameStateStore != null) {
                gameStateStore.Flush();
            }
        }

        public void Flush()
        {
            IGameStateStore gameStateStore = _gameStateStore;

            if (_noFlush) {
                MonoSingleton<GameController>.Instance.HandleError(new Exception("Flushing disabled"));
                return;
            }

            if (gameStateStore != null) {
                gameStateStore.Flush();
            }
        }

        public void ImportGameState(string path)
        {
            var deserialized = (Dictionary<string, object>)MiniJSON.Json.Deserialize(File.ReadAllText(path));

            ImportGameState(deserialized);
        }

        /// <summary>
        /// The new state is saved before it replaces the current one, then flushed at once, all
        /// under the writer lock. If flushing is stopped, Flush reports an error, but the save and
        /// the swap have already happened.
        /// </summary>
        public void ImportGameState(Dictionary<string, object> rawGameState)
        {
            _lock.AcquireWriterLock(int.MaxValue);
            try {
                var gameState = new GameState(rawGameState);
                SaveIfChanged(gameState);
                GameState = gameState;

                Flush();
            } finally {
                _lock.ReleaseWriterLock();
            }
        }

        public void ExportGameState(string path)
        {
            PSDebug.Log("game state: exporting {0}", path);
            // Exported without the "gen" field, read under the lock.
            File.WriteAllText(path, Read(gameState => MiniJSON.Json.Serialize(gameState.AsJson())));
        }

        public void SaveSnapshot(string snapShotName)
        {
            string dir = SnapShotsDir;
            if (!Directory.Exists(dir)) {
                Directory.CreateDirectory(dir);
            }
            ExportGameState(Path.Combine(dir, snapShotName));
        }

        public string SnapshotPath(string snapShotName)
        {
            return Path.Combine(SnapShotsDir, snapShotName);
        }

        /// <summary>
        /// A missing file fails an assertion and leaves the current state unchanged.
        /// </summary>
        public void LoadSnapshot(string snapShotName)
        {
            var path = Path.Combine(SnapShotsDir, snapShotName);
            if (File.Exists(path)) {
                ImportGameState(path);
            } else {
                PSAssert.Fail("game state: snapshot does not exist: {0} in {1}", snapShotName, SnapShotsDir);
            }
        }

        public void DeleteSnapshot(string snapShotName)
        {
            var path = Path.Combine(SnapShotsDir, snapShotName);
            File.Delete(path);
        }

        public IEnumerable<string> ListSnapshots()
        {
            var snapShotDir = SnapShotsDir;
            if (Directory.Exists(snapShotDir)) {
                // Only bare file names are returned, ready to pass back to LoadSnapshot or
                // DeleteSnapshot; a missing folder yields an empty list.
                return Directory.GetFiles(snapShotDir).Select(fullPath => Path.GetFileName(fullPath));
            }
            return new string[0];
        }
    }
}
