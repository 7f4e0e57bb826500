/*
 * Routes messages at four severities to one optional receiver held in a public static field. Each
 * call passes through a console step and then to the receiver, if one is assigned.
 */
namespace Alsanor.Tracking.Tools
{
    public static class Log
    {
        public interface ILogReceiver
        {
            void Log(string message, SeverityId severity);
        }

        /// <summary>
        /// Values rise from Debug at 0 to Error at 3, so a receiver can filter by comparing
        /// numbers.
        /// </summary>
        public enum SeverityId
        {
            Debug = 0,
            Info,
            Warning,
            Error,
        }

        /// <summary>
        /// Null by default, and then messages reach no receiver. It is read on every call, so it
        /// can be replaced at any time.
        /// </summary>
        public static ILogReceiver logReceiver;

        public static void Error(string message)
        {
            HandleLog(message, SeverityId.Error);
        }

        public static void Warning(string message)
        {
            HandleLog(message, SeverityId.Warning);
        }

        public static void Info(string message)
        {
            HandleLog(message, SeverityId.Info);
        }

        public static void Debug(string message)
        {
            HandleLog(message, SeverityId.Debug);
        }

        private static void HandleLog(string message, SeverityId severity)
        {
            WriteToConsole(message);
            HandleLogReceiver(message, severity);
        }

        private static void WriteToConsole(string message)
        {
        }

        private static void HandleLogReceiver(string message, SeverityId severity)
        {
            if (logReceiver != null)
            {
                logReceiver.Log(message, severity);
            }
        }
    }
}
