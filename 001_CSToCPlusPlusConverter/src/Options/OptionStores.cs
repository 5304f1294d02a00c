// PreferenceSettings: another name under which part 001's option classes use the options store.
using System.Collections.Generic;

namespace CSharpToCPlusPlus.Options
{
    /// <summary>
    /// Each member passes its arguments unchanged to OptionsStore, so a key written with Put here
    /// reads back through OptionsStore.Get, and the other way round.
    /// </summary>
    internal static class PreferenceSettings
    {
        public static bool GetBool(string key, bool defaultValue) => OptionsStore.GetBool(key, defaultValue);
        public static void PutBool(string key, bool value) => OptionsStore.SetBool(key, value);
        public static string GetString(string key, string defaultValue) => OptionsStore.GetString(key, defaultValue);
        public static void PutString(string key, string value) => OptionsStore.SetString(key, value);
        /// <summary>
        /// GetEnum keeps the struct constraint of OptionsStore.GetEnum. The stored name is matched
        /// against the values table.
        /// </summary>
        public static T GetEnum<T>(string key, string defaultKey, Dictionary<string, T> values) where T : struct => OptionsStore.GetEnum(key, defaultKey, values);
        public static void PutEnum<T>(string key, T value) => OptionsStore.SetEnum(key, value);
    }
}
