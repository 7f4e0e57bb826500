// Stand-in for the Unity engine's scene bookkeeping: the objects of the loaded level, the life-cycle messages
// (Awake, OnEnable, Start, OnDisable, OnDestroy), end-of-frame destroys and level switches.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    internal static class Scene
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
        internal static string s_PendingLevel;
        internal static AsyncOperation s_PendingLoad;
        internal static readonly List<AsyncOperation> s_PendingAdditive = new List<AsyncOperation>();
        internal static string s_LoadedLevelName = "";
        internal static int s_LoadedLevel;

        internal static void Register(GameObject go) { Objects.Add(go); }

        internal static IEnumerable<MonoBehaviour> ActiveBehaviours()
        {
            foreach (GameObject go in Objects.ToList())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components.ToList())
                {
                    var behaviour = c as MonoBehaviour;
                    if (behaviour != null && !behaviour.m_Destroyed && behaviour.enabled) yield return behaviour;
                }
            }
        }

        internal static void Awaken(Component component)
        {
            var behaviour = component as Behaviour;
            if (behaviour == null || behaviour.m_Awoken) return;
            behaviour.m_Awoken = true;
            Messages.Send(behaviour, "Awake", null);
            if (behaviour.enabled && !behaviour.m_Destroyed && behaviour.gameObject.activeInHierarchy) Messages.Send(behaviour, "OnEnable", null);
        }

        // Sends the messages of a hierarchy that just became active or inactive.
        internal static void Activate(GameObject go, bool active)
        {
            foreach (Component c in go.m_Components.ToList())
            {
                var behaviour = c as Behaviour;
                if (behaviour == null || behaviour.m_Destroyed) continue;
                if (active && !behaviour.m_Awoken) Awaken(behaviour);
                else if (behaviour.enabled && behaviour.m_Awoken) Messages.Send(behaviour, active ? "OnEnable" : "OnDisable", null);
            }
            if (!active) Coroutines.Stop(go);
            foreach (Transform child in go.transform.m_Children.ToList())
                if (child.gameObject.m_ActiveSelf) Activate(child.gameObject, active);
        }

        internal static void RunStarts()
        {
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
            {
                if (behaviour.m_Started) continue;
                behaviour.m_Started = true;
                Messages.Send(behaviour, "Start", null);
            }
        }

        internal static void SendToAll(string message, object value)
        {
            foreach (MonoBehaviour behaviour in ActiveBehaviours()) Messages.Send(behaviour, message, value);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void ProcessDestroys()
        {
            List<KeyValuePair<Object, float>> due = s_PendingDestroy.Where(p => p.Value <= Time.time).ToList();
            foreach (KeyValuePair<Object, float> pending in due)
            {
                s_PendingDestroy.Remove(pending);
                if (pending.Key) DestroyNow(pending.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            var go = obj as GameObject;
            var component = obj as Component;
            if (go != null)
            {
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                DestroyTree(go, go.activeInHierarchy);
            }
            else if (component is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
            }
            else if (component != null)
            {
                DestroyComponent(component, component.gameObject.activeInHierarchy);
                component.gameObject.m_Components.Remove(component);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        static void DestroyTree(GameObject go, bool active)
        {
            foreach (Transform child in go.transform.m_Children.ToList())
                DestroyTree(child.gameObject, active && child.gameObject.m_ActiveSelf);
            foreach (Component c in go.m_Components.ToList()) DestroyComponent(c, active);
            go.m_Destroyed = true;
            Objects.Remove(go);
        }

        static void DestroyComponent(Component component, bool active)
        {
            var behaviour = component as Behaviour;
            if (behaviour != null && behaviour.m_Awoken)
            {
                if (active && behaviour.enabled) Messages.Send(behaviour, "OnDisable", null);
                Messages.Send(behaviour, "OnDestroy", null);
            }
            var monoBehaviour = component as MonoBehaviour;
            if (monoBehaviour != null) Coroutines.Stop(monoBehaviour, c => true);
            component.m_Destroyed = true;
        }

        internal static void ProcessLevelLoad()
        {
            foreach (AsyncOperation additive in s_PendingAdditive.Where(o => o.allowSceneActivation).ToList())
            {
                s_PendingAdditive.Remove(additive);
                additive.m_IsDone = true;
            }
            string level = s_PendingLevel;
            AsyncOperation operation = s_PendingLoad;
            if (level == null) return;
            if (operation != null && !operation.allowSceneActivation)
            {
                operation.m_Loaded = true;
                return;
            }
            s_PendingLevel = null;
            s_PendingLoad = null;
            foreach (GameObject go in Objects.Where(o => o.transform.m_Parent == null && !o.m_KeepOnLoad).ToList())
                DestroyNow(go);
            int index;
            s_LoadedLevelName = level;
            // The level number sent with OnLevelWasLoaded is parsed from the level string. A level
            // loaded by name gives -1 here, where Unity passes the scene's build index.
            s_LoadedLevel = int.TryParse(level, out index) ? index : -1;
            if (operation != null) operation.m_IsDone = true;
            SendToAll("OnLevelWasLoaded", s_LoadedLevel);
        }

        internal static void Clear()
        {
            // The loaded level's objects go first, then those kept across loads.
            foreach (GameObject go in Objects.Where(o => o.transform.m_Parent == null).OrderBy(o => o.m_KeepOnLoad).ToList()) DestroyNow(go);
            Objects.Clear();
            s_PendingDestroy.Clear();
            s_PendingLevel = null;
            s_PendingLoad = null;
            s_PendingAdditive.Clear();
            s_LoadedLevelName = "";
            s_LoadedLevel = 0;
        }
    }
}
