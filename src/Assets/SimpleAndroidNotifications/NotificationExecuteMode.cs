namespace Assets.SimpleAndroidNotifications
{
    /// <summary>
    /// Allows you to precisely specify when a notification should fire, and whether to use a wakelock.
    /// </summary>
    public enum NotificationExecuteMode
    {
        /// <summary>
        /// Android will try to keep the notification within 5 seconds of the specified time. In doze mode, the alarm will be delayed. Best for battery life. No wakelock.         
        /// </summary>
        Inexact              = 0,
        
        /// <summary>
        /// Android will try to ensure the notification arrives at exactly the specified time. In doze mode, this will turn off doze mode to ensure the notification arrives at exactly the specified time.
        /// </summary>
        Exact                = 1,

        /// <summary>
        /// Android will try to ensure the notification arrives at exactly the specified time, or at the very latest, within 15 minutes of the specified time, but works with doze mode. To do so, it first grabs a wakelock and then sets the notification.
        /// </summary>
        ExactAndAllowWhileIdle = 2
    }
}
