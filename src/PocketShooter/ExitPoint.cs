/*
 * Keeps a level exit hidden and inert until the objectives handler raises Completed, then opens it
 * and shows the score once the player has walked in. Start subscribes to Completed and switches
 * off the trigger collider and the waypoint marker. OnComplete switches them back on, spawns the
 * exit effect and starts the looping beam sound. When the player enters, the accomplished
 * animation plays, and any remaining drops are sent flying to the player. When that animation
 * stops, the score is shown right away, or after the last drop is picked up if drops remain.
 */
using UnityEngine;

namespace PocketShooter
{
    public class ExitPoint : MonoBehaviour
    {
        public GameObject Waypoint;

        private ObjectivesHandler _objectivesHandler;
        private DropPackSpawner _dropPackSpawner;

        private void Start()
        {
            _objectivesHandler = MonoSingleton<ObjectivesHandler>.Instance;
            _objectivesHandler.Completed += OnComplete;
            // The trigger stays off so the player cannot use the exit before the objectives are
            // done; OnComplete turns it on.
            collider.enabled = false;
            Waypoint.SetActive(false);
            _dropPackSpawner = GameplaySingletons.Get<DropPackSpawner>();
            PSAssert.IsNotNull(_dropPackSpawner, "Couldn't find DropPackSpawner gameplay singleton");
        }

        void OnDisable()
        {
            // OnDisable can run before Start has fetched the handler, in which case there is
            // nothing to unsubscribe.
            if (_objectivesHandler != null)
            {
                _objectivesHandler.Completed -= OnComplete;
            }
        }

        private void OnTriggerEnter(Collider c)
        {
            // A collider with no Unit gives null here, and then neither type test below matches.
            var unit = c.GetComponent<Unit>();

            if (unit is Ghost)
            {
                return;
            }

            if (unit is Player)
            {
                var player = unit as Player;
                var unitController = player.GetComponent<UnitController>();
                
                var animation = unitController.Get(AnimationType.Accomplished);
                animation.OnStop += OnAccomplishedAnimationsStopped;
                animation.Play();
                // The trigger is turned off at once so a second entry cannot replay the animation
                // or add a second OnStop handler.
                collider.enabled = false;

                Audio.PlaySFX("sfx_ig_exit_beam_whole_2", 1f, Camera.main.transform);

                if (_dropPackSpawner.DropCount > 0)
                {
                    EventMessenger.Dispatch(new AllDropsFlyToPlayerEvent());
                }
            }
        }

        private void OnAccomplishedAnimationsStopped(Animation animation)
        {
            animation.OnStop -= OnAccomplishedAnimationsStopped;

            // With drops still out, showing the score is left to the spawner's callback. Assigning
            // it replaces any earlier callback.
            if (_dropPackSpawner.DropCount > 0)
            {
                _dropPackSpawner.OnLastDropPickedUp = OnLastDropPickedUp;
            }
            else
            {
                OnLastDropPickedUp();
            }
        }

        private void OnComplete()
        {
            TrackingService.TrackFunnel("enemies_killed", FunnelTypeEnum.funnel, true);
            collider.enabled = true;
            Waypoint.SetActive(true);
            SpawnHelper.Spawn("levelExit", this.gameObject.transform.position, Quaternion.Euler(-90f, 0f, 0f));
            Audio.PlaySFX("sfx_ig_exit_beam_loop_2", 1f, Camera.main.transform);
        }

        private void OnLastDropPickedUp()
        {
            FusionTutorialFlowUtil.LevelupArmorIfNeeded();
            _objectivesHandler.ShowScore();
        } 
    }
}
