// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour):
// hierarchy, components, active flags, destroy at end of frame and the engine's "destroyed equals null".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags { HideAndDontSave = 61 }

    public class Object
    {
        internal bool m_Destroyed;
        string m_Name = "";

        public virtual string name { get { return m_Name; } set { m_Name = value; } }
        public HideFlags hideFlags { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

        public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && m_Destroyed); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Scene.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Scene.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.m_KeepOnLoad = true;
        }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in Scene.Objects.ToList())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                found.AddRange(go.m_Components.Where(c => type.IsInstanceOfType(c) && !c.m_Destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled)));
            }
            Array result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
            return result as Object[] ?? found.ToArray();
        }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject) return Clone((GameObject)original);
            if (original is Component)
            {
                var component = (Component)original;
                GameObject copy = Clone(component.gameObject);
                return copy.m_Components[component.gameObject.m_Components.IndexOf(component)];
            }
            var clone = (Object)original.MemberwiseClone();
            clone.name = original.name + "(Clone)";
            return clone;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object clone = Instantiate(original);
            Transform t = clone is GameObject ? ((GameObject)clone).transform : (clone as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return clone;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

        // Copies the object, its components and children; references inside the copy point at the copy, as the engine does.
        static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (Object o in map.Values)
            {
                if (!(o is Component)) continue;
                for (Type type = o.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(o) as Object;
                        Object mapped;
                        // Only fields typed as a single Object reference are remapped to the copy.
                        // References held in arrays or lists still point at the original, while
                        // the engine remaps serialized arrays and lists too.
                        if (!ReferenceEquals(value, null) && map.TryGetValue(value, out mapped)) field.SetValue(o, mapped);
                    }
                }
            }
            foreach (GameObject go in map.Values.OfType<GameObject>()) Scene.Register(go);
            if (copy.activeInHierarchy) Scene.Activate(copy, true);
            return copy;
        }

        static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = (GameObject)original.MemberwiseClone();
            copy.m_Components = new List<Component>();
            copy.m_KeepOnLoad = false;
            copy.m_IsAsset = false;
            map[original] = copy;
            foreach (Component component in original.m_Components)
            {
                // MemberwiseClone copies every field, private and non-serialized ones included,
                // and runs no constructor. The engine copies only serialized fields, so state held
                // in non-serialized fields carries over here but not in the engine.
                var c = (Component)component.MemberwiseClone();
                c.m_GameObject = copy;
                c.OnCloned();
                copy.m_Components.Add(c);
                map[component] = c;
            }
            foreach (Transform child in original.transform.m_Children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.m_Parent = copy.transform;
                copy.transform.m_Children.Add(childCopy.transform);
            }
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_KeepOnLoad;
        internal bool m_IsAsset;

        public GameObject(string name)
        {
            this.name = name;
            var t = new Transform();
            t.m_GameObject = this;
            m_Components.Add(t);
            Scene.Register(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type type in components) AddComponent(type);
        }

        internal static GameObject CreateAsset(string name)
        {
            var go = (GameObject)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
            go.m_Components = new List<Component>();
            go.m_ActiveSelf = true;
            go.m_IsAsset = true;
            go.name = name;
            var t = new Transform();
            t.m_GameObject = go;
            go.m_Components.Add(t);
            return go;
        }

        // The first active object of the scene with this name, or null.
        public static GameObject Find(string name)
        {
            // Only a whole-name match counts. The engine's Find also accepts a path with '/'
            // separators, and such a path finds nothing here unless an object is literally named
            // that way.
            return Scene.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public Transform transform { get { return (Transform)m_Components[0]; } }
        public GameObject gameObject { get { return this; } }
        public int layer { get; set; }
        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return m_ActiveSelf && !m_IsAsset && !m_Destroyed && (transform.m_Parent == null || transform.m_Parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == m_ActiveSelf) return;
            bool before = activeInHierarchy;
            m_ActiveSelf = value;
            if (before != activeInHierarchy) Scene.Activate(this, !before);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(RectTransform))
            {
                if (!(transform is RectTransform)) m_Components[0] = transform.ToRectTransform();
                return transform;
            }
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(require.m_Type0) == null) AddComponent(require.m_Type0);
            var component = (Component)Activator.CreateInstance(componentType, true);
            component.m_GameObject = this;
            m_Components.Add(component);
            if (activeInHierarchy) Scene.Awaken(component);
            return component;
        }

        public Component GetComponent(Type type)
        {
            return m_Components.FirstOrDefault(c => !c.m_Destroyed && type.IsInstanceOfType(c));
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(string type) { return m_Components.FirstOrDefault(c => !c.m_Destroyed && c.GetType().Name == type); }
        public T[] GetComponents<T>() { return m_Components.Where(c => !c.m_Destroyed).OfType<T>().ToArray(); }

        public Component GetComponentInChildren(Type type)
        {
            return Descendants(false).Select(go => go.GetComponent(type)).FirstOrDefault(c => c != null);
        }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Descendants(includeInactive).SelectMany(go => go.GetComponents<T>()).ToArray(); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.m_Parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        internal IEnumerable<GameObject> Descendants(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform child in transform.m_Children.ToList())
                foreach (GameObject go in child.gameObject.Descendants(includeInactive))
                    yield return go;
        }


        public void SendMessage(string methodName, object value)
        {
            // A method name that no behaviour defines is ignored silently here. The engine's
            // SendMessage, by default, logs an error when no receiver is found.
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>()) Messages.Send(behaviour, methodName, value);
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null); }

        public void BroadcastMessage(string methodName, object value)
        {
            foreach (GameObject go in Descendants(false).ToList()) go.SendMessage(methodName, value);
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        internal virtual void OnCloned() { }

        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
        public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;
        internal bool m_Awoken;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_Awoken && !m_Destroyed && gameObject.activeInHierarchy) Messages.Send(this, value ? "OnEnable" : "OnDisable", null);
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && gameObject.activeInHierarchy; } }

        internal override void OnCloned() { m_Awoken = false; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Started;

        internal override void OnCloned()
        {
            base.OnCloned();
            m_Started = false;
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine); }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = Messages.Find(GetType(), methodName);
            if (method == null) throw new MissingMethodException(GetType().Name, methodName);
            return Coroutines.Start(this, (IEnumerator)method.Invoke(this, new object[method.GetParameters().Length]));
        }

        public void StopCoroutine(Coroutine routine) { Coroutines.Stop(this, c => c == routine); }
        public void StopAllCoroutines() { Coroutines.Stop(this, c => true); }

    }

    // Engine messages (Awake, Update, OnEnable, ...) are found by name, private ones too, as the engine does.
    internal static class Messages
    {
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_Cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        public static MethodInfo Find(Type type, string name)
        {
            var key = new KeyValuePair<Type, string>(type, name);
            MethodInfo method;
            if (s_Cache.TryGetValue(key, out method)) return method;
            for (Type t = type; method == null && t != null && t != typeof(Component); t = t.BaseType)
                method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            s_Cache[key] = method;
            return method;
        }

        public static void Send(Component target, string name, object value)
        {
            MethodInfo method = Find(target.GetType(), name);
            if (method == null) return;
            try
            {
                object result = method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
                if (result is IEnumerator && target is MonoBehaviour) ((MonoBehaviour)target).StartCoroutine((IEnumerator)result);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
