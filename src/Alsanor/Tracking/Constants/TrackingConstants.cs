/*
 * Holds short string codes for tracking calls and host values for the test and prototype targets.
 */
namespace Alsanor.Tracking.Constants
{
    /// <summary>
    /// These are const, so their values are copied into each compiled caller, and a change takes
    /// effect only after callers are rebuilt.
    /// </summary>
    public static class CallId
    {
        public const string APP_INSTALL = "apa";
        public const string SESSION_START = "pgr";
        public const string SESSION_END = "send";
        public const string ROUND_START = "sor";
        public const string ROUND_END = "eor";
        public const string EVENT = "event";
        public const string TRACKING_STOP = "stp";
        public const string TRACKING_START = "str";
    }

    public static class HostId
    {
        public const string TEST = "test.tracking.example/w";
        public const string PROTOTYPE = "prot.tracking.example/w";
    }
}
