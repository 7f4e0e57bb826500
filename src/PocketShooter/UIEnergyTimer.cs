/*
 * Shows a countdown to the next energy refill and hides its GameObject when no refill is pending.
 * It listens to EnergyChanged for its whole lifetime, so even while hidden it can reactivate
 * itself, and enabling it runs CheckStartTimer again. While it is active, a scheduler tick
 * recomputes the remaining time into TimerLabel, and disabling it disposes that tick.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
    public class UIEnergyTimer : MonoBehaviour
    {
        public Text TimerLabel;
        /// <summary>
        /// The scheduler subscription that drives the label; disposing it ends the ticks, and null
        /// means none is running.
        /// </summary>
        IDisposable _timer;

        // Listens from Awake to OnDestroy, so a timer that hid itself comes back when energy is
        // used.
        void Awake()
        {
            ServiceLocator.Get<EnergyService>().EnergyChanged += CheckStartTimer;
        }

        void OnDestroy()
        {
            // TryGet with a null check lets teardown continue when the service is no longer
            // registered.
            var energyService = ServiceLocator.TryGet<EnergyService>();
            if (energyService != null)
                energyService.EnergyChanged -= CheckStartTimer;
        }

        void OnEnable()
        {
            CheckStartTimer();
        }

        void OnDisable()
        {
            StopTimer();
        }

        void StopTimer()
        {
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
        }

        void CheckStartTimer()
        {
            // Stopping first keeps repeated energy changes from stacking several tick
            // subscriptions.
            StopTimer();
            var scheduler = ServiceLocator.Get<IScheduler>();
            var energyService = ServiceLocator.Get<EnergyService>();
            if (energyService.GetNextRefill().HasValue)
            {
                if (!gameObject.activeSelf)
                {
                    // Coming back runs OnEnable, which starts the countdown.
                    gameObject.SetActive(true);
                    return;
                }
                // Filled once right away so the label is current before the first tick.
                SetRemaingTime();
                _timer = scheduler.ScheduleTick(SetRemaingTime, default(TimeSpan));
            }
            else
            {
                // Deactivating runs OnDisable, which disposes any running tick.
                gameObject.SetActive(false);
            }

        }

        void SetRemaingTime()
        {
            var scheduler = ServiceLocator.Get<IScheduler>();
            var energyService = ServiceLocator.Get<EnergyService>();
            var dateTime = energyService.GetNextRefill();
            if (dateTime.HasValue)
            {
                // For example, a refill 90 seconds after UtcNow gives a 90-second TimeSpan for the
                // formatter.
                var remaining = dateTime.Value - scheduler.UtcNow;

                TimerLabel.text = StringUtils.GetFormattedTime(remaining);
            }
            else
            {
                // Energy refilled since we enabled the element. Hide and stop timer.
                gameObject.SetActive(false);
                StopTimer();
            }
        }

    }
}
