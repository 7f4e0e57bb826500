// Stand-in for the Unity engine's coroutines: yield null, WaitForSeconds, WaitForEndOfFrame, WaitForFixedUpdate,
// nested IEnumerator or Coroutine, and WWW / AsyncOperation until done.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Starting a coroutine runs it at once up to its first yield and adds it to one static list.
    /// Each frame phase, Resume advances the coroutines whose wait is met in that phase, and those
    /// that finish, throw, are stopped or lose their owner leave the list.
    /// </summary>
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        internal bool m_Loaded;
        public bool isDone { get { return m_IsDone; } }
        // A level is read in by the end of the frame its load was asked in; held back from activation it then waits at 0.9.
        public float progress { get { return m_IsDone ? 1f : (m_Loaded ? 0.9f : 0f); } }
        public bool allowSceneActivation { get; set; } = true;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator m_Routine;
        internal MonoBehaviour m_Owner;
        internal object m_Wait;
        internal float m_ResumeTime;
        internal int m_WaitFrame;
        internal bool m_Done;
    }

    internal enum Phase { Fixed, Update, EndOfFrame }

    internal static class Coroutines
    {
        static readonly List<Coroutine> s_Running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { m_Routine = routine, m_Owner = owner };
            if (routine == null) { coroutine.m_Done = true; return coroutine; }
            s_Running.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        static void Advance(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.m_Routine.MoveNext())
                {
                    Finish(coroutine);
                    return;
                }
            }
            catch (Exception e)
            {
                Finish(coroutine);
                Debug.LogException(e);
                return;
            }
            object wait = coroutine.m_Routine.Current;
            if (wait is IEnumerator) wait = coroutine.m_Owner.StartCoroutine((IEnumerator)wait);
            coroutine.m_Wait = wait;
            coroutine.m_WaitFrame = Time.frameCount;
            var seconds = wait as WaitForSeconds;
            if (seconds != null) coroutine.m_ResumeTime = Time.time + seconds.m_Seconds;
        }

        static void Finish(Coroutine coroutine)
        {
            coroutine.m_Done = true;
            s_Running.Remove(coroutine);
        }

        static bool Ready(Coroutine coroutine, Phase phase)
        {
            object wait = coroutine.m_Wait;
            if (wait is WaitForFixedUpdate) return phase == Phase.Fixed;
            if (wait is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
            if (phase != Phase.Update) return false;
            if (wait is WaitForSeconds) return Time.time >= coroutine.m_ResumeTime;
            if (wait is Coroutine) return ((Coroutine)wait).m_Done;
            if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
            if (wait is WWW) return ((WWW)wait).isDone;
            return Time.frameCount > coroutine.m_WaitFrame;
        }

        internal static void Resume(Phase phase)
        {
            foreach (Coroutine coroutine in s_Running.ToList())
            {
                if (coroutine.m_Done) continue;
                if (!coroutine.m_Owner || !coroutine.m_Owner.gameObject.activeInHierarchy) { Finish(coroutine); continue; }
                if (Ready(coroutine, phase)) Advance(coroutine);
            }
        }

        internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine coroutine in s_Running.Where(c => ReferenceEquals(c.m_Owner, owner) && match(c)).ToList()) Finish(coroutine);
        }

        internal static void Stop(GameObject go)
        {
            foreach (Coroutine coroutine in s_Running.Where(c => ReferenceEquals(c.m_Owner.gameObject, go)).ToList()) Finish(coroutine);
        }

        internal static void Clear() { s_Running.Clear(); }
    }
}
