// Stand-in for the Unity Analytics SDK (outside code that can't be had), written from its caller
// UnityAnalyticsIntegration, not the maker's code. It sends nothing; it keeps what it was told.
namespace UnityEngine.Cloud.Analytics
{
    public static class UnityAnalytics
    {
        public static string AppId { get; private set; }
        public static string UserId { get; private set; }

        public static void StartSDK(string appId)
        {
            AppId = appId;
        }

        public static void SetUserId(string userId)
        {
            UserId = userId;
        }
    }
}
