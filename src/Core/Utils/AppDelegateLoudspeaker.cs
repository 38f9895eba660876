using UnityEngine;

namespace Core.Utils
{
    /// <summary>
    /// Passes the operating system's app messages on to the game. Memory warnings are passed on only
    /// after SetReadyForMessages.
    /// </summary>
    public class AppDelegateLoudspeaker : MonoSingleton<AppDelegateLoudspeaker>
    {
        public delegate void MessageDelegate();

        public static event MessageDelegate ReceivedMemoryWarning;

        private bool m_readyForMessages;

        protected override void Init()
        {
            Application.lowMemory += HandleLowMemory;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Application.lowMemory -= HandleLowMemory;
        }

        public void SetReadyForMessages()
        {
            m_readyForMessages = true;
        }

        private void HandleLowMemory()
        {
            if (m_readyForMessages && ReceivedMemoryWarning != null)
            {
                ReceivedMemoryWarning();
            }
        }
    }
}
