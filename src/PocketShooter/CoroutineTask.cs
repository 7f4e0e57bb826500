using System;
using System.Collections;

namespace PocketShooter
{
    /// <summary>
    /// A task that TaskExecutor runs as a coroutine. A task whose work is done at once overrides
    /// only DoExecute; one that waits across frames overrides DoExecuteCoroutine.
    /// </summary>
    public abstract class CoroutineTask
    {
        /// <summary>
        /// The exception the last run ended with, or null.
        /// </summary>
        public Exception LastExecutionException { get; set; }

        protected abstract void DoExecute(TaskExecutionContext context);

        protected virtual IEnumerator DoExecuteCoroutine(TaskExecutionContext context)
        {
            DoExecute(context);
            yield break;
        }

        internal IEnumerator ExecuteCoroutine(TaskExecutionContext context)
        {
            return DoExecuteCoroutine(context);
        }
    }
}
