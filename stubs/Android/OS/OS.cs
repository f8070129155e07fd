// Stands in for the Android host (Android.OS): saved state, shared storage, StrictMode and the
// storage volumes of the device (internal storage, an SD card and a USB drive when it has them).
using System.Collections.Generic;
using AndroidHost;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object { }

    public static class Environment
    {
        public const string DirectoryDownloads = "Download";
        public static Java.IO.File ExternalStorageDirectory => new(Device.Internal);
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new(Device.Internal + "/" + type);
        // All-files access (Android 11+), given on the settings page the app opens.
        public static bool IsExternalStorageManager => Device.GetSetting("all_files_access") == "granted";
    }

    public static class StrictMode
    {
        public static void SetVmPolicy(VmPolicy policy) { }

        public sealed class VmPolicy : Java.Lang.Object
        {
            public sealed class Builder : Java.Lang.Object
            {
                public VmPolicy Build() => new();
            }
        }
    }
}

namespace Android.OS.Storage
{
    public class StorageVolume : Java.Lang.Object
    {
        readonly string description;
        internal StorageVolume(string description, string uuid, string path, bool removable)
        {
            this.description = description; Uuid = uuid; Directory = new Java.IO.File(path); IsRemovable = removable;
        }

        public string Uuid { get; }
        public string State => "mounted";
        public Java.IO.File Directory { get; }
        public bool IsRemovable { get; }
        public override string ToString() => "StorageVolume: " + description + (Uuid == null ? "" : " (" + Uuid + ")");
    }

    public class StorageManager : Java.Lang.Object
    {
        public IList<StorageVolume> StorageVolumes
        {
            get
            {
                var list = new List<StorageVolume> { new("Internal shared storage", null, Device.Internal, false) };
                if (Device.HasCard) list.Add(new("SD card", Device.CardId, Device.Card, true));
                if (Device.HasUsb) list.Add(new("USB drive", Device.UsbId, Device.Usb, true));
                return list;
            }
        }
    }
}
