// Stand-ins for the analytics and install attribution services: Dispatcher, Handler,
// AnalyticUAEvents, the AppsFlyer plugin and AppsFlyerSetup. They send nothing; they record.
using Core.Utils;

namespace Core.Analytics
{
    public static class Dispatcher
    {
        public static void SendEvent(string eventName)
        {
            ServiceLog.Record("Analytics: " + eventName);
        }

        public static void SendEvent(string eventName, string paramName, object paramValue)
        {
            ServiceLog.Record("Analytics: " + eventName + " " + paramName + "=" + paramValue);
        }
    }

    public static class Handler
    {
        public static void Initialize(string playerId)
        {
            ServiceLog.Record("Analytics: session for player " + (playerId ?? "(none)"));
        }

        public static void FlushSession()
        {
            ServiceLog.Record("Analytics: session flushed");
        }
    }

    public static class AnalyticUAEvents
    {
        public static void BeginYTimeSpentInXHours()
        {
            ServiceLog.Record("UA: time spent count begun");
        }

        public static void EndYTimeSpentInXHours()
        {
            ServiceLog.Record("UA: time spent count ended");
        }

        public static void TryToSendEventYSessionsInXHours()
        {
            ServiceLog.Record("UA: session counted");
        }
    }
}

namespace Core.Utils
{
    public class AppsFlyerSetup : MonoSingleton<AppsFlyerSetup>
    {
        public void InitialiseAppsFlyer()
        {
            ServiceLog.Record("AppsFlyer: initialised with " + EmbededCoreConfig.APPSFLYER_APP_ID);
        }
    }
}

public class AppsFlyer
{
    public static void setDeviceTrackingDisabled(bool state)
    {
        ServiceLog.Record("AppsFlyer: device tracking disabled " + state);
    }

    public static void stopTracking(bool isTrackingStopped)
    {
        ServiceLog.Record("AppsFlyer: tracking stopped " + isTrackingStopped);
    }
}
