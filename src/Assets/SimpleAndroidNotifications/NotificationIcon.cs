namespace Assets.SimpleAndroidNotifications
{
    /// <summary>
    /// Represents a collection of supported icons. We've selected icons appropriate for a game app, but you may select whatever icon you'd like to use.
    /// </summary>
    public enum NotificationIcon
    {
        /// <summary>
        /// No explicit values: each icon is its position from zero, so inserting or reordering
        /// shifts later numbers.
        /// </summary>
        Bell,
        Biohazard,
        Clock,
        Cloud,
        Coin,
        Crown,
        Diamond,
        Dollar,
        Event,
        Gear,
        Heart,
        Message,
        Power,
        Return,
        Save,
        Search,
        Skull,
        Star,
        Sync,
        Wrench
    }
}
