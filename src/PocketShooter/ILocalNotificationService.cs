/*
 * Schedules a local notification; now defaults to default(DateTime), the minimum DateTime value.
 */
using System;

namespace PocketShooter
{
    public interface ILocalNotificationService : IService
    {
        void AddNotification( string title, string body, string trackedID, DateTime time, DateTime now = default(DateTime));
    }
}
