/*
 * Init loads the haptics switch from save data, defaulting to on, and SetHapticEnable changes it
 * in memory, writing it through SaveDataManager only when asked.
 */
using UnityEngine;

namespace Core.Utils
{
    /// <summary>
    /// The player's haptics switch, saved; only iPhones have the haptics the game uses.
    /// </summary>
    public class HapticFeedbackManager : MonoSingleton<HapticFeedbackManager>
    {
        private const string HAPTIC_KEY = "haptic_enabled";

        public bool HapticEnabled { get; private set; }

        protected override void Init()
        {
            HapticEnabled = SaveDataManager.GetBool(HAPTIC_KEY, true);
        }

        public bool DeviceSupportsHaptic()
        {
            return Application.platform == RuntimePlatform.IPhonePlayer;
        }

        public void SetHapticEnable(bool enable, bool save)
        {
            HapticEnabled = enable;
            // With save false the new value is kept in memory only, and the stored value is read
            // back on the next start.
            if (save)
            {
                SaveDataManager.SetBool(HAPTIC_KEY, enable);
                SaveDataManager.Instance.Save(false);
            }
        }
    }
}
