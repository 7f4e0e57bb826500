using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
    public static class ComponentExtension
    {
        public static T AddComponent<T>(this Component component) where T : Component
        {
            return component.gameObject.AddComponent<T>();
        }

        public static Component AddComponent(this Component component, System.Type componentType)
        {
            return component.gameObject.AddComponent(componentType);
        }

        /// <summary>
        /// The first transform with this name below the given one, depth first, or null.
        /// </summary>
        public static Transform FindRecursive(this Transform transform, string name)
        {
            foreach (Transform child in transform)
            {
                if (child.name == name)
                    return child;
                var found = child.FindRecursive(name);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// The toggle of the group that is on, or null.
        /// </summary>
        public static Toggle Active(this ToggleGroup group)
        {
            return group.ActiveToggles().FirstOrDefault();
        }
    }
}
