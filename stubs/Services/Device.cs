// Stand-ins for the device services: local notifications (LocalPushNotification,
// NotificationRefresher), store rating (RateAppManager), cross-promotion (CrossPromotionManager,
// which has no promotion) and the web image cache (WebImage). They record what they are asked.
using Core.Utils;

namespace Core.Utils
{
    public static class LocalPushNotification
    {
        public static void CancelAllLocalNotifications()
        {
            ServiceLog.Record("Notifications: all cancelled");
        }
    }

    public class RateAppManager : MonoSingleton<RateAppManager>
    {
    }

    public class CrossPromotionManager : MonoSingleton<CrossPromotionManager>
    {
        public bool HasPromotion(string location)
        {
            return false;
        }
    }

    public class WebImage
    {
        public static void ClearCache()
        {
            ServiceLog.Record("WebImage: cache cleared");
        }
    }
}

namespace Core.Notifications
{
    public class NotificationRefresher : MonoSingleton<NotificationRefresher>
    {
        public void SendLocalNotification(string id, string type)
        {
            ServiceLog.Record("Notifications: " + type + " " + id);
        }
    }
}
