/*
 * Checks the results screen after an image scan. It covers check boxes and the checked-size line,
 * the select and sort filters with and without a licence, opening a file, and deleting with
 * confirmation, partial failure, the rating prompt and the 1 GB limit. TwoSets lays out two
 * duplicate pairs and scans them. Row finds a file row by title. Checks turns every file row's
 * check box, in screen order, into x for checked or - for unchecked.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using AndroidHost;
using Xunit;

namespace TelveZa.Tests
{
    public class ResultsTests
    {
        /// <summary>
        /// Builds a 9-byte pair and an 11-byte pair. With auto selection the second file of each
        /// set is checked, giving 9 + 11 = 20 B. The licence is bought before the scan only when
        /// the test needs the filters.
        /// </summary>
        static Phone TwoSets(bool licence = false)
        {
            var phone = new Phone();
            phone.File("internal/a/one.jpg", "first set");
            phone.File("internal/b/one.jpg", "first set");
            phone.File("internal/a/second.jpg", "second set!");
            phone.File("internal/b/second.jpg", "second set!");
            phone.Start();
            if (licence) phone.BuyLicence();
            phone.Scan(0);
            return phone;
        }

        /// <summary>
        /// Index among file rows only, which is how imgFileType taps are counted. Returns -1 if the
        /// title is absent.
        /// </summary>
        static int Row(string screen, string title) => Regex.Matches(screen, @"itemTitle: (\S+)").Select(m => m.Groups[1].Value).ToList().IndexOf(title);

        static string Checks(string screen) => string.Concat(Regex.Matches(screen, @"checkbox_(un)?checked").Select(m => m.Groups[1].Success ? "-" : "x"));

        [Fact]
        public void CheckBoxTogglesTheFileAndTheSizeLine()
        {
            using var phone = TwoSets();
            Assert.Contains("deleteFileSizeTextView: 20 B checked", phone.Screen);
            phone.Tap("imgCheckbox", 1);
            // Either set may be listed first, so the remaining checked size is 9 or 11.
            Assert.Matches("deleteFileSizeTextView: (9|11) B checked", phone.Screen);
            // imgCheckbox indexes count file rows only, so index 1 unchecks the first set's
            // checked file, turning -x-x into ---x.
            Assert.Equal("---x", Checks(phone.Screen));
            phone.Tap("imgCheckbox", 1);
            Assert.Contains("deleteFileSizeTextView: 20 B checked", phone.Screen);
        }

        [Fact]
        public void FiltersWithoutLicenceAskForTheUpgrade()
        {
            using var phone = TwoSets();
            phone.Tap("selectFilterButton").Tap("selectFilterRecyclerView", 0).Tap("selectFilterApplyButton");
            // Without a licence even Select all is refused, and after OK the auto selection is
            // unchanged.
            Assert.Contains("This option is part of the upgrade.", phone.Screen);
            phone.Press("OK");
            Assert.Equal("-x-x", Checks(phone.Screen));
            Assert.False(TelveZa.DataLayer.CommonPageData.IsAnyLicensePurchased);
        }

        [Fact]
        public void SelectFilterSelectsAllNoneAndDuplicates()
        {
            using var phone = TwoSets(licence: true);
            // Select filter rows 0, 1 and 2 check all files, none, and every file but the first of
            // each set.
            string[] expected = { "xxxx", "----", "-x-x" };
            for (int i = 0; i < expected.Length; i++)
            {
                phone.Tap("selectFilterButton").Tap("selectFilterRecyclerView", i).Tap("selectFilterApplyButton");
                Assert.Equal(expected[i], Checks(phone.Screen));
            }
            // The last filter restores the auto selection, so the size line reads 20 B again.
            Assert.Contains("deleteFileSizeTextView: 20 B checked", phone.Screen);
        }

        [Theory]
        [InlineData("sortAscending", "one.jpg", "second.jpg")]
        [InlineData("sortDescending", "second.jpg", "one.jpg")]
        public void SortFilterRebuildsTheListInOrder(string direction, string first, string last)
        {
            using var phone = TwoSets(licence: true);
            phone.Tap("sortFilterButton").Tap("sortBySize").Tap(direction).Tap("sortFilterApplyButton");
            // Sorting rebuilds the list in the background, so the titles are polled. Ascending by
            // size puts the 9-byte one.jpg set before the 11-byte second.jpg set.
            Phone.WaitFor(() => string.Join(" ", Regex.Matches(Host.Render(), @"itemTitle: (\S+)").Select(m => m.Groups[1].Value)) == $"{first} {first} {last} {last}");
        }

        [Fact]
        public void ViewOpensTheFileOrShowsTheLaunchFailure()
        {
            using var phone = new Phone();
            phone.File("internal/a/p.jpg", "jpg");
            phone.File("internal/b/p.jpg", "jpg");
            phone.File("internal/a/r.raw", "raw");
            phone.File("internal/b/r.raw", "raw");
            phone.Start().Scan(0);
            var screen = phone.Screen;
            // Both taps use row indexes read from the first screen. The jpg row opens as
            // image/jpeg, and the raw file row shows the launch failure.
            Assert.Matches("opened: file:///storage/emulated/0/./p.jpg \\(image/jpeg\\)", phone.Tap("imgFileType", Row(screen, "p.jpg")).Screen);
            Assert.Contains("File Launch Failed!", phone.Tap("imgFileType", Row(screen, "r.raw")).Screen);
        }

        [Fact]
        public void DeleteAsksFirstRemovesCheckedFilesAndAsksForRatingEverySecondTime()
        {
            using var phone = TwoSets();
            phone.Tap("DeleteButton");
            Assert.Contains("Warning", phone.Screen);
            // Answering No must leave both checked files on disk.
            phone.Press("No");
            Assert.True(phone.Exists("internal/b/one.jpg") && phone.Exists("internal/b/second.jpg"));
            phone.Tap("DeleteButton").Press("Yes");
            Host.WaitFor("DeleteButton");
            var screen = phone.Screen;
            Assert.Contains("The checked files were deleted.", screen);
            // Exactly one file of each pair remains, whichever was checked.
            Assert.True(phone.Exists("internal/a/one.jpg") ^ phone.Exists("internal/b/one.jpg"));
            Assert.True(phone.Exists("internal/a/second.jpg") ^ phone.Exists("internal/b/second.jpg"));
            // The two remaining rows are unchecked, and the database then holds only those two
            // files.
            Assert.Equal("--", Checks(screen));
            Assert.Contains("Duplicates deletion summary 20 B deleted successfully", Phone.Events);
            Assert.DoesNotContain("Enjoying the app?", screen);
            Assert.Equal(2, ServicesContainer.FileStorageContextService.GetFileContentModels().Result.Count);

            // The second deletion checks row 0 and deletes it, and this time the rating prompt
            // appears. Yes then Rate opens the app's store page.
            phone.Tap("imgCheckbox", 0).Tap("DeleteButton").Press("Yes");
            Phone.WaitFor(() => Host.Render().Contains("Enjoying the app?"));
            phone.Press("Yes").Press("Rate");
            Assert.Contains("opened: market://details?id=com.telveza.app", phone.Screen);
        }

        [Fact]
        public void FilesThatCannotBeDeletedStayListedCheckedAndInTheDatabase()
        {
            using var phone = TwoSets();
            // All four files are made immutable, so none of the checked ones can be removed.
            var files = Directory.GetFiles(Path.Combine(phone.Folder, "internal"), "*", SearchOption.AllDirectories);
            Chattr("+i", files);
            try
            {
                phone.Tap("DeleteButton").Press("Yes");
                Host.WaitFor("DeleteButton");
                Assert.Contains("Some checked files could not be deleted.", phone.Screen);
                Assert.Equal("-x-x", Checks(phone.Screen));
                Assert.Contains("deleteFileSizeTextView: 20 B checked", phone.Screen);
                // Failed deletions keep all four files in the database and leave the selection and
                // size line as they were.
                Assert.Equal(4, ServicesContainer.FileStorageContextService.GetFileContentModels().Result.Count);
            }
            finally { Chattr("-i", files); }
        }

        // An immutable file: not even root may delete it.
        static void Chattr(string flag, string[] files)
        {
            // chattr +i sets the Linux immutable attribute and -i clears it, on all files in one
            // process. WaitForExit ensures the flag is in place before deletion starts, or removed
            // before Dispose deletes the folder.
            var chattr = new System.Diagnostics.ProcessStartInfo("chattr") { ArgumentList = { flag } };
            foreach (var file in files) chattr.ArgumentList.Add(file);
            System.Diagnostics.Process.Start(chattr).WaitForExit();
        }

        [Fact]
        public void FreeDeletionOfOneGigabyteOrMoreAsksForTheUpgrade()
        {
            using var phone = new Phone();
            foreach (var folder in new[] { "a", "b" })
            {
                Directory.CreateDirectory(Path.Combine(phone.Folder, "internal", folder));
                using var big = File.Create(Path.Combine(phone.Folder, "internal", folder, "big.mp4"));
                // 1L << 30 is 1,073,741,824 bytes. SetLength extends without writing, so both
                // files read as the same zeros and form one duplicate set.
                big.SetLength(1L << 30);
            }
            // Option 2 is the video scan, which picks up the mp4 pair.
            phone.Start().Scan(2);
            phone.Tap("DeleteButton").Press("Yes");
            // The prompt replaces the deletion, so the checked copy stays on disk.
            Assert.Contains("Deleting 1 GB or more at once is part of the upgrade.", phone.Screen);
            Assert.True(phone.Exists("internal/b/big.mp4"));
        }
    }
}
