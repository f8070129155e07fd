/*
 * Calls scan, grouping, path, settings and update-check code directly, without launching the app.
 * The constructor quits any running host, creates a fresh folder, points the device at it, and
 * resets the application context and shared preferences so settings read their defaults. Dispose
 * removes the folder. Tests cover the content hash, grouping under each algorithm, how groups are
 * flattened into separator and file rows, and conversions between storage document ids and paths.
 * They also cover extension parsing, size text, the update check against a one-shot local
 * listener, and settings persisting across a preferences reset.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using AndroidHost;
using DCAndroid.Data.Models;
using TelveZa.DataLayer;
using TelveZa.ScanUtilities;
using TelveZa.Utilities;
using Xunit;
using static TelveZa.DataLayer.CommonPageData;
using Algo = TelveZa.DataLayer.CommonPageData.ScanAlgorithmType;

namespace TelveZa.Tests
{
    /// <summary>The rules the jobs rest on, each test on a fresh device folder of its own.</summary>
    public sealed class RuleTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid().ToString("N"));

        public RuleTests()
        {
            // Quitting first keeps a host started by a UI test from running against the folder
            // being replaced.
            Host.Quit();
            Directory.CreateDirectory(dir);
            Device.Folder = dir;
            Android.App.Application.Context = new Android.App.Application();
            Android.Content.SharedPreferences.Reset();
        }

        public void Dispose() => Directory.Delete(dir, true);

        [Fact]
        public async Task Xhash_SameContentSame_FirstOrLastBytesDiffer()
        {
            // 10,000 bytes of i * 7 truncated to a byte, so the content varies. Flipping byte 0 or
            // the last byte with 0xFF checks that the hash depends on both ends.
            var data = Enumerable.Range(0, 10000).Select(i => (byte)(i * 7)).ToArray();
            long a = await Xhash("a.bin", data), b = await Xhash("b.bin", data);
            data[0] ^= 0xFF;
            long first = await Xhash("c.bin", data);
            // Byte 0 is restored before the last byte is flipped, so each variant differs from the
            // original in a single byte.
            data[0] ^= 0xFF; data[^1] ^= 0xFF;
            long last = await Xhash("d.bin", data);
            // A missing file hashes to zero, so a real file's hash must not.
            Assert.NotEqual(0, a);
            Assert.Equal(a, b);
            Assert.NotEqual(a, first);
            Assert.NotEqual(a, last);
        }

        [Fact]
        public async Task Xhash_MissingFileIsZero() =>
            Assert.Equal(0, await FileCheck.GetXhash(new Java.IO.File(Path.Combine(dir, "none.bin"))));

        Task<long> Xhash(string name, byte[] data)
        {
            File.WriteAllBytes(Path.Combine(dir, name), data);
            return FileCheck.GetXhash(new Java.IO.File(Path.Combine(dir, name)));
        }

        static DuplicateItemModel Item(string path, long size, long hash)
        {
            var name = path.Substring(path.LastIndexOf('/') + 1);
            // NSHash joins name and size, for example x.jpg_10, the key the name-and-size
            // algorithm groups on.
            return new DuplicateItemModel { Path = path, Name = name, Size = size, Hash = hash, NSHash = $"{name}_{size}" };
        }

        // The same path twice (Distinct), and groups that differ per algorithm; only sets of 2+ are listed.
        [Theory]
        [InlineData(Algo.SameContentAlgo, "/a/x.jpg,/b/y.jpg")]
        [InlineData(Algo.SameSizeAlgo, "/a/x.jpg,/b/x.jpg,/b/y.jpg")]
        [InlineData(Algo.SameNameAlgo, "/a/x.jpg,/b/x.jpg,/c/x.jpg")]
        [InlineData(Algo.SameNameAndSizeAlgo, "/a/x.jpg,/b/x.jpg")]
        public void Grouping_FollowsTheAlgorithm(Algo algorithm, string expected)
        {
            // /a/x.jpg appears twice. /a/x.jpg and /b/y.jpg share hash 7, the three size-10 files
            // share a size, the three x.jpg files share a name, and only /a and /b x.jpg share
            // both name and size 10.
            var items = new[] { Item("/a/x.jpg", 10, 7), Item("/a/x.jpg", 10, 7), Item("/b/x.jpg", 10, 8), Item("/b/y.jpg", 10, 7), Item("/c/x.jpg", 20, 9) };
            // Picks the key type per algorithm: string for the two name algorithms, long for
            // content and size.
            var groups = algorithm is Algo.SameNameAlgo or Algo.SameNameAndSizeAlgo
                ? FileUtility.GetDuplicatesGroupingService<string>(algorithm).GetGroups(items).Select(g => g.ToList()).ToList()
                : FileUtility.GetDuplicatesGroupingService<long>(algorithm).GetGroups(items).Select(g => g.ToList()).ToList();
            // Only the content algorithm must leave out single-file groups itself. For the others,
            // single groups are filtered out below.
            if (algorithm == Algo.SameContentAlgo)
                Assert.All(groups, g => Assert.True(g.Count > 1));
            // Paths are sorted ordinally and sets joined with |, so the expected text does not
            // depend on group or item order.
            Assert.Equal(expected, string.Join("|", groups.Where(g => g.Count > 1).Select(g => string.Join(",", g.Select(x => x.Path).OrderBy(p => p, StringComparer.Ordinal)))));
        }

        [Theory]
        [InlineData(true, "S1 /p0M- /p1+ /p2+ S2 /p4M- /p5+")]
        [InlineData(false, "S1 /p0M- /p1- /p2- S2 /p4M- /p5-")]
        public async Task Results_SeparatorThenFiles_FirstKept(bool check, string expected)
        {
            // Six items keyed by the characters of 000122: p0 to p2 share one key, p3 is alone,
            // and p4 and p5 share another. All start as main, checked, with ID 9.
            var groups = Enumerable.Range(0, 6).Select(i => new DuplicateItemModel { ID = 9, Path = "/p" + i, Hash = "000122"[i], IsMainFile = true, CheckedState = true })
                .GroupBy(x => x.Hash).ToList();
            var scanner = new FilesScanner();
            if (check) await scanner.AggregateResults(groups); else await scanner.AggregateResultsUnChecked(groups);
            // The expected strings show each set of two or more numbered from 1 after its
            // separator, with p3's single set dropped. Only the first file stays main and
            // unchecked, and the others are checked only by AggregateResults. No #, so every
            // item's ID comes out as 0.
            Assert.Equal(expected, string.Join(" ", scanner.DupeFilesList.Select(r => r.IsGroupSeperatorItem
                ? $"S{r.ID}" : $"{r.Path}{(r.ID == 0 ? "" : "#" + r.ID)}{(r.IsMainFile ? "M" : "")}{(r.CheckedState ? "+" : "-")}")));
        }

        [Theory]
        [InlineData("/storage/1A2B-3C4D/Android/data/com.telveza.app/files", "/storage/1A2B-3C4D")]
        [InlineData("/storage/1A2B-3C4D", "/storage/1A2B-3C4D")]
        public void StoragePath_IsTheVolumeRoot(string appFolder, string root) =>
            Assert.Equal(root, FileUtility.GetStoragePath(appFolder));

        [Theory]
        [InlineData("primary:DCIM/Camera", "/storage/emulated/0/DCIM/Camera")]
        [InlineData("primary:", "/storage/emulated/0")]
        public void InternalTree_ToFolderPath(string segment, string path) =>
            Assert.Equal(path, FileUtility.GetAbsoluteFolderPathFromInternalStorage("/storage/emulated/0", segment));

        [Theory]
        [InlineData("1A2B-3C4D:DCIM", "DCIM", "/storage/1A2B-3C4D/DCIM", false)]
        [InlineData("1A2B-3C4D:", "SD card", "/storage/1A2B-3C4D", true)]
        public void CardTree_ToFolderPath_AndRoot(string segment, string name, string path, bool root)
        {
            Assert.Equal(path, FileUtility.GetAbsoluteFolderPathFromSDStorage(segment));
            Assert.Equal(root, FileUtility.IsSDCardRootSelected(segment, name));
        }

        [Fact]
        public void CardFile_ToDocumentId() =>
            Assert.Equal("1A2B-3C4D:DCIM/a.jpg", FileUtility.GetFileID("1A2B-3C4D", "/storage/1A2B-3C4D/DCIM/a.jpg"));

        [Fact]
        public void Extensions_SplitTrimmed_NullStaysNull()
        {
            // Commas split the entries, spaces are trimmed, empty entries are dropped and a
            // leading dot is kept.
            Assert.Equal(new[] { "abc", ".def", "ghi" }, FileUtility.GetExtensions(" abc, .def,,ghi "));
            Assert.Null(FileUtility.GetExtensions(null));
        }

        [Theory]
        [InlineData(500, "500 B")]
        [InlineData(3L << 20, "3 MB")]
        [InlineData(1L << 50, "1024 TB")]
        public void FileSize_InLargestUnit(long size, string text) => Assert.Equal(text, FileUtility.GetFileSizeInFormat(size));

        [Theory]
        [InlineData("jpg,png", true)]
        [InlineData(",mp3", true)]
        [InlineData("jp g", false)]
        [InlineData("jpg,", false)]
        public void CustomExtensionsPattern(string input, bool accepted) =>
            Assert.Equal(accepted, Regex.IsMatch(input, Constants.CustomExtensionsPattern));

        // code: an offset to the built-in version code, or a raw value; null: nothing listens.
        [Theory]
        [InlineData("1", false)]
        [InlineData("0", true)]
        [InlineData("x", true)]
        [InlineData(null, true)]
        public async Task UpdateCheck_OnlyAHigherPublishedCodeMeansUpdate(string code, bool installed)
        {
            // Binding port 0 gets a free port from the system, which is released at once and
            // reused below. When code is null nothing binds there, so the app's request fails.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start(); int port = ((IPEndPoint)probe.LocalEndpoint).Port; probe.Stop();
            using var server = new HttpListener();
            if (code != null)
            {
                // A number is added to the installed version code, so 1 publishes the next code
                // and 0 the same code. Text such as x is published as it is.
                var value = int.TryParse(code, out var d) ? $"{DataStore.CurrentAppVersion + d}" : code;
                server.Prefixes.Add($"http://127.0.0.1:{port}/");
                server.Start();
                _ = Task.Run(async () =>
                {
                    var ctx = await server.GetContextAsync();
                    var body = Encoding.UTF8.GetBytes($"{{\"dc-android-latest\": \"{value}\"}}");
                    await ctx.Response.OutputStream.WriteAsync(body);
                    ctx.Response.Close();
                });
            }
            Plugin.Settings.CrossSettings.Current.AddOrUpdateValue("VersionInfoUri", $"http://127.0.0.1:{port}/versions.json");
            // Only code 1 reports an update. The same code, an unparsable value and no answer all
            // count as installed.
            Assert.Equal(installed, await WebServicesUtility.IsUpdatedVersionInstalled());
        }

        [Fact]
        public void Settings_Defaults()
        {
            // Read right after the constructor's preferences reset, so these are the defaults.
            Assert.Equal(DuplicatesAutoSelection.Enabled, DuplicatesAutoSelectionPreference);
            Assert.Equal(FilesDeletionPrompt.Enabled, FilesDeletionPromptPreference);
            Assert.Equal(Algo.SameContentAlgo, DuplicateScanAlgorithmType);
            Assert.Equal(FileSizeExclusionType.None, ExcludedFileSizeType);
            Assert.Equal(StorageSelection.InternalStorage, StorageSelected);
            Assert.False(IsAnyLicensePurchased);
        }

        // Each value is its own branch of the setting's setter and getter; another value is set first.
        [Theory]
        [InlineData(Algo.SameContentAlgo)] [InlineData(Algo.SameNameAlgo)]
        [InlineData(Algo.SameNameAndSizeAlgo)] [InlineData(Algo.SameSizeAlgo)]
        [InlineData(FileSizeExclusionType.None)] [InlineData(FileSizeExclusionType.Tiny)] [InlineData(FileSizeExclusionType.Small)]
        [InlineData(FileSizeExclusionType.Medium)] [InlineData(FileSizeExclusionType.Large)]
        [InlineData(StorageSelection.InternalStorage)] [InlineData(StorageSelection.ExternalSDCardStorage)] [InlineData(StorageSelection.CustomFolder)]
        [InlineData(StorageSelection.ParallelStorage)] [InlineData(StorageSelection.InternalPlusSDCard)] [InlineData(StorageSelection.USB)]
        [InlineData(DuplicatesAutoSelection.Enabled)] [InlineData(DuplicatesAutoSelection.Disabled)]
        [InlineData(FilesDeletionPrompt.Enabled)] [InlineData(FilesDeletionPrompt.Disabled)]
        public void Setting_SurvivesRestart(object value)
        {
            // Single requires exactly one static property of the value's enum type, tying each
            // enum to one setting.
            var setting = typeof(CommonPageData).GetProperties().Single(p => p.PropertyType == value.GetType());
            // A different value is stored first, so the final set is a real change and a getter
            // that returns a default cannot pass by chance.
            setting.SetValue(null, Enum.GetValues(value.GetType()).Cast<object>().First(v => !v.Equals(value)));
            setting.SetValue(null, value);
            // The reset plays the restart: the read afterwards must still return the value just
            // written.
            Android.Content.SharedPreferences.Reset();
            Assert.Equal(value, setting.GetValue(null));
        }
    }
}
