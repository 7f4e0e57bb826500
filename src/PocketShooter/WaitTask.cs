/*
 * Holds the AI for a number of milliseconds. Awake may switch to idle, then starts a coroutine on
 * the AI that yields a WaitForSeconds built at construction. The coroutine completes the task once
 * that wait returns.
 */
using System.Collections;
using UnityEngine;

namespace PocketShooter 
{
    public class WaitTask : Task 
    {
        protected readonly int  _milliseconds;
        protected readonly bool _forceIdle;
        private readonly WaitForSeconds _wait;

        public WaitTask(int ms) 
        {
            _milliseconds = ms;
            _wait = new WaitForSeconds(_milliseconds / 1000f);
        }

        public WaitTask(int ms, int msMax) 
        {
            // Unity's integer Random.Range excludes the maximum, so (500, 1000) gives 500 to 999
            // ms. The value is drawn once at construction, not on each Awake.
            _milliseconds = Random.Range(ms, msMax);
            _wait = new WaitForSeconds(_milliseconds / 1000f);
        }

        public WaitTask(int ms, int msMax, bool forceIdle) 
        {
            _milliseconds = Random.Range(ms, msMax);
            _forceIdle = forceIdle;
            _wait = new WaitForSeconds(_milliseconds / 1000f);
        }

        public override bool IsValid() 
        {
            // Negative durations are rejected, and zero passes.
            return _milliseconds >= 0;
        }

        public override void Awake() 
        {
            var animatorController = AI.GetComponent<AnimatorController>();

            // With forceIdle set, idle replaces a running animation. Without it, an ongoing
            // animation is left alone.
            if (!animatorController.IsAnyPlaying(true) || _forceIdle)
                animatorController.Play(AnimationType.Idle);

            AI.StartCoroutine(Wait());
        }

        protected IEnumerator Wait() 
        {
            yield return _wait;
            Complete();
        }
    }
}
