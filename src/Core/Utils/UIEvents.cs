namespace Core.Utils
{
    /// <summary>
    /// Static hub for menu events; sending with no subscribers does nothing.
    /// </summary>
    public class UIEvents
    {
        public delegate void EventDelegate();

        public static event EventDelegate XPRewardClosed;
        public static void SendXPRewardClosed()
        {
            if (XPRewardClosed != null)
            {
                XPRewardClosed();
            }
        }

        /// <summary>
        /// The item of the selected shop cell is to be equipped.
        /// </summary>
        public static event EventDelegate ItemEquipped;
        public static void SendItemEquipped()
        {
            if (ItemEquipped != null)
            {
                ItemEquipped();
            }
        }
    }
}
