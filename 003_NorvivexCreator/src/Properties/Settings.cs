using System.Configuration;

namespace Norvivex.Creator.Properties
{
    /// <summary>
    /// The user's settings of the designer that outlive a project: the PSTN country code last
    /// chosen, which new PSTN blocks start from.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int PstnCountryCode
        {
            get { return (int)this["PstnCountryCode"]; }
            set { this["PstnCountryCode"] = value; }
        }
    }
}
