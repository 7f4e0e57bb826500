// Stand-in for the error analytics SDK (a crash reporting service): it keeps the breadcrumbs and the user id
// that the game hands it, and sends nothing.
using System.Collections.Generic;

namespace Alsanor.Services.ErrorAnalytics
{
    public static class ErrorAnalytics
    {
        static readonly Queue<string> s_Breadcrumbs = new Queue<string>();
        static int s_MaxBreadcrumbs;
        static string s_CustomUserId;
        static int s_StartCount;

        public static bool isInitialized { get; private set; }

        public static void Init(string applicationId, int maxBreadcrumbs)
        {
            s_MaxBreadcrumbs = maxBreadcrumbs;
            isInitialized = true;
        }

        public static void AddBreadcrumb(string breadcrumb)
        {
            s_Breadcrumbs.Enqueue(breadcrumb);
            while (s_Breadcrumbs.Count > s_MaxBreadcrumbs) s_Breadcrumbs.Dequeue();
        }

        public static void UpdateCustomUserId(string userId) { s_CustomUserId = userId; }

        public static void NotifyStart() { s_StartCount++; }
    }
}
