/*
 * Stateless helpers for the scan flow. They cover Serilog logging, splitting custom extension
 * text, choosing the duplicates grouping service for an algorithm, and formatting byte sizes. They
 * also walk a folder tree iteratively for file paths, reporting the running count, and convert
 * between volume paths and storage-access tree segments or document ids.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AndroidX.DocumentFile.Provider;
using Serilog;
using TelveZa.Contracts;
using TelveZa.DataLayer;
using TelveZa.Services;
using Xamarin.Essentials;
using static TelveZa.DataLayer.CommonPageData;

namespace TelveZa.Utilities
{
    static class FileUtility
    {
        #region Log
        /// <summary>
        /// Computed on each read as
        /// &lt;AppDataDirectory&gt;/&lt;LOG_FOLDER_NAME&gt;/&lt;LOG_FILE_NAME&gt;.txt.
        /// </summary>
        internal static string LogFilePath => Path.Combine(FileSystem.AppDataDirectory, Constants.LOG_FOLDER_NAME, Constants.LOG_FILE_NAME + ".txt");

        internal static void LogMultipleInfo(string[] infos)
        {
            foreach (var info in infos)
            {
                Log.Information(info);
            }
        }

        internal static void LogException(string title, Exception e)
        {
            Log.Error($"{title}: {e.Message}");
            // StackTrace is null for an exception that was never thrown; an empty line is logged
            // then.
            Log.Error(e.StackTrace ?? "");
        }

        internal static void LogSDCardFailure(string sdCardIdentifier, DocumentFile dir)
        {
            LogMultipleInfo(new string[]
                {
                    "---SDCard Selection Failure---",
                    "SDCardIdentifier -> " + sdCardIdentifier,
                    "LastPathSegment -> " + dir?.Uri?.LastPathSegment,
                    "Folder name -> " + dir?.Name
                }
            );
        }
        #endregion

        #region Files
        /// <summary>
        /// The custom extensions text, such as "abc,def", to its list of extensions.
        /// </summary>
        internal static List<string> GetExtensions(string extensionsData)
        {
            // For example, " jpg, ,png " gives ["jpg", "png"]: entries are trimmed, then the empty
            // ones are removed. A null input gives null, not an empty list.
            return extensionsData?.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList();
        }

        internal static IDuplicatesGroupingService<T> GetDuplicatesGroupingService<T>(ScanAlgorithmType scanAlgorithmType)
        {
            // The as cast gives null when the chosen service does not implement
            // IDuplicatesGroupingService<T> for this T. SameContentAlgo and any unlisted value
            // fall to content grouping.
            switch (scanAlgorithmType)
            {
                case ScanAlgorithmType.SameSizeAlgo:
                    return new DuplicatesGroupingBySameSizeService() as IDuplicatesGroupingService<T>;
                case ScanAlgorithmType.SameNameAlgo:
                    return new DuplicatesGroupingBySameNameService() as IDuplicatesGroupingService<T>;
                case ScanAlgorithmType.SameNameAndSizeAlgo:
                    return new DuplicatesGroupingBySameNameSizeService() as IDuplicatesGroupingService<T>;
                default:
                    return new DuplicatesGroupingByContentService() as IDuplicatesGroupingService<T>;
            }
        }

        internal static string GetFileSizeInFormat(long size)
        {
            string[] units = { "B", "KB", "MB", "GB", "TB" };
            double value = size;
            int unit = 0;
            // Divides by 1024 until the value is below 1024 or the unit is TB. For example, 500
            // gives "500 B", 1536 gives "1.5 KB" and 1048576 gives "1 MB". Negative sizes stay in
            // bytes, and at most two decimals are shown.
            while (value >= 1024 && unit < units.Length - 1)
            {
                value /= 1024;
                unit++;
            }
            return $"{value:0.##} {units[unit]}";
        }

        /// <summary>
        /// Every file under the folder; unreadable folders are skipped. The running count, from
        /// currentFileCount on, is reported through the progress. Null when the token is cancelled.
        /// </summary>
        internal static async Task<HashSet<string>> GetSelectedStorageFilePaths(string path, IProgress<string> progress, CancellationToken token, int currentFileCount)
        {
            // A set, so a path found twice is collected once.
            var filePaths = new HashSet<string>();
            var filesText = CommonPageData.GetFilesText();
            // An explicit stack walks the tree depth-first without recursion, so a deep tree does
            // not deepen the call stack.
            var folders = new Stack<Java.IO.File>();
            folders.Push(new Java.IO.File(path));

            while (folders.Count > 0)
            {
                if (token.IsCancellationRequested)
                    return null;

                using (var folder = folders.Pop())
                {
                    // Java's listFiles gives null for an unreadable folder or one that is not a
                    // directory; such folders are skipped.
                    var items = folder.ListFiles();
                    if (items == null)
                        continue;

                    foreach (var item in items)
                    {
                        if (item.IsDirectory)
                        {
                            folders.Push(item);
                        }
                        else
                        {
                            filePaths.Add(item.AbsolutePath);
                            item.Dispose();
                            // Reports every 100 files, offset by currentFileCount. For example,
                            // with a start of 250, the 100th file reports "350 <files text>". The
                            // report after the loop gives the exact total, and a cancelled walk
                            // returns null without one.
                            if (filePaths.Count % 100 == 0)
                                progress?.Report($"{currentFileCount + filePaths.Count} {filesText}");
                        }
                    }
                }
            }

            progress?.Report($"{currentFileCount + filePaths.Count} {filesText}");
            return filePaths;
        }
        #endregion

        #region Storage Paths
        /// <summary>
        /// A volume's root from one of its app folders, e.g. /storage/1A2B-3C4D/Android/data/app/files to /storage/1A2B-3C4D.
        /// </summary>
        internal static string GetStoragePath(string appFolderPath)
        {
            // A path with no "/Android/", or one that starts with it (index 0), is returned
            // unchanged.
            var index = appFolderPath.IndexOf("/Android/", StringComparison.Ordinal);
            return index > 0 ? appFolderPath.Substring(0, index) : appFolderPath;
        }

        /// <summary>
        /// Internal root and a picked tree's segment such as primary:DCIM/Camera to the folder's path.
        /// </summary>
        internal static string GetAbsoluteFolderPathFromInternalStorage(string rootInternalPath, string lastPathSegment)
        {
            // With no colon, IndexOf gives -1 and the whole segment is kept. "primary:" leaves an
            // empty relative path, which gives the root itself.
            var relativePath = lastPathSegment.Substring(lastPathSegment.IndexOf(':') + 1);
            return string.IsNullOrEmpty(relativePath) ? rootInternalPath : rootInternalPath + "/" + relativePath;
        }

        /// <summary>
        /// A card's segment such as 1A2B-3C4D:DCIM to the folder's path /storage/1A2B-3C4D/DCIM.
        /// </summary>
        internal static string GetAbsoluteFolderPathFromSDStorage(string lastPathSegment)
        {
            // Splitting into at most two parts keeps any later colon inside the folder part. A
            // segment with no colon, such as "1A2B-3C4D", gives just /storage/1A2B-3C4D.
            var parts = lastPathSegment.Split(':', 2);
            var rootPath = "/storage/" + parts[0];
            return parts.Length < 2 || string.IsNullOrEmpty(parts[1]) ? rootPath : rootPath + "/" + parts[1];
        }

        /// <summary>
        /// A card's root tree has no folder after its volume id, e.g. 1A2B-3C4D:
        /// </summary>
        internal static bool IsSDCardRootSelected(string lastPathSegment, string folderName)
        {
            // Only the trailing colon decides the result.
            return lastPathSegment.EndsWith(":");
        }

        /// <summary>
        /// A file's document id on the card, e.g. /storage/1A2B-3C4D/DCIM/a.jpg to 1A2B-3C4D:DCIM/a.jpg.
        /// </summary>
        internal static string GetFileID(string sdCardIdentifier, string filePath)
        {
            var index = filePath.IndexOf(sdCardIdentifier, StringComparison.Ordinal);
            // TrimStart drops the slash after the identifier; a path that ends at the identifier
            // gives "1A2B-3C4D:".
            var relativePath = filePath.Substring(index + sdCardIdentifier.Length).TrimStart('/');
            return sdCardIdentifier + ":" + relativePath;
        }
        #endregion
    }
}
