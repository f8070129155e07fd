// Stands in for Plugin.Settings: on Android it keeps values in the app's default shared
// preferences (<package>_preferences), a file under the device's data folder.
using Android.Content;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue, string fileName = null);
        bool GetValueOrDefault(string key, bool defaultValue, string fileName = null);
        bool AddOrUpdateValue(string key, string value, string fileName = null);
        bool AddOrUpdateValue(string key, bool value, string fileName = null);
    }
}

namespace Plugin.Settings
{
    using Plugin.Settings.Abstractions;

    public static class CrossSettings
    {
        public static ISettings Current { get; } = new SettingsImplementation();
    }

    internal sealed class SettingsImplementation : ISettings
    {
        static ISharedPreferences Prefs(string fileName) =>
            Android.App.Application.Context.GetSharedPreferences(fileName ?? Android.App.Application.Context.PackageName + "_preferences", FileCreationMode.Private);

        public string GetValueOrDefault(string key, string defaultValue, string fileName = null) => Prefs(fileName).GetString(key, defaultValue);
        public bool GetValueOrDefault(string key, bool defaultValue, string fileName = null) => Prefs(fileName).GetBoolean(key, defaultValue);
        public bool AddOrUpdateValue(string key, string value, string fileName = null) => Prefs(fileName).Edit().PutString(key, value).Commit();
        public bool AddOrUpdateValue(string key, bool value, string fileName = null) => Prefs(fileName).Edit().PutBoolean(key, value).Commit();
    }
}
