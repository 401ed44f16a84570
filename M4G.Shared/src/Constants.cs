/*
 * Holds shared constant values: the project and settings file names, a registry key and value name
 * for the app language, a default culture number, and base URLs for server requests.
 */
namespace M4G.Shared {
    public static class Constants {

        public const string PROJECT_NAME = "Mapi4Gmail";
        public const string PROJECT_SETTING_FILE_NAME = "settings.xml";

        public const string REGISTRYAPPINSTALLKEY = @"SOFTWARE\MAPI4GMail";
        public const string REGISTRYAPPLANGUAGE = "AppLanguage";

        public const int DEFAULTCULTURE = 1033;
        /// <summary>
        /// These base URLs end in a slash, so a path segment can be appended directly.
        /// </summary>
        public const string LoginServerUrl = "https://license.vendor.example/api/v1/login/";
        public const string LicenceServerUrl = "https://license.vendor.example/api/v1/accounts/";
        public const string RegisterServerUrl = "https://www.vendor.example/checkout/";
    }
}
