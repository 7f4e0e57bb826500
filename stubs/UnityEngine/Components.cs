// Stand-in for the Unity engine's rendering, physics, camera, light, animator, particle and device-plugin classes.
// There is no renderer or device: these hold the values set on them. Physics is the plain part the game relies on:
// bodies move by their velocity and gravity each frame and report OnCollisionEnter when they sweep into a collider
// (colliders are taken as their bounds); a trigger and a collider report OnTriggerEnter when they come to overlap,
// however either moved, and OnTriggerExit when they part; Physics.OverlapSphere finds the colliders of the scene by
// distance and layer; a ray hits nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Of these classes only Physics acts on its own: each frame Simulate walks every Rigidbody and
    /// Collider in the scene and keeps touching pairs in two static sets, so that enter and exit
    /// messages go out once per change.
    /// </summary>
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Shader : Object
    {
        static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();
        static readonly Dictionary<int, object> s_Globals = new Dictionary<int, object>();

        public static int PropertyToID(string name)
        {
            int id;
            if (!s_Ids.TryGetValue(name, out id)) s_Ids[name] = id = s_Ids.Count + 1;
            return id;
        }

        public static void SetGlobalColor(string propertyName, Color color) { s_Globals[PropertyToID(propertyName)] = color; }
        public static void SetGlobalFloat(string propertyName, float value) { s_Globals[PropertyToID(propertyName)] = value; }
        public static void SetGlobalVector(int nameID, Vector4 vector) { s_Globals[nameID] = vector; }
    }

    public class Material : Object
    {
        readonly Dictionary<int, object> m_Values = new Dictionary<int, object>();

        public Material() { }
        public Material(Material source) { foreach (KeyValuePair<int, object> v in source.m_Values) m_Values[v.Key] = v.Value; name = source.name; }

        public Vector2 mainTextureOffset { get; set; }

        public void SetFloat(string name, float value) { SetFloat(Shader.PropertyToID(name), value); }
        public void SetFloat(int nameID, float value) { m_Values[nameID] = value; }
        public float GetFloat(string name) { object v; return m_Values.TryGetValue(Shader.PropertyToID(name), out v) ? (float)v : 0f; }
        public void SetColor(string name, Color value) { SetColor(Shader.PropertyToID(name), value); }
        public void SetColor(int nameID, Color value) { m_Values[nameID] = value; }
        public void SetTexture(int nameID, Texture value) { m_Values[nameID] = value; }
    }

    public class Mesh : Object
    {
        public Bounds bounds { get; set; }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Renderer : Component
    {
        Material[] m_Materials = { new Material() };

        public bool enabled { get; set; } = true;
        public bool useLightProbes { get; set; }
        public Material sharedMaterial { get { return m_Materials.Length > 0 ? m_Materials[0] : null; } set { m_Materials = new[] { value }; } }
        /// <summary>
        /// The getter gives back the shared instance itself, unlike Unity, which gives each
        /// renderer its own copy when material is first read.
        /// </summary>
        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
        public Material[] materials { get { return m_Materials; } set { m_Materials = value; } }

        /// <summary>
        /// A clone gets copies of its materials, whereas Unity's clones share sharedMaterial, so
        /// here changing one clone's material leaves the original's alone.
        /// </summary>
        internal override void OnCloned() { m_Materials = m_Materials.Select(m => m == null ? null : new Material(m)).ToArray(); }
    }

    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;

        /// <summary>
        /// This takes the first Camera found, whatever its tag, unlike Unity, which looks for an
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return (Camera)Object.FindObjectsOfType(typeof(Camera)).FirstOrDefault(); } }

        // A pinhole projection through the camera's transform onto the screen.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            float scale = Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f) / (local.z == 0f ? 1e-5f : local.z);
            return new Vector3(Screen.width / 2f + local.x * scale, Screen.height / 2f + local.y * scale, local.z);
        }
    }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class ParticleSystem : Component
    {
        bool m_Playing;

        public bool isPlaying { get { return m_Playing; } }
        public bool enableEmission { get; set; } = true;
        public float startLifetime { get; set; } = 5f;

        public void Play() { m_Playing = true; }
        public void Stop() { m_Playing = false; }
        /// <summary>
        /// Clear does nothing, and IsAlive is only the playing flag, whereas in Unity IsAlive stays
        /// true after Stop until the emitted particles have died.
        /// </summary>
        public void Clear() { }
        public bool IsAlive() { return m_Playing; }
    }

    [Flags]
    public enum RigidbodyConstraints { FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        /// <summary>
        /// Constraints are stored, but Simulate ignores them, so a body set to FreezeAll still
        /// falls and moves, unlike in Unity.
        /// </summary>
        public RigidbodyConstraints constraints { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        /// <summary>
        /// A plain Collider has zero-size bounds at its position, unlike Unity, where bounds
        /// enclose the collider's shape.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        /// <summary>
        /// Only the x of lossyScale sizes the sphere, whereas Unity uses the largest scale axis.
        /// </summary>
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.one * radius * 2f * transform.lossyScale.x); } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(new Vector3(radius * 2f, height, radius * 2f), transform.lossyScale)); } }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
    }

    public static class Physics
    {
        static readonly Vector3 s_Gravity = new Vector3(0f, -9.81f, 0f);
        static readonly HashSet<KeyValuePair<Collider, Collider>> s_Contacts = new HashSet<KeyValuePair<Collider, Collider>>();
        static readonly HashSet<KeyValuePair<Collider, Collider>> s_Triggers = new HashSet<KeyValuePair<Collider, Collider>>();

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            // Each collider is tested by the nearest point on its bounding box rather than by its
            // true shape as in Unity, so a point near the corner of a sphere's box still counts as
            // a hit.
            return Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>()
                .Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && Vector3.Distance(c.ClosestPointOnBounds(position), position) <= radius)
                .ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            return false;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(origin, direction, out hitInfo);
        }

        // One physics step (run by the frame loop after FixedUpdate): each non-kinematic body moves by its velocity,
        // and when its collider sweeps into another enabled collider both objects get OnCollisionEnter, once per
        // contact; a trigger is passed through. Then a trigger and a collider that overlap, however either was moved
        // (by its body or its transform), both get OnTriggerEnter, once, and OnTriggerExit when they part.
        internal static void Simulate(float deltaTime)
        {
            // Bodies are not stopped or pushed back, so they pass through what they hit. Only
            // OnCollisionEnter is sent, never the Stay or Exit messages Unity sends, and a trigger
            // pair here needs no Rigidbody, unlike in Unity.
            s_Contacts.RemoveWhere(p => !p.Key || !p.Key.enabled || !p.Key.gameObject.activeInHierarchy);
            s_Triggers.RemoveWhere(p => !Live(p.Key) || !Live(p.Value));
            List<Collider> colliders = Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().ToList();
            foreach (Rigidbody body in Object.FindObjectsOfType(typeof(Rigidbody)).Cast<Rigidbody>().ToList())
            {
                if (body.isKinematic || !body.gameObject.activeInHierarchy) continue;
                if (body.useGravity) body.velocity += s_Gravity * deltaTime;
                Vector3 move = body.velocity * deltaTime;
                Collider own = body.GetComponent<Collider>();
                Bounds start = own != null ? own.bounds : default(Bounds);
                body.transform.position += move;
                foreach (Collider other in colliders)
                {
                    if (own == null || !own.enabled || !other || !other.enabled || own.isTrigger || other.isTrigger || other.gameObject == body.gameObject) continue;
                    var pair = new KeyValuePair<Collider, Collider>(own, other);
                    float t;
                    if (!Sweep(start, move, other.bounds, out t)) { s_Contacts.Remove(pair); continue; }
                    if (!s_Contacts.Add(pair)) continue;
                    var contact = new[] { new ContactPoint { point = other.ClosestPointOnBounds(start.center + move * t) } };
                    body.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = other, contacts = contact });
                    other.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = own, contacts = contact });
                }
            }
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!Live(a) || !Live(b) || !a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject) continue;
                    float t;
                    bool inside = Sweep(a.bounds, Vector3.zero, b.bounds, out t);
                    var pair = new KeyValuePair<Collider, Collider>(a, b);
                    if (inside ? !s_Triggers.Add(pair) : !s_Triggers.Remove(pair)) continue;
                    string message = inside ? "OnTriggerEnter" : "OnTriggerExit";
                    a.gameObject.SendMessage(message, b);
                    b.gameObject.SendMessage(message, a);
                }
            }
        }

        static bool Live(Collider c) { return c && c.enabled && c.gameObject.activeInHierarchy; }

        // The first fraction of the move at which box a touches box b (b grown by a's extents, slab by slab).
        static bool Sweep(Bounds a, Vector3 move, Bounds b, out float t)
        {
            Vector3 lo = b.min - a.extents, hi = b.max + a.extents, o = a.center;
            float enter = 0f, exit = 1f;
            t = 0f;
            if (!Slab(o.x, move.x, lo.x, hi.x, ref enter, ref exit) || !Slab(o.y, move.y, lo.y, hi.y, ref enter, ref exit)
                || !Slab(o.z, move.z, lo.z, hi.z, ref enter, ref exit)) return false;
            t = enter;
            return true;
        }

        static bool Slab(float origin, float delta, float lo, float hi, ref float enter, ref float exit)
        {
            if (Mathf.Abs(delta) < 1e-8f) return origin >= lo && origin <= hi;
            float t1 = (lo - origin) / delta, t2 = (hi - origin) / delta;
            enter = Mathf.Max(enter, Mathf.Min(t1, t2));
            exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            return enter <= exit;
        }
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = Color.gray;
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static Material skybox { get; set; }
    }

    // No editor view: gizmos draw nothing.
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
    }

    // No screen: an immediate-mode button is never pressed.
    public static class GUI
    {
        public static bool Button(Rect position, string text) { return false; }
    }

    // An animator without an animator controller asset (the project ships none): it keeps the parameters set on
    // it, plays no state and never transitions, as the engine's animator does without a controller.
    public class Animator : Behaviour
    {
        Dictionary<string, object> m_Parameters = new Dictionary<string, object>();

        public void SetTrigger(string name) { m_Parameters[name] = true; }
        public void SetBool(string name, bool value) { m_Parameters[name] = value; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return default(AnimatorStateInfo); }
        public bool IsInTransition(int layerIndex) { return false; }

        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (char c in name) hash = (hash ^ c) * 16777619;
            return (int)hash;
        }

        internal override void OnCloned()
        {
            base.OnCloned();
            m_Parameters = new Dictionary<string, object>(m_Parameters);
        }
    }

    public struct AnimatorStateInfo
    {
        public int nameHash { get; internal set; }
        public float normalizedTime { get; internal set; }
    }

    public class AudioListener : Behaviour { }
    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour { }
    public class CanvasRenderer : Component { }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    // No Android device: the Java bridge answers with default values.
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public T Get<T>(string fieldName) { return default(T); }
        public T GetStatic<T>(string fieldName) { return default(T); }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}
