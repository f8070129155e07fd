// Stands in for Xamarin.Essentials on the Android host: the device's version and model, the app's
// version, and its data folder (under the device's data folder).
using System;
using System.IO;
using AndroidHost;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static void Init(Android.App.Activity activity, Android.OS.Bundle bundle) { }
    }

    public enum DeviceIdiom { Phone }

    public static class DeviceInfo
    {
        public static Version Version => new(Device.AndroidVersion, 0);
        public static string VersionString => Device.AndroidVersion.ToString();
        public static string Model => Device.Model;
        public static string Manufacturer => Device.Manufacturer;
        public static DeviceIdiom Idiom => DeviceIdiom.Phone;
    }

    public static class AppInfo
    {
        public static string VersionString => AppResources.VersionName;
    }

    public static class FileSystem
    {
        public static string AppDataDirectory => Directory.CreateDirectory(Path.Combine(Device.DataFolder, "files")).FullName;
    }
}
