// Stands in for the Android host: the device, its storage volumes mapped onto a folder of this machine,
// and the device's own settings (permissions granted to the app), kept under the data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace AndroidHost
{
    public static class Device
    {
        public static string Folder { get; set; }
        public static int AndroidVersion { get; set; } = 11;
        public static string Model { get; set; } = "Host Phone";
        public static string Manufacturer { get; set; } = "AndroidHost";

        internal const string CardId = "1A2B-3C4D", UsbId = "5E6F-7A8B";
        internal const string Internal = "/storage/emulated/0", Parallel = "/storage/emulated/999";
        internal const string Card = "/storage/" + CardId, Usb = "/storage/" + UsbId, UsbMediaRw = "/mnt/media_rw/" + UsbId;

        static readonly (string Prefix, string Sub, string DocVolume)[] Volumes =
        {
            (Internal, "internal", "primary"), (Parallel, "parallel", "parallel"),
            (Card, "sdcard", CardId), (Usb, "usb", UsbId), (UsbMediaRw, "usb", UsbId),
        };

        internal static string DataFolder => Path.Combine(Folder, "data");
        internal static bool HasCard => Directory.Exists(Path.Combine(Folder, "sdcard"));
        internal static bool HasUsb => Directory.Exists(Path.Combine(Folder, "usb"));

        static (string Prefix, string Sub, string DocVolume, string Tail)? Find(string androidPath)
        {
            foreach (var v in Volumes)
                if (androidPath == v.Prefix || androidPath.StartsWith(v.Prefix + "/", StringComparison.Ordinal))
                    return (v.Prefix, v.Sub, v.DocVolume, androidPath.Substring(v.Prefix.Length).TrimStart('/'));
            return null;
        }

        // The real path of an Android path; app-private and other real paths stay as they are;
        // unknown /storage or /mnt places have none (null).
        internal static string ToReal(string androidPath)
        {
            var v = Find(androidPath);
            if (v != null)
                return v.Value.Tail.Length == 0 ? Path.Combine(Folder, v.Value.Sub) : Path.Combine(Folder, v.Value.Sub, v.Value.Tail);
            if (androidPath.StartsWith("/storage", StringComparison.Ordinal) || androidPath.StartsWith("/mnt", StringComparison.Ordinal))
                return null;
            return androidPath;
        }

        // "primary:DCIM/Camera" for /storage/emulated/0/DCIM/Camera.
        internal static string ToDocumentId(string androidPath)
        {
            var v = Find(androidPath) ?? throw new FileNotFoundException("No storage volume holds " + androidPath);
            return v.DocVolume + ":" + v.Tail;
        }

        internal static string FromDocumentId(string docId)
        {
            int colon = docId.IndexOf(':');
            string volume = colon < 0 ? docId : docId.Substring(0, colon), rest = colon < 0 ? "" : docId.Substring(colon + 1);
            var v = Volumes.FirstOrDefault(x => x.DocVolume == volume);
            if (v.Prefix == null) throw new FileNotFoundException("Unknown document id " + docId);
            return rest.Length == 0 ? v.Prefix : v.Prefix + "/" + rest;
        }

        // The device's own settings (permissions given to the app), one key=value a line.
        static string StatePath => Path.Combine(DataFolder, "device_settings.txt");

        internal static string GetSetting(string key)
        {
            lock (Volumes)
                return File.Exists(StatePath) ? File.ReadAllLines(StatePath).Where(l => l.StartsWith(key + "=")).Select(l => l.Substring(key.Length + 1)).LastOrDefault() : null;
        }

        internal static void SetSetting(string key, string value)
        {
            lock (Volumes)
            {
                var lines = File.Exists(StatePath) ? File.ReadAllLines(StatePath).Where(l => !l.StartsWith(key + "=")).ToList() : new List<string>();
                lines.Add(key + "=" + value);
                File.WriteAllLines(StatePath, lines);
            }
        }
    }
}
