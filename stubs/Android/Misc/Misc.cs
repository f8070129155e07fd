// Stands in for the Android host: manifest permission names, the media scanner (which only indexes
// media for other apps, nothing to do here) and the extension-to-MIME table of Android.Webkit.
using System.Collections.Generic;
using Android.Content;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}

namespace Android.Media
{
    public class MediaScannerConnection : Java.Lang.Object
    {
        public interface IOnScanCompletedListener { }
        /// <summary>
        /// The callback is never called in this stub, unlike Android, which reports each scanned
        /// path to it.
        /// </summary>
        public static void ScanFile(Context context, string[] paths, string[] mimeTypes, IOnScanCompletedListener callback) { }
    }
}

namespace Android.Webkit
{
    public class MimeTypeMap : Java.Lang.Object
    {
        public static MimeTypeMap Singleton { get; } = new();

        static readonly Dictionary<string, string> types = new()
        {
            ["jpg"] = "image/jpeg", ["jpeg"] = "image/jpeg", ["png"] = "image/png", ["gif"] = "image/gif", ["bmp"] = "image/bmp",
            ["tif"] = "image/tiff", ["tiff"] = "image/tiff", ["heif"] = "image/heif", ["webp"] = "image/webp",
            ["mp3"] = "audio/mpeg", ["wav"] = "audio/x-wav", ["wma"] = "audio/x-ms-wma", ["m4a"] = "audio/mp4", ["flac"] = "audio/flac",
            ["aac"] = "audio/aac", ["amr"] = "audio/amr", ["ogg"] = "audio/ogg", ["mid"] = "audio/midi", ["midi"] = "audio/midi",
            ["asf"] = "video/x-ms-asf", ["asx"] = "video/x-ms-asf",
            ["mp4"] = "video/mp4", ["avi"] = "video/avi", ["mkv"] = "video/x-matroska", ["flv"] = "video/x-flv", ["3gp"] = "video/3gpp",
            ["mov"] = "video/quicktime", ["wmv"] = "video/x-ms-wmv", ["webm"] = "video/webm", ["vob"] = "video/mpeg",
            ["pdf"] = "application/pdf", ["doc"] = "application/msword", ["rtf"] = "text/rtf", ["txt"] = "text/plain",
            ["docx"] = "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
            ["xls"] = "application/vnd.ms-excel", ["xlsx"] = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
            ["ppt"] = "application/vnd.ms-powerpoint", ["pptx"] = "application/vnd.openxmlformats-officedocument.presentationml.presentation",
            ["epub"] = "application/epub+zip", ["zip"] = "application/zip", ["rar"] = "application/rar",
            ["apk"] = "application/vnd.android.package-archive", ["ttf"] = "font/ttf",
        };

        /// <summary>
        /// Extensions outside this table give null here, while Android knows many more.
        /// </summary>
        public string GetMimeTypeFromExtension(string extension) => extension != null && types.TryGetValue(extension, out var t) ? t : null;
    }
}
