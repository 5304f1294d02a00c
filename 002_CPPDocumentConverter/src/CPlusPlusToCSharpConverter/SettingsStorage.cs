namespace CPlusPlusToCSharpConverter
{
    /// <summary>
    /// The licence values, kept in the user's settings file and saved at once.
    /// </summary>
    internal static class SettingsStorage
    {
        public static string GetStringForKey(string key, string defaultValue) => UserSettings.GetValue(key, defaultValue);

        public static long GetLongForKey(string key, long defaultValue) => UserSettings.GetValue(key, defaultValue);

        public static bool GetBoolForKey(string key, bool defaultValue) => UserSettings.GetValue(key, defaultValue);

        /// <summary>
        /// Each write is saved straight away, so the file holds every change as soon as the call
        /// returns.
        /// </summary>
        public static void SaveStringForKey(string key, string value)
        {
            UserSettings.SetValue(key, value);
            UserSettings.Save();
        }

        /// <summary>
        /// A long is kept as its text, e.g. 42 as "42".
        /// </summary>
        public static void SaveLongForKey(string key, long value) => SaveStringForKey(key, value.ToString());

        /// <summary>
        /// A bool is kept as lowercase "true" or "false".
        /// </summary>
        public static void SaveBoolForKey(string key, bool value) => SaveStringForKey(key, value ? "true" : "false");

        public static void DeleteStringForKey(string key)
        {
            UserSettings.RemoveValue(key);
            UserSettings.Save();
        }

        /// <summary>
        /// The key's value gives way to the flag given in its place.
        /// </summary>
        public static void DeleteStorageForKey(string key, bool flag) => SaveBoolForKey(key, flag);
    }

    /// <summary>
    /// The names of the stored licence values and the words of the evaluation notice.
    /// </summary>
    internal static class Translation
    {
        /// <summary>
        /// These strings are the names used in the settings file. Renaming one leaves values saved
        /// under the old name unread.
        /// </summary>
        public static string LicenseDataKey() => "license_data";
        public static string LicenseCompanyKey() => "license_company";
        public static string LicenseOriginKey() => "license_origin";
        public static string LicenseBlockedKey() => "license_blocked";
        public static string RevokedLicenseDataKey() => "revoked_license_data";

        public static string ThisVersion() => "evaluation version";
        public static string IsBuiltForEvaluationPurposesOnly() => "is for evaluation purposes only and limits each converted file";
        public static string EachTimeYouStartThisVersion() => "lines; each time you start this version, the evaluation terms apply";
        public static string LicensesOfTheFullVersionDoNotApply() => "lines; the licenses of the full version do not apply";
        public static string Sincerely() => "Sincerely";
        public static string EndOfConversion() => "End of the evaluation conversion";
    }

    internal static partial class CommentSymbols
    {
        public const string DoubleSlash = "//";
    }
}
