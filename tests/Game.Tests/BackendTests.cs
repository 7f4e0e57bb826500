using System;
using System.Collections;
using System.IO;
using Alsanor.InAppPurchase;
using BackendStubs;
using PocketShooter;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The game started against the backend server stand-in (BACKEND_HOST set), signed in before each test.</summary>
    public class BackendTests : StartedGameTest
    {
        // Field initialisers run before StartedGameTest boots the game, so the boot signs in against this server.
        readonly BackendServer _server = StartServer();

        public BackendTests()
        {
            WaitUntilStarted();
        }

        static BackendServer StartServer()
        {
            var server = new BackendServer(0);
            Environment.SetEnvironmentVariable("BACKEND_HOST", "http://127.0.0.1:" + server.Port);
            return server;
        }

        static BackendConnection Connection
        {
            get { return ServiceLocator.Get<IBackendService>().GetConnection(new TaskExecutionContext(), true); }
        }

        static void WaitUntilStarted()
        {
            WaitUntil(() => ServiceLocator.Has<GameStateService>());
        }

        // Backend tasks run one at a time, so this one ends after those started before it (and after Hold is cleared).
        class QueuedTask : AbstractBackendTask
        {
            public bool Hold;

            protected override IEnumerator DoExecuteCoroutine(TaskExecutionContext context, BackendConnection connection)
            {
                while (Hold) yield return null;
            }
        }

        // Flushes the state and waits until the upload has ended (a task left running would keep the slot).
        static void Flush()
        {
            State.Flush();
            Assert.Null(Run(new QueuedTask()));
        }

        // Runs the task on the connection and returns the exception it ended with, or null.
        static Exception Run(AbstractBackendTask task, BackendConnection connection = null)
        {
            Exception error = null;
            bool done = false;
            (connection ?? Connection).Execute(task, _ => done = true, e => { error = e; done = true; });
            WaitUntil(() => done);
            return error;
        }

        [Fact]
        public void TheFirstStartCreatesTheUserAndTheNextSignsInWithTheStateItFlushed()
        {
            string userId = BackendAuth.CurrentUserID;
            Assert.NotNull(_server.GetState(userId));
            Assert.False(File.Exists(SavedState));
            Assert.Equal(500, Persistency.PePlayer.Coins);

            State.Write(() => Persistency.PePlayer.Coins = 42);
            Flush();
            Assert.Contains("\"coins\":42", _server.GetState(userId));
            long generation = JSONDict.Parse(_server.GetState(userId)).Get<long>("gen");

            Restart();
            WaitUntilStarted();

            Assert.Equal(userId, BackendAuth.CurrentUserID);
            Assert.Equal(42, Persistency.PePlayer.Coins);
            // The first save after the start goes on from the generation the server has.
            Flush();
            Assert.StartsWith("{\"gen\":" + (generation + 1) + ",", _server.GetState(userId));
        }

        [Fact]
        public void AStateSavedWhileAnUploadRunsIsUploadedByTheNextFlush()
        {
            State.Write(() => Persistency.PePlayer.Coins = 1);
            State.Flush();
            State.Write(() => Persistency.PePlayer.Coins = 2);
            Assert.Null(Run(new QueuedTask()));

            Flush();
            Assert.Contains("\"coins\":2", _server.GetState(BackendAuth.CurrentUserID));
        }

        [Fact]
        public void ASignInThatFailsStartsTheGameOnTheLocalStore()
        {
            _server.Dispose();
            Restart();
            WaitUntilStarted();

            Assert.True(File.Exists(SavedState));
            Assert.Equal(500, Persistency.PePlayer.Coins);
        }

        [Fact]
        public void RequestsAndAnswersMustBeSignedWithTheUsersPassword()
        {
            BackendConnection connection = Connection;
            connection.Authenticate(BackendAuth.CurrentUserID, "not the password");
            Assert.IsType<ForbiddenRemoteException>(Run(new BackendUpdateTask("{\"coins\":1}", false)));

            connection.Authenticate(BackendAuth.Current);
            Assert.Null(Run(new BackendUpdateTask("{\"coins\":1}", false)));

            // The request goes out signed with the saved password; the answer is checked with another one, as if it
            // came signed with a password the client does not hold.
            Exception error = null;
            connection.Execute(new BackendSetupTask(), _ => { }, e => error = e);
            connection.Authenticate(BackendAuth.CurrentUserID, "not the password");
            WaitUntil(() => error != null);
            Assert.Contains("mismatch", error.Message);
        }

        [Fact]
        public void EachRequestOfASessionMustCarryAHigherSequenceNumber()
        {
            Assert.Null(Run(new BackendUpdateTask("{\"coins\":1}", false)));

            Connection.RetryRequest();
            Assert.IsType<ForbiddenRemoteException>(Run(new BackendUpdateTask("{\"coins\":2}", false)));

            Assert.Null(Run(new BackendUpdateTask("{\"coins\":3}", false)));
        }

        [Fact]
        public void ErrorStatusesMapToTheirExceptions()
        {
            Assert.IsType<ServerUnavailableRemoteException>(Run(new BackendUpdateTask("not a state", false)));
        }

        [Fact]
        public void ASavedLoginTheServerDoesNotKnowIsDroppedAndANewUserMade()
        {
            new BackendAuth { UserID = "nobody", Password = "secret" }.Save();
            Restart();
            WaitUntilStarted();

            Assert.NotEqual("nobody", BackendAuth.CurrentUserID);
            Assert.NotNull(_server.GetState(BackendAuth.CurrentUserID));
            Assert.False(File.Exists(SavedState));
        }

        [Fact]
        public void BackendTasksRunOneAtATimeAndACancelledWaitingOneLeavesTheSlot()
        {
            var running = new QueuedTask { Hold = true };
            bool done = false;
            Connection.Execute(running, _ => { });
            Connection.Execute(new QueuedTask(), _ => { }).Dispose();
            Connection.Execute(new QueuedTask(), _ => done = true);

            RunFor(0.5f);
            Assert.False(done);

            running.Hold = false;
            WaitUntil(() => done);
        }

        [Fact]
        public void APaidPurchaseWhoseReceiptTheServerRefusesGrantsNothing()
        {
            string userId = BackendAuth.CurrentUserID;
            int money = Persistency.PePlayer.Money;
            ((StubStore)Store.GetStore()).PaysNextPurchase = true;
            AppStoreResponseState? answer = null;

            API.Shop.BuyGemsBundle("gems_small", (state, bundle) => answer = state);
            WaitUntil(() => answer != null);

            // The store finishes the paid transaction once the game has had the server's answer.
            Assert.Equal(AppStoreResponseState.Success, answer);
            Assert.Equal(money, Persistency.PePlayer.Money);
            Assert.False(Persistency.PeTransactions.HasTransactions());

            // Flushing goes on, and the server's copy never had the gems.
            State.Write(() => Persistency.PePlayer.Coins = 7);
            Flush();
            Assert.Contains("\"coins\":7", _server.GetState(userId));
            Assert.Contains("\"money\":" + money + ",", _server.GetState(userId));
        }

        public override void Dispose()
        {
            base.Dispose();
            Environment.SetEnvironmentVariable("BACKEND_HOST", null);
            _server.Dispose();
        }
    }
}
