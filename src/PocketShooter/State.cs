using UnityEngine;

namespace PocketShooter.Animations
{
    /// <summary>
    /// A state of the characters' animator: the layer it plays on and the hash the animator
    /// reports for its name.
    /// </summary>
    public class State
    {
        public State(string name, int layer)
        {
            Layer = layer;
            NameHash = Animator.StringToHash(name);
        }

        public int Layer { get; private set; }
        public int NameHash { get; private set; }
    }
}
