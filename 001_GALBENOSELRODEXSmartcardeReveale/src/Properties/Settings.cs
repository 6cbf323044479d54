/*
 * Declares the program's persisted preferences as typed properties over the settings base class.
 * Each property is stored under its own name, with a user-scoped default given as text and
 * converted to the property's type. One synchronized instance is shared through Default. Save is
 * overridden so that every value is assigned explicitly before the base class writes the values
 * out.
 */
using System.Configuration;

namespace GALBENO.SELRODEX.Smartcard.eRevealer.Properties
{
    /// <summary>
    /// The settings the program reads and writes. All are user scoped, so Preferences and the
    /// first run can save them.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that access from several threads is serialized. The
        /// instance is built once, when the type is first used.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Sets every setting to its value before saving: Mono's provider writes a setting that
        /// still holds its default as an empty value, which then replaces that default.
        /// </summary>
        public override void Save()
        {
            foreach (SettingsProperty property in Properties)
            {
                // Assigning each value to itself changes nothing in memory but marks the property
                // as set. For example, MinimizeToSystemOnClose, never changed, reads True from its
                // default, stores True back, and is written as True.
                this[property.Name] = this[property.Name];
            }
            base.Save();
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string RunningMode
        {
            // The indexer key must match a declared property name exactly; the base class throws
            // at runtime for a name it does not know.
            get { return (string)this["RunningMode"]; }
            set { this["RunningMode"] = value; }
        }

        /// <summary>
        /// The default text "0" is converted to an int by the settings infrastructure, and the
        /// getter's cast unboxes it, so the stored value must stay an int.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int KioskMode
        {
            get { return (int)this["KioskMode"]; }
            set { this["KioskMode"] = value; }
        }

        /// <summary>
        /// Boolean defaults are given as the text "True" or "False" and are parsed to bool.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool KeepDataViewDisplayed
        {
            get { return (bool)this["KeepDataViewDisplayed"]; }
            set { this["KeepDataViewDisplayed"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("http://localhost:8089/BIDCSNValidatorService")]
        public string CardValidationServerAddress
        {
            get { return (string)this["CardValidationServerAddress"]; }
            set { this["CardValidationServerAddress"] = value; }
        }

        /// <summary>
        /// Base address of the REST card status API used by BIDCSNValidationClient.VerifyCardStatus.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("https://cardstatus.example/api/v2")]
        public string CardStatusServerAddress
        {
            get { return (string)this["CardStatusServerAddress"]; }
            set { this["CardStatusServerAddress"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool MinimizeToSystemOnClose
        {
            get { return (bool)this["MinimizeToSystemOnClose"]; }
            set { this["MinimizeToSystemOnClose"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool AutoUpdate
        {
            get { return (bool)this["AutoUpdate"]; }
            set { this["AutoUpdate"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string ApplicationUpdateServerLocation
        {
            get { return (string)this["ApplicationUpdateServerLocation"]; }
            set { this["ApplicationUpdateServerLocation"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ValidateCardSatusWithServer
        {
            get { return (bool)this["ValidateCardSatusWithServer"]; }
            set { this["ValidateCardSatusWithServer"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool WaitForValidation
        {
            get { return (bool)this["WaitForValidation"]; }
            set { this["WaitForValidation"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int PreferedSmartcardReaderId
        {
            get { return (int)this["PreferedSmartcardReaderId"]; }
            set { this["PreferedSmartcardReaderId"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("https://portal.example/register")]
        public string RegistrationURL
        {
            get { return (string)this["RegistrationURL"]; }
            set { this["RegistrationURL"] = value; }
        }
    }
}
