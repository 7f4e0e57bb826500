using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Runs coroutine tasks on the engine's coroutines: on the GameController when one is alive,
    /// otherwise on a hidden runner object that survives level loads.
    /// </summary>
    public static class TaskExecutor
    {
        private static TaskExecutorRunner _runner;

        /// <summary>
        /// Starts the task; its first step runs at once. When it ends, the context's OnError gets
        /// the exception set on the context or thrown by the task (at any nesting depth), and
        /// OnSuccess is called otherwise. Disposing the returned handle cancels the context's
        /// token: the task is stopped at its next step and no callback is called.
        /// </summary>
        public static ICancelable Execute(CoroutineTask task, TaskExecutionContext context)
        {
            Runner.StartCoroutine(Run(task, context));
            return context.CancellationToken;
        }

        /// <summary>
        /// Runs the task like Execute, keeping the context's own callbacks. The promise is resolved
        /// with the selector's value after OnSuccess, or rejected with the task's exception after
        /// OnError, or with an exception thrown by OnSuccess or the selector.
        /// </summary>
        public static Promises.Promise<T> ToPromise<T>(CoroutineTask task, TaskExecutionContext context, Func<TaskExecutionContext, T> selector)
        {
            var promise = new Promises.Promise<T>();
            Action<TaskExecutionContext> onSuccess = context.OnSuccess;
            Action<Exception> onError = context.OnError;

            context.OnSuccess = ctx => {
                T value;
                try
                {
                    if (onSuccess != null)
                    {
                        onSuccess(ctx);
                    }
                    value = selector(ctx);
                }
                catch (Exception e)
                {
                    promise.Reject(e);
                    return;
                }
                promise.Resolve(value);
            };
            context.OnError = e => {
                if (onError != null)
                {
                    onError(e);
                }
                promise.Reject(e);
            };

            Execute(task, context);
            return promise;
        }

        private static MonoBehaviour Runner
        {
            get
            {
                if (GameController.IsAlive)
                {
                    return GameController.Instance;
                }
                if (_runner == null)
                {
                    var runnerObject = new GameObject("TaskExecutor");
                    runnerObject.hideFlags = HideFlags.HideAndDontSave;
                    UnityEngine.Object.DontDestroyOnLoad(runnerObject);
                    _runner = runnerObject.AddComponent<TaskExecutorRunner>();
                }
                return _runner;
            }
        }

        /// <summary>
        /// Steps the routine and every IEnumerator it yields itself (one stack of them), giving
        /// only what they yield to the engine. An exception thrown by a nested one comes out of
        /// this enumerator's MoveNext, so a routine that steps its part through here can catch it.
        /// </summary>
        public static IEnumerator Flatten(IEnumerator routine)
        {
            var stack = new Stack<IEnumerator>();
            stack.Push(routine);
            try
            {
                while (stack.Count > 0)
                {
                    IEnumerator current = stack.Peek();
                    if (!current.MoveNext())
                    {
                        Dispose(stack.Pop());
                        continue;
                    }

                    var nested = current.Current as IEnumerator;
                    if (nested != null)
                    {
                        stack.Push(nested);
                        continue;
                    }

                    yield return current.Current;
                }
            }
            finally
            {
                // Disposing runs the finally blocks of the enumerators still suspended.
                DisposeAll(stack);
            }
        }

        /// <summary>
        /// Steps the task flattened, so an exception thrown at any nesting depth ends the task.
        /// </summary>
        private static IEnumerator Run(CoroutineTask task, TaskExecutionContext context)
        {
            IEnumerator steps = Flatten(task.ExecuteCoroutine(context));
            Exception exception = null;

            while (true)
            {
                if (context.CancellationToken.IsCanceled)
                {
                    Dispose(steps);
                    yield break;
                }

                bool moved;
                try
                {
                    moved = steps.MoveNext();
                }
                catch (Exception e)
                {
                    exception = e;
                    break;
                }

                if (!moved)
                {
                    break;
                }

                yield return steps.Current;
            }

            if (exception != null)
            {
                task.LastExecutionException = exception;
                context.SetException(exception);
            }

            if (context.CancellationToken.IsCanceled)
            {
                yield break;
            }

            if (context.Exception != null)
            {
                if (context.OnError != null)
                {
                    context.OnError(context.Exception);
                }
                else
                {
                    PSDebug.LogError("Task {0} failed: {1}", task.GetType().Name, context.Exception);
                }
            }
            else if (context.OnSuccess != null)
            {
                context.OnSuccess(context);
            }
        }

        private static void DisposeAll(Stack<IEnumerator> stack)
        {
            while (stack.Count > 0)
            {
                Dispose(stack.Pop());
            }
        }

        private static void Dispose(IEnumerator enumerator)
        {
            var disposable = enumerator as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
    }
}
