// Stand-in for the Facebook SDK: Init succeeds and calls back; ActivateApp is recorded.
// SetGameShown plays the SDK's part when its own UI covers or uncovers the game.
namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        private static HideUnityDelegate s_onHideUnity;

        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            s_onHideUnity = onHideUnity;
            ServiceLog.Record("Facebook: initialised");
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void ActivateApp()
        {
            ServiceLog.Record("Facebook: app activated");
        }

        public static void SetGameShown(bool isUnityShown)
        {
            if (s_onHideUnity != null)
            {
                s_onHideUnity(isUnityShown);
            }
        }
    }
}
