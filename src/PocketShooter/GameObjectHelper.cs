namespace PocketShooter
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public static class GameObjectHelper
    {
        /// <summary>
        /// Find the component named "name" under "go"
        ///
        /// Description of third parameter:
        /// includeInactive: Should Component on inactive GameObjects be included in the found set?
        /// </summary>
        public static TComponentType FindInChildren<TComponentType>(this GameObject go, string name, bool includeInactive = false) where TComponentType: Component
        {
            // Includes the root object itself, and also inactive children when includeInactive is
            // true.
            TComponentType[] componenets = go.GetComponentsInChildren<TComponentType>(includeInactive);
            foreach (TComponentType component in componenets)
            {
                // Name match is exact and case-sensitive. The first match in
                // GetComponentsInChildren order wins, and later duplicates are ignored.
                if (component.gameObject.name == name)
                {
                    return component;
                }
            }

            // Reached only when nothing matched, so the caller gets null unless the validation
            // stops execution.
            PSAssert.Validate(false, "could not find component named " + name);
            return null;
        }

        /// <summary>
        /// Convenience function for the of using typecast and checking for a valid reference.
        /// Checking specifically caters for Unity "==" operator.
        /// </summary>
        public static T FindObjectOfType<T>() where T:UnityEngine.Object
        {
            // The "as" cast gives null when no object of T exists.
            return GameObject.FindObjectOfType(typeof(T)) as T;
        }

        /// <summary>
        /// Simple convenience template method for calling FindObjectsOfType
        /// </summary>
        public static List<T> FindObjectsOfType<T>() where T:UnityEngine.Object
        {
            return new List<T>(GameObject.FindObjectsOfType(typeof(T)) as T[]);
        }

        /// <summary>
        /// Simple convenience template method for calling FindObjectsOfTypeAll
        /// </summary>
        public static List<T> FindObjectsOfType<T>(bool includeHidden) where T:UnityEngine.Object
        {
            if (!includeHidden)
            {
                return FindObjectsOfType<T>();
            }

            List<T> hiddenObjects = new List<T>();
            // FindObjectsOfTypeAll also returns inactive objects and loaded assets, not just
            // active scene objects.
            UnityEngine.Object[] resources = UnityEngine.Resources.FindObjectsOfTypeAll(typeof(T));
            foreach (UnityEngine.Object resource in resources)
            {
                // Only objects with no hide flags set are kept. Anything flagged by the editor or
                // engine is left out.
                if (resource.hideFlags == 0)
                {
                    hiddenObjects.Add(resource as T);
                }
            }

            return hiddenObjects;
        }

        /// <summary>
        /// Simple convenience template method for calling FindObjectsOfTypeAll
        /// </summary>
        public static List<T> FindObjectsOfType<T>(string name, bool includeHidden) where T:UnityEngine.Object
        {
            List<T> namedObjects = new List<T>();
            List<T> hiddenObjects = FindObjectsOfType<T>(includeHidden);
            foreach (T hiddenObject in hiddenObjects)
            {
                // Exact, case-sensitive comparison against the object's name. Several objects may
                // share a name, so all of them are returned.
                if (hiddenObject.name == name)
                {
                    namedObjects.Add(hiddenObject);
                }
            }

            return namedObjects;
        }

        /// <summary>
        /// Instantiate a game object asset but assert for a valid instantiation.
        /// </summary>
        public static GameObject InstantiateResource(string resourcePath, Vector3 position = new Vector3(), Quaternion rotation = new Quaternion())
        {
            GameObject gameObjectAsset = ResourceLoader.GetResource<GameObject>(resourcePath);
            PSAssert.Validate(gameObjectAsset != null, "could not get resource for " + resourcePath);
            GameObject result = GameObject.Instantiate(gameObjectAsset, position, rotation) as GameObject;
            PSAssert.Validate(result != null, "could not instantiate game object of " + resourcePath);

            return result;
        }

        /// <summary>
        /// Creates a child for given transform with given name.
        /// </summary>
        public static GameObject CreateChildFor(Transform transform, string name, Vector3 position = new Vector3())
        {
            PSAssert.Validate(transform != null, "invalid transform param");
            PSAssert.ValidString(name, "invalid name param");

            GameObject go = new GameObject(name);
            // Assigning parent keeps the world position. The next line then sets localPosition, so
            // "position" is relative to the parent.
            go.transform.parent = transform;
            go.transform.localPosition = position;

            return go;
        }

        /// <summary>
        /// Destroy all items under the game object that MonoBehaviour belongs to.
        /// NOTE: destroying game objects will happen at the end of frame.
        /// </summary>
        public static void DestroyAllItems(MonoBehaviour monoBehaviour, bool immediate = false)
        {
            PSAssert.Validate(monoBehaviour != null, "invalid mono behaviour");

            DestroyAllItems(monoBehaviour.transform, immediate);
        }

        /// <summary>
        /// Destroy all items under the transform.
        /// NOTE: destroying game objects will happen at the end of frame.
        /// </summary>
        public static void DestroyAllItems(Transform transform, bool immediate = false)
        {
            PSAssert.Validate(transform != null, "invalid transform");
            List<GameObject> children = new List<GameObject>();
            // Children are copied into a list first, because destroying them while enumerating the
            // transform would change the set being enumerated.
            foreach (Transform child in transform)
            {
                children.Add(child.gameObject);
            }

            if (immediate)
            {
                // DestroyImmediate removes the children at once, so the hierarchy is already empty
                // when this method returns.
                children.ForEach(child => GameObject.DestroyImmediate(child));
            }
            else
            {
                // Destroy only takes effect at the end of the frame, so the children can still be
                // found until then.
                children.ForEach(child => GameObject.Destroy(child));
            }

            children.Clear();
        }

        /// <summary>
        /// Set layer of the given game objects and all child game objects.
        /// </summary>
        public static void SetLayerRecursively(GameObject gameObject, int layerNumber)
        {
            PSAssert.Validate(gameObject != null, "invalid game object");
            // Unity has 32 layers, numbered 0 to 31.
            PSAssert.Validate(layerNumber >= 0 && layerNumber < 32, "invalid layer number");
            // Passing true includes inactive descendants. The result also holds gameObject's own
            // Transform, so the root gets the layer too.
            Transform[] transforms = gameObject.GetComponentsInChildren<Transform>(true);
            for (int transformIndex = 0; transformIndex < transforms.Length; ++transformIndex)
            {
                transforms[transformIndex].gameObject.layer = layerNumber;
            }
        }
    }
}
