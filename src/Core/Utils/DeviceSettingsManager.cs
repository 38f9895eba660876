using System.Globalization;

namespace Core.Utils
{
    /// <summary>
    /// What the game reads of the device's own settings.
    /// </summary>
    public class DeviceSettingsManager : MonoSingleton<DeviceSettingsManager>
    {
        private DeviceSettings m_settings = new DeviceSettings();

        public DeviceSettings Settings { get { return m_settings; } }
    }

    public class DeviceSettings
    {
        /// <summary>
        /// The two-letter country of the device's current culture; empty when the culture names
        /// no country (the invariant culture, or a neutral one such as "de" or "zh-Hans").
        /// </summary>
        public string GetRegion()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            return culture.Name.Length > 0 && !culture.IsNeutralCulture ? new RegionInfo(culture.Name).TwoLetterISORegionName : "";
        }
    }
}
