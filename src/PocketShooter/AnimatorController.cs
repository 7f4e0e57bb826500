using System;
using System.Collections.Generic;
using System.Linq;
using PocketShooter.Animations;
using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Plays a unit's animations on its Animator. Awake creates one Animation of each class that
    /// AnimationMapping names; a type left out of the mapping cannot be played, and Get and Play
    /// return null for it.
    /// </summary>
    [RequireComponent(typeof(Animator))]
    public abstract class AnimatorController : MonoBehaviour
    {
        private Dictionary<Enum, Animation> _animations;

        public abstract Dictionary<Enum, Type> AnimationMapping { get; }

        public Animator Animator { get; private set; }

        protected virtual void Awake()
        {
            Animator = GetComponent<Animator>();
            _animations = new Dictionary<Enum, Animation>();
            foreach (KeyValuePair<Enum, Type> entry in AnimationMapping)
            {
                var animation = (Animation)Activator.CreateInstance(entry.Value);
                animation.Controller = this;
                _animations.Add(entry.Key, animation);
            }
        }

        public Animation Get(AnimationType type)
        {
            Animation animation;
            _animations.TryGetValue(type, out animation);
            return animation;
        }

        public Animation Play(AnimationType type)
        {
            Animation animation = Get(type);
            if (animation != null)
            {
                animation.Play();
            }
            return animation;
        }

        /// <summary>
        /// Stops every other playing animation on the animation's layer, or on every layer with
        /// allLayers.
        /// </summary>
        public void StopOthers(Animation animation, bool allLayers)
        {
            foreach (Animation other in _animations.Values.ToList())
            {
                if (other != animation && other.IsPlaying && (allLayers || other.State.Layer == animation.State.Layer))
                {
                    other.Stop();
                }
            }
        }

        /// <summary>
        /// True while the animator plays the state within the normalized times (a negative bound is
        /// open), or is in a transition on the state's layer.
        /// </summary>
        public bool IsStateOrTransition(State state, float maxNormalizedTime = -1f, float minNormalizedTime = -1f)
        {
            AnimatorStateInfo info = Animator.GetCurrentAnimatorStateInfo(state.Layer);
            if (info.nameHash == state.NameHash)
            {
                return (maxNormalizedTime < 0f || info.normalizedTime <= maxNormalizedTime)
                    && (minNormalizedTime < 0f || info.normalizedTime >= minNormalizedTime);
            }
            return Animator.IsInTransition(state.Layer);
        }
    }
}
