/*
 * Activity base for the scanner page that turns scanned paths into DuplicateItemModel rows and
 * turns grouped rows into the DupeFilesList results. ProcessFiles (content and size scans) and
 * ProcessFilesNonSameContent run on a background task. Each path is filtered by the selected scan
 * type's extensions and the excluded size class, becomes a row holding an open Java file, is kept
 * in ScannedFiles and is passed to the file storage service. AggregateResults and
 * AggregateResultsUnChecked then flatten the groups into separator and file rows.
 * DisposeFileReferences releases the Java files that ScannedFiles has collected across calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.OS;
using AndroidX.AppCompat.App;
using DCAndroid.Data.Models;
using TelveZa.DataLayer;
using TelveZa.Utilities;
using static TelveZa.DataLayer.CommonPageData;

namespace TelveZa.ScanUtilities
{
    /// <summary>
    /// Base of the scanner page: turns the scanned paths into rows of the duplicates table and
    /// the grouped rows into the results list.
    /// <para>Size classes: Tiny below 100 KB, Small 100 KB to below 1 MB, Medium 1 MB to below 100 MB, Large 100 MB and more.</para>
    /// </summary>
    public class FilesScanner : AppCompatActivity
    {
        #region Variables
        /// <summary>
        /// The limits are 102400, 1048576 and 104857600 bytes; the L suffix makes each product a
        /// long.
        /// </summary>
        const long TinyFileSizeLimit = 100 * 1024L;
        const long SmallFileSizeLimit = 1024 * 1024L;
        const long MediumFileSizeLimit = 100 * 1024 * 1024L;

        /// <summary>
        /// Rows whose Java file is kept open so that DisposeFileReferences can release it,
        /// including rows that are never hashed or stored.
        /// </summary>
        List<DuplicateItemModel> ScannedFiles = new List<DuplicateItemModel>();

        public List<DuplicateItemModel> DupeFilesList { get; set; } = new List<DuplicateItemModel>();
        public long DupeFilesTotalSize { get; set; }
        #endregion

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The scan's log goes to the log file until the results show.
            LoggerUtility.ConfigureLogger(FileUtility.LogFilePath);
        }

        #region Processing
        /// <summary>
        /// Same content and same size: only files sharing their size with another file can be
        /// duplicates, so only those are hashed (same content) and stored.
        /// </summary>
        public async Task ProcessFiles(HashSet<string> filePaths, IProgress<int> progress)
        {
            await Task.Run(async () =>
            {
                // The token is read once, so a GlobalCancellationTokenSource replaced later is not
                // seen by this run.
                var token = ServicesContainer.GlobalCancellationTokenSource.Token;
                var excludedFileSize = CommonPageData.ExcludedFileSizeType;
                // False for the size-only scan: rows are then stored without a hash.
                var compareContent = CommonPageData.DuplicateScanAlgorithmType == ScanAlgorithmType.SameContentAlgo;

                var files = filePaths.Select(x => GetSelectedFile(x, excludedFileSize)).Where(x => x != null).ToList();
                ScannedFiles.AddRange(files);
                // Keeps only sizes shared by two or more files. For example, sizes 10, 10 and 20
                // keep both 10-byte files and drop the 20-byte one; SelectMany flattens the kept
                // groups back into one list.
                var sameSizeFiles = files.GroupBy(x => x.Size).Where(x => x.Skip(1).Any()).SelectMany(x => x).ToList();

                int counter = 0;
                int lastReportedProgress = 0;
                foreach (var item in sameSizeFiles)
                {
                    // Cancelling returns before anything is stored, though this run's rows are
                    // already in ScannedFiles.
                    if (token.IsCancellationRequested)
                        return;

                    if (compareContent)
                        item.Hash = await FileCheck.GetXhash(item.File.CanonicalFile);

                    // Progress counts only the same-size candidates, not every scanned path.
                    lastReportedProgress = ReportProgress(progress, ++counter, sameSizeFiles.Count, lastReportedProgress);
                }

                // With no candidates the loop never reports, so 100 is reported here to complete
                // the progress.
                if (sameSizeFiles.Count == 0)
                    progress.Report(100);

                // The rows are stored only after every hash has been computed.
                ServicesContainer.FileStorageContextService.AddFiles(sameSizeFiles);
            });
        }

        /// <summary>
        /// Same name and same name and size: the rows need no content hash.
        /// </summary>
        public async Task ProcessFilesNonSameContent(HashSet<string> filePaths, IProgress<int> progress)
        {
            await Task.Run(() =>
            {
                var token = ServicesContainer.GlobalCancellationTokenSource.Token;
                var excludedFileSize = CommonPageData.ExcludedFileSizeType;
                var files = new List<DuplicateItemModel>();

                int counter = 0;
                int lastReportedProgress = 0;
                foreach (var path in filePaths)
                {
                    // Cancelling returns before the AddRange below, so nothing from this run is
                    // stored or kept in ScannedFiles.
                    if (token.IsCancellationRequested)
                        return;

                    var file = GetSelectedFile(path, excludedFileSize);
                    if (file != null)
                        files.Add(file);

                    // Progress counts every path, including rejected ones. An empty set reports
                    // nothing, and ReportProgress is never called with a zero total.
                    lastReportedProgress = ReportProgress(progress, ++counter, filePaths.Count, lastReportedProgress);
                }

                ScannedFiles.AddRange(files);
                ServicesContainer.FileStorageContextService.AddFiles(files);
            });
        }

        /// <summary>
        /// The file's row when it is of the selected scan type and not of the excluded size class, else null.
        /// </summary>
        DuplicateItemModel GetSelectedFile(string path, FileSizeExclusionType excludedFileSize)
        {
            // The extension is checked first, so files of other types never get a Java file
            // opened.
            if (!IsSelectedFileType(path))
                return null;

            var file = new Java.IO.File(path);
            // Java's File.length() gives 0 for a missing file, so such a path counts as Tiny.
            var size = file.Length();
            if (IsExcludedFileSize(size, excludedFileSize))
            {
                // The row is not made, so its Java file is released here.
                file.Dispose();
                return null;
            }

            return new DuplicateItemModel
            {
                File = file,
                Path = path,
                Name = file.Name,
                Size = size,
                NSHash = $"{file.Name}_{size}",
                CreatedDateStamp = DateTimeOffset.FromUnixTimeMilliseconds(file.LastModified()).LocalDateTime
            };
        }

        static bool IsSelectedFileType(string path)
        {
            // GetExtension keeps the dot, so "/a/b.JPG" gives "JPG"; a path with no extension
            // gives an empty string.
            var extension = System.IO.Path.GetExtension(path).TrimStart('.');
            switch (CommonPageData.SelectedScanType)
            {
                case ScanType.ImageScan:
                    return DataStore.ImageFileTypes.Contains(extension);
                case ScanType.AudioScan:
                    return DataStore.AudioFileTypes.Contains(extension);
                case ScanType.VideoScan:
                    return DataStore.VideoFileTypes.Contains(extension);
                case ScanType.DocScan:
                    return DataStore.DocumentFileTypes.Contains(extension);
                case ScanType.APKScan:
                    return DataStore.APK_FileTypes.Contains(extension);
                case ScanType.CustomScan:
                    return DataStore.CustomFileTypes.Contains(extension);
                default:
                    // A scan type not listed here matches no file.
                    return false;
            }
        }

        static bool IsExcludedFileSize(long size, FileSizeExclusionType excludedFileSize)
        {
            // The size classes are half-open ranges. For example, with Small excluded, sizes
            // 102400 through 1048575 are dropped, and exactly 1048576 bytes counts as Medium. Any
            // other value excludes nothing.
            switch (excludedFileSize)
            {
                case FileSizeExclusionType.Tiny:
                    return size < TinyFileSizeLimit;
                case FileSizeExclusionType.Small:
                    return size >= TinyFileSizeLimit && size < SmallFileSizeLimit;
                case FileSizeExclusionType.Medium:
                    return size >= SmallFileSizeLimit && size < MediumFileSizeLimit;
                case FileSizeExclusionType.Large:
                    return size >= MediumFileSizeLimit;
                default:
                    return false;
            }
        }

        static int ReportProgress(IProgress<int> progress, int counter, int total, int lastReportedProgress)
        {
            // Integer percentage, reported only when it is at least 5 points past the last report,
            // or when it reaches 100. With a total of 3 the reports are 33, 66 and 100; with a
            // total of 1000 the first report comes at counter 50 (5). The caller feeds the
            // returned value back in.
            var _progress = (counter * 100) / total;
            if ((_progress - lastReportedProgress) >= 5 || _progress == 100)
            {
                progress.Report(_progress);
                return _progress;
            }
            return lastReportedProgress;
        }
        #endregion

        #region Results
        /// <summary>
        /// Each group of two or more files: a separator row carrying the set's number as its ID,
        /// then the files with ID 0, the first the main file, the others checked.
        /// </summary>
        public async Task AggregateResults<T>(IEnumerable<IGrouping<T, DuplicateItemModel>> groups)
        {
            // Runs synchronously; the returned task is already complete when the method returns.
            AddGroups(groups, true);
        }

        /// <summary>
        /// As AggregateResults, with no file checked.
        /// </summary>
        public async Task AggregateResultsUnChecked<T>(IEnumerable<IGrouping<T, DuplicateItemModel>> groups)
        {
            AddGroups(groups, false);
        }

        /// <summary>
        /// Groups of one are skipped, and setNumber counts only the kept groups, starting at 1. For
        /// example, groups of sizes 3, 1 and 2 give separator 1 with three rows, then separator 2
        /// with two rows. Rows are appended to DupeFilesList, which is not cleared here.
        /// </summary>
        void AddGroups<T>(IEnumerable<IGrouping<T, DuplicateItemModel>> groups, bool checkDuplicates)
        {
            int setNumber = 0;
            foreach (var group in groups.Where(x => x.Skip(1).Any()))
            {
                setNumber++;
                DupeFilesList.Add(new DuplicateItemModel { ID = setNumber, IsGroupSeperatorItem = true });

                var isMainFile = true;
                foreach (var item in group)
                {
                    // Every file row gets ID 0, whatever it held before; only separators carry a
                    // set number.
                    item.ID = 0;
                    item.IsMainFile = isMainFile;
                    // The first file of a set is never checked; with checkDuplicates the others
                    // all are.
                    item.CheckedState = checkDuplicates && !isMainFile;
                    DupeFilesList.Add(item);
                    isMainFile = false;
                }
            }
        }

        public void DisposeFileReferences()
        {
            foreach (var item in ScannedFiles)
            {
                item.File?.Dispose();
                // The reference is cleared after disposing, so later readers of the row see null
                // rather than a released object. Clear then makes a second call do nothing.
                item.File = null;
            }
            ScannedFiles.Clear();
        }
        #endregion
    }
}
