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
        /// no country.
        /// </summary>
        public string GetRegion()
        {
            string culture = CultureInfo.CurrentCulture.Name;
            return culture.Contains("-") ? new RegionInfo(culture).TwoLetterISORegionName : "";
        }
    }
}
