using System;
using System.Collections;
using PocketShooter.Animations;
using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// One thing a unit can play, run by its AnimatorController: Play sets the animator trigger and
    /// runs Awake as a coroutine on the controller, Stop runs Sleep. By default Awake raises OnIntro
    /// and Sleep raises OnOutro; subclasses time them to their animator state. The delegates start
    /// empty so they can be invoked without a null check.
    /// </summary>
    public class Animation
    {
        private readonly string _trigger;
        private readonly bool _stopOthers;
        private Coroutine _routine;

        public Action OnIntro = () => { };
        public Action OnOutro = () => { };
        public Action<Animation> OnStop = a => { };

        /// <summary>
        /// With stopOthers, playing stops the other animations on the same layer first.
        /// </summary>
        protected Animation(State state, string trigger, bool stopOthers)
        {
            State = state;
            _trigger = trigger;
            _stopOthers = stopOthers;
        }

        public State State { get; private set; }
        public bool IsPlaying { get; private set; }
        public AnimatorController Controller { get; internal set; }

        public Animator Animator
        {
            get { return Controller.Animator; }
        }

        public AnimatorStateInfo CurrentStateInfo
        {
            get { return Animator.GetCurrentAnimatorStateInfo(State.Layer); }
        }

        public MovementData MovementData
        {
            get { return Controller.GetComponent<MovementData>(); }
        }

        public MoveToWaypoint MoveToWaypoint
        {
            get { return Controller.GetComponent<MoveToWaypoint>(); }
        }

        /// <summary>
        /// Playing again while playing restarts Awake without running Sleep.
        /// </summary>
        public void Play()
        {
            if (IsPlaying && _routine != null)
            {
                Controller.StopCoroutine(_routine);
            }

            if (_stopOthers)
            {
                Controller.StopOthers(this, false);
            }

            if (_trigger != null)
            {
                Animator.SetTrigger(_trigger);
            }

            IsPlaying = true;
            _routine = Controller.StartCoroutine(Awake());
        }

        public void Stop()
        {
            if (!IsPlaying)
            {
                return;
            }

            IsPlaying = false;
            if (_routine != null)
            {
                Controller.StopCoroutine(_routine);
            }

            Controller.StartCoroutine(Sleep());
            OnStop(this);
        }

        internal virtual IEnumerator Awake()
        {
            OnIntro();
            yield break;
        }

        internal virtual IEnumerator Sleep()
        {
            OnOutro();
            yield break;
        }

        /// <summary>
        /// Waits until the animator plays this animation's state at or past the normalized time.
        /// </summary>
        protected IEnumerator WaitForState(float normalizedTime)
        {
            while (CurrentStateInfo.nameHash != State.NameHash || CurrentStateInfo.normalizedTime < normalizedTime)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Waits while the animator plays the state (this animation's own for -1) before the
        /// normalized time; it returns at once when another state plays.
        /// </summary>
        protected IEnumerator WaitWhileState(float normalizedTime, int nameHash = -1)
        {
            if (nameHash == -1)
            {
                nameHash = State.NameHash;
            }

            while (CurrentStateInfo.nameHash == nameHash && CurrentStateInfo.normalizedTime < normalizedTime)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Waits while the animator is in a transition on the layer.
        /// </summary>
        protected IEnumerator WaitForTransition(int layer)
        {
            while (Animator.IsInTransition(layer))
            {
                yield return null;
            }
        }

        /// <summary>
        /// Moves and turns the unit onto the position and rotation while its state plays from one
        /// normalized time to the other, and sets them exactly at the end.
        /// </summary>
        protected IEnumerator TweenState(Vector3 position, Quaternion rotation, float fromNormalizedTime, float toNormalizedTime)
        {
            Transform unit = Controller.transform;
            Vector3 startPosition = unit.position;
            Quaternion startRotation = unit.rotation;

            while (CurrentStateInfo.nameHash == State.NameHash && CurrentStateInfo.normalizedTime < toNormalizedTime)
            {
                float t = Mathf.Clamp01((CurrentStateInfo.normalizedTime - fromNormalizedTime) / (toNormalizedTime - fromNormalizedTime));
                unit.position = Vector3.Lerp(startPosition, position, t);
                unit.rotation = Quaternion.Lerp(startRotation, rotation, t);
                yield return null;
            }

            unit.position = position;
            unit.rotation = rotation;
        }
    }
}
