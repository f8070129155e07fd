// Stands in for the Android host (Android.Content): the context an app runs in, with its resources,
// preferences, storage folders, system services and activity starts.
using System;
using System.Collections.Generic;
using System.Linq;
using AndroidHost;

namespace Android.Content
{
    public enum FileCreationMode { Private = 0 }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1, GrantWriteUriPermission = 0x2, GrantPersistableUriPermission = 0x40,
        NewDocument = 0x80000, NewTask = 0x10000000,
    }

    public abstract class Context : Java.Lang.Object
    {
        public const string StorageService = "storage";
        static readonly Res.Resources resources = new();

        public Res.Resources Resources => resources;
        public string PackageName => AppResources.PackageName;
        public PM.PackageManager PackageManager => new();
        public ContentResolver ContentResolver => new();

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Open(name);

        public Java.Lang.Object GetSystemService(string name) => name == StorageService ? new Android.OS.Storage.StorageManager() : null;

        public Java.IO.File[] GetExternalFilesDirs(string type)
        {
            var roots = new List<string> { Device.Internal };
            if (Device.HasCard) roots.Add(Device.Card);
            return roots.Select(r => new Java.IO.File($"{r}/Android/data/{PackageName}/files" + (type == null ? "" : "/" + type)))
                .Select(f => { f.Mkdirs(); return f; }).ToArray();
        }

        /// <summary>
        /// Grants nothing in this stub, unlike Android, which gives the named package access to the
        /// Uri until it is revoked.
        /// </summary>
        public void GrantUriPermission(string toPackage, Android.Net.Uri uri, ActivityFlags modeFlags) { }

        public virtual void StartActivity(Intent intent) => Activities.Start(this, intent, null);
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public class DialogClickEventArgs : EventArgs { }
}

namespace Android.Content.Res
{
    public class Resources
    {
        public string GetText(int id) => AppResources.GetString(id);
        public string[] GetStringArray(int id) => AppResources.GetStringArray(id);

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Portrait = 1 }

    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }

    public enum Permission { Denied = -1, Granted = 0 }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; internal set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) =>
            packageName == AppResources.PackageName
                ? new PackageInfo { VersionName = AppResources.VersionName }
                : throw new NameNotFoundException(packageName);

        public class PackageInfoFlags : Java.Lang.Object
        {
            /// <summary>
            /// The value is ignored in this stub, unlike Android, where the returned object carries
            /// these flags to GetPackageInfo.
            /// </summary>
            public static PackageInfoFlags Of(long value) => new();
        }

        public class NameNotFoundException : Exception
        {
            public NameNotFoundException(string name) : base(name) { }
        }
    }
}
