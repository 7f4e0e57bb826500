/*
 * Keeps its own clock in seconds since 1970, moved forward only by Update, and runs callbacks once
 * that clock reaches their due time. Pending actions form a doubly linked list sorted by
 * NextExecutionEpoch and headed by _first. Schedule inserts into the list, Update runs the due
 * front of it, and ScheduledAction.Dispose unlinks an action through Cancel. Every list change and
 * every read of the clock happens under _lock. Callbacks run while the lock is held, so a callback
 * that schedules or cancels re-enters the same Monitor on its own thread.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace PocketShooter
{
    public class Scheduler : AbstractService, IScheduler
    {
        /// <summary>
        /// Guards both the clock and the list. C# lock is re-entrant, which Update relies on when a
        /// callback calls Schedule or Dispose.
        /// </summary>
        readonly object _lock = new object();

        /// <summary>
        /// Head of the list: the action with the earliest NextExecutionEpoch, or null when nothing
        /// is pending.
        /// </summary>
        ScheduledAction _first;

        /// <summary>
        /// Scheduler time in seconds since 1970. It moves only by the deltas passed to Update, not
        /// with the device clock.
        /// </summary>
        double _epochTime;

        public Scheduler( double epochTime = -1 )
        {
            PSDebug.Log( "Intializing scheduler with epochTime: {0}", epochTime );

            // A non-positive value, including the default -1, falls back to the current epoch time
            // from the thread-safe time helper.
            if ( epochTime <= 0 ) {
                epochTime = Alsanor.Threadsafe.Time.EpochTime();
            }

            _epochTime = epochTime;
        }

        public double UtcTimeStamp {
            get
            {
                lock ( _lock ) {
                    return this._epochTime;
                }
            }
        }


        static readonly DateTime JANUARY_FIRST_1970 = new DateTime( 1970, 1, 1 );
        /// <summary>
        /// Reads the device clock directly, unlike UtcTimeStamp, so the two differ by however far
        /// the summed Update deltas have drifted from real time.
        /// </summary>
        public double UtcDeviceTime {
            get
            {
                return Alsanor.Threadsafe.Time.UtcNow().Subtract( JANUARY_FIRST_1970 ).TotalSeconds;
            }
        }

        public DateTime UtcNow {
            get
            {
                // Converts the scheduler clock, not the device clock, into a DateTime.
                return DateTimeExtension.FromEpoch( UtcTimeStamp );
            }
        }

        public DateTime DeviceNow {
            get
            {
                return Alsanor.Threadsafe.Time.Now();
            }
        }

        /// <summary>
        /// Advances the clock, runs each action whose due time has been reached, then re-sorts the
        /// recurring ones whose due time moved later.
        /// </summary>
        public void Update( double deltaTime )
        {
            lock ( _lock ) {
                this._epochTime += deltaTime;
                ScheduledAction lastUnscheduledRecurringAction = null;
                // Because next is read before Execute, a recurring action runs at most once per
                // Update even if it is still due. Example: clock 100, a one-second tick due at
                // 101, Update(2.5) gives clock 102.5. The tick runs once and becomes due at 102,
                // so it runs again on the next Update.
                for ( ScheduledAction n = this._first, next; n != null; n = next ) {
                    // The list is sorted, so the first action not yet due ends the scan.
                    if ( this._epochTime < n.NextExecutionEpoch ) {
                        break;
                    }
                    // A one-shot action unlinks itself when it runs, so its successor is taken first.
                    next = n.NextAction;
                    n.Execute();
                    // Only recurring actions are still linked here. The last one run marks where
                    // the backward re-sort starts.
                    if ( !n.IsCanceled )
                        lastUnscheduledRecurringAction = n;
                }
                // Walks backward from the last action run, so each moved action lands behind nodes
                // already in order. The nodes before it that ran are all recurring, since one-shot
                // ones have unlinked themselves. prev is read before Remove clears the links.
                for ( var n = lastUnscheduledRecurringAction; n != null; ) {
                    var prev = n.PrevAction;
                    var next = n.NextAction;
                    if ( next != null ) {
                        // Searches only the nodes after n for the last one due strictly earlier. A
                        // null result means n is already in place.
                        var predecessor = TryFindPredecessor( n, next );
                        if ( predecessor != null ) {
                            Remove( n );
                            MoveBehind( n, predecessor );
                        }
                    }
                    n = prev;
                }
            }
        }

        protected override void DisposeManagedResources()
        {
            lock ( _lock ) {
                // Each Dispose unlinks the head through Cancel, which moves _first on, so the loop
                // drains the list.
                while ( this._first != null ) {
                    this._first.Dispose();
                }
            }
        }

        public ICancelable ScheduleTick( Action tickAction, TimeSpan delay = new TimeSpan() )
        {
            // Runs once per second of scheduler time; the first run comes one second plus delay
            // from now.
            return this.Schedule( tickAction, TimeSpan.FromSeconds( 1 ), true, delay );
        }

        public ICancelable ScheduleTick( Action<DateTime, float> tickAction, TimeSpan delay = new TimeSpan() )
        {
            return this.Schedule( tickAction, TimeSpan.FromSeconds( 1 ), true, delay );
        }

        public void ScheduleOnNextFrame( Action action )
        {
            // A zero interval makes it due at the current clock value, so the next Update with a
            // non-negative delta runs it once.
            this.Schedule( ( DateTime n, float d ) => action(), TimeSpan.FromSeconds( 0.0 ), false );
        }

        public ICancelable Schedule( Action action, TimeSpan timeSpan, bool recurring = false, TimeSpan delay = new TimeSpan() )
        {
            return this.Schedule( ( DateTime n, float d ) => action(), timeSpan, recurring, delay );
        }

        public ICancelable Schedule( Action<DateTime, float> action, TimeSpan timeSpan, bool recurring = false, TimeSpan delay = new TimeSpan() )
        {
            double time;
            lock ( _lock ) {
                // Due time is clock plus interval plus delay. For example, clock 100, interval 2 s
                // and delay 3 s give 105.
                time = this._epochTime + timeSpan.TotalSeconds + delay.TotalSeconds;
            }
            ScheduledAction scheduledAction = new ScheduledAction( this , action ) {
                Interval = timeSpan,
                Recurring = recurring,
                NextExecutionEpoch = time
            };
            this.DoSchedule( scheduledAction );
            return scheduledAction;
        }

        private void DoSchedule( ScheduledAction scheduledAction )
        {
            lock ( _lock ) {
                // Searches from the head for the insertion point that keeps the list sorted.
                var previous = TryFindPredecessor( scheduledAction, this._first );
                this.MoveBehind( scheduledAction, previous );
            }
        }

        /// <summary>
        /// Reached only from ScheduledAction.Dispose.
        /// </summary>
        private void Cancel( ScheduledAction scheduledAction )
        {
            lock ( _lock ) {
                Remove( scheduledAction );
            }
        }

        /// <summary>
        /// Takes no lock of its own, because its callers hold _lock. Clearing both links leaves the
        /// node ready for MoveBehind.
        /// </summary>
        private void Remove( ScheduledAction scheduledAction )
        {
            if ( scheduledAction.PrevAction != null )
                scheduledAction.PrevAction.NextAction = scheduledAction.NextAction;
            else
                this._first = scheduledAction.NextAction;

            if ( scheduledAction.NextAction != null )
                scheduledAction.NextAction.PrevAction = scheduledAction.PrevAction;


            scheduledAction.PrevAction = null;
            scheduledAction.NextAction = null;
        }

        /// <summary>
        /// Links scheduledAction right after predecessor, or at the head when predecessor is null.
        /// scheduledAction must already be unlinked.
        /// </summary>
        private void MoveBehind( ScheduledAction scheduledAction, ScheduledAction predecessor )
        {
            if ( predecessor != null ) {
                scheduledAction.PrevAction = predecessor;
                scheduledAction.NextAction = predecessor.NextAction;
                if ( predecessor.NextAction != null ) {
                    predecessor.NextAction.PrevAction = scheduledAction;
                }
                predecessor.NextAction = scheduledAction;
            }
            else {
                if ( this._first != null ) {
                    this._first.PrevAction = scheduledAction;
                }
                scheduledAction.NextAction = this._first;
                this._first = scheduledAction;
            }
        }

        private bool Validate()
        {
            // Checks that each node's links agree in both directions and that no node points to
            // itself.
            for ( ScheduledAction n = this._first; n != null; n = n.NextAction ) {
                if ( n == n.PrevAction || n == n.NextAction)
                    return false;
                if ( n.PrevAction != null && n.PrevAction.NextAction != n )
                    return false;
                if ( n.NextAction != null && n.NextAction.PrevAction != n )
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the last node, from startWith onward, that is due strictly before
        /// scheduledAction. An equal due time stops the search, so the new node goes ahead of
        /// existing nodes with the same time. With due times 5, 7, 9, inserting 7 gives predecessor
        /// 5.
        /// </summary>
        private static ScheduledAction TryFindPredecessor( ScheduledAction scheduledAction, ScheduledAction startWith )
        {
            var result = ( ScheduledAction ) null;
            for ( var n = startWith; n != null; n = n.NextAction ) {
                if ( n.NextExecutionEpoch >= scheduledAction.NextExecutionEpoch )
                    break;
                result = n;
            }
            return result;
        }

        internal class ScheduledAction : IDisposable, ICancelable
        {
            public ScheduledAction PrevAction;
            public ScheduledAction NextAction;
            public TimeSpan Interval;
            public bool Recurring;
            /// <summary>
            /// Absolute due time in scheduler seconds; the list is kept sorted by it.
            /// </summary>
            public double NextExecutionEpoch;

            readonly Scheduler _scheduler;
            readonly Action<DateTime, float> _action;
            /// <summary>
            /// Clock value at construction or at the last run, used for the elapsed seconds passed
            /// to the callback.
            /// </summary>
            double _lastExecutionEpoch;
            /// <summary>
            /// Due time of the last run. The next due time is derived from this value, so recurring
            /// actions keep their spacing even when Update is late.
            /// </summary>
            double _lastExecutionNormEpoch;

            public ScheduledAction(Scheduler scheduler, Action<DateTime, float> action )
            {
                this._scheduler = scheduler;
                this._lastExecutionNormEpoch = this._lastExecutionEpoch = scheduler.UtcTimeStamp;
                this._action = action;
            }

            public bool IsCanceled
            {
                get; private set;
            }

            public void Execute()
            {
                // The float argument is the scheduler seconds since the previous run, or since
                // construction for the first run.
                if ( this._action != null && !IsCanceled )
                    this._action( this._scheduler.UtcNow, ( float )(this._scheduler.UtcTimeStamp - this._lastExecutionEpoch) );

                if ( this.Recurring ) {
                    this._lastExecutionEpoch = this._scheduler.UtcTimeStamp;
                    // Example: interval 1 s, due at 101, run at clock 101.4. The next due time is
                    // 102, not 102.4.
                    this._lastExecutionNormEpoch = this.NextExecutionEpoch;
                    this.NextExecutionEpoch = this._lastExecutionNormEpoch + this.Interval.TotalSeconds;
                }
                else {
                    this.Dispose();
                }
            }

            public void Dispose()
            {
                // Makes a second call return at once, because IsCanceled is set after the first
                // Cancel.
                if ( IsCanceled )
                    return;
                this._scheduler.Cancel( this );
                IsCanceled = true;
            }

            public override string ToString()
            {
                // Prefixes the identity hash so that distinct instances print differently.
                return string.Concat( RuntimeHelpers.GetHashCode( this ), base.ToString() );
            }
        }

    }
}
