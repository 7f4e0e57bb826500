using UnityEngine;

namespace PocketShooter.Animations
{
    /// <summary>
    /// A state of the characters' animator: its name, the layer it plays on and the hash the
    /// animator reports for it.
    /// </summary>
    public class State
    {
        public State(string name, int layer)
        {
            Name = name;
            Layer = layer;
            NameHash = Animator.StringToHash(name);
        }

        public string Name { get; private set; }
        public int Layer { get; private set; }
        public int NameHash { get; private set; }
    }
}
