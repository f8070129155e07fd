// Stands in for the Android host (Java.IO.File): works on Android paths and acts on the real files
// the device folder maps them to. CanonicalPath is the real path, where the file lives.
using System;
using System.IO;
using System.Linq;
using AndroidHost;

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) { Path = Normalize(path); }
        public File(File parent, string child) : this(parent.Path + "/" + child) { }

        static string Normalize(string p)
        {
            p = System.Text.RegularExpressions.Regex.Replace(p ?? "", "/+", "/");
            return p.Length > 1 ? p.TrimEnd('/') : p;
        }

        public string Path { get; }
        public string AbsolutePath => Path;
        public string Name => Path.Substring(Path.LastIndexOf('/') + 1);
        string Real => Device.ToReal(Path);
        public string CanonicalPath => Real == null ? Path : System.IO.Path.GetFullPath(Real);
        public File CanonicalFile => new File(CanonicalPath);

        public bool Exists() => Real != null && (System.IO.File.Exists(Real) || Directory.Exists(Real));
        public bool IsDirectory => Real != null && Directory.Exists(Real);
        public bool IsFile => Real != null && System.IO.File.Exists(Real);
        public long Length() => IsFile ? new FileInfo(Real).Length : 0;
        public long LastModified() => Exists() ? new DateTimeOffset(System.IO.File.GetLastWriteTimeUtc(Real)).ToUnixTimeMilliseconds() : 0;
        public long TotalSpace => IsDirectory ? new DriveInfo(System.IO.Path.GetFullPath(Real)).TotalSize : 0;

        /// <summary>
        /// Java leaves the order of listFiles unspecified; this stub always sorts the names by
        /// ordinal comparison.
        /// </summary>
        public File[] ListFiles() => IsDirectory
            ? Directory.GetFileSystemEntries(Real).Select(System.IO.Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).Select(n => new File(this, n)).ToArray()
            : null;

        public bool Delete()
        {
            // Up to Android 10 an app writes to an SD card through the storage provider only.
            if (Device.AndroidVersion <= 10 && Path.StartsWith(Device.Card + "/", StringComparison.Ordinal)) return false;
            try
            {
                if (IsFile) System.IO.File.Delete(Real);
                else if (IsDirectory) Directory.Delete(Real);
                else return false;
                return true;
            }
            catch (IOException) { return false; }
            catch (UnauthorizedAccessException) { return false; }
        }

        internal bool Mkdirs()
        {
            if (Real == null || Exists()) return false;
            Directory.CreateDirectory(Real);
            return true;
        }
    }
}
