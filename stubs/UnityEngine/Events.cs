// Stand-in for the Unity engine's UnityEngine.Events: UnityAction and UnityEvent with runtime listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Listeners run in the order they were added, over a copy of the list, so a listener may add
    /// or remove listeners during Invoke.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> m_Listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { m_Listeners.Add(call); }
        public void RemoveListener(UnityAction call) { m_Listeners.Remove(call); }
        public void Invoke() { foreach (UnityAction listener in m_Listeners.ToArray()) listener(); }
    }

    public abstract class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> m_Listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { m_Listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { m_Listeners.Remove(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> listener in m_Listeners.ToArray()) listener(arg0); }
    }
}
