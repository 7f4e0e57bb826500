using System;
using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
    public class UIEnergyTimer : MonoBehaviour
    {
        public Text TimerLabel;
        IDisposable _timer;

        void OnEnable()
        {
            var energyService = ServiceLocator.Get<EnergyService>();
            energyService.EnergyChanged += CheckStartTimer;
            CheckStartTimer();
        }

        void OnDisable()
        {
            StopTimer();
            var energyService = ServiceLocator.Get<EnergyService>();
            energyService.EnergyChanged -= CheckStartTimer;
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
            // Stopping first means repeated EnergyChanged events replace the tick instead of
            // stacking extra ones.
            StopTimer();
            var scheduler = ServiceLocator.Get<IScheduler>();
            var energyService = ServiceLocator.Get<EnergyService>();
            if (energyService.GetNextRefill().HasValue)
            {
                gameObject.SetActive(true);
                // Filling the label now means it is never blank before the first tick.
                SetRemaingTime();
                _timer = scheduler.ScheduleTick(SetRemaingTime, default(TimeSpan));
            }
            else
            {
                // With no pending refill, energy is full and the countdown is hidden.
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
                // Both times are in UTC, so the difference does not depend on the device's time
                // zone.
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
