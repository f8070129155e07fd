/*
 * Runs whole scans through the app and checks what is listed. It covers the first-time access
 * prompt and content matching for images, paid APK and custom-extension scans, each grouping
 * algorithm, size exclusion and each storage location. It also covers deleting from a card folder
 * and from internal plus card under Android 10. Choose walks Settings to a setting row and option
 * and goes back home, and Sets reads the duplicate-set count from the results header. Files under
 * internal, sdcard, usb and parallel are listed under /storage/emulated/0, /storage/1A2B-3C4D,
 * /storage/5E6F-7A8B and /storage/emulated/999.
 */
using System.Text.RegularExpressions;
using AndroidHost;
using Xunit;

namespace TelveZa.Tests
{
    public class ScanTests
    {
        /// <summary>
        /// int.Parse throws FormatException when the header is missing, because the group value is
        /// then empty.
        /// </summary>
        static int Sets(string screen) => int.Parse(Regex.Match(screen, @"Results found (\d+) duplicates").Groups[1].Value);

        static Phone Choose(Phone phone, int setting, int option)
        {
            // Settings rows used here: 2 is storage location, 3 is algorithm and 4 is size
            // exclusion.
            phone.Tap("homeOptionsRecyclerView", 6).Tap("rv_settings", setting).Tap("selectOptionsRecyclerView", option);
            return phone.Tap("bt_back");
        }

        [Fact]
        public void ImageScanAsksForAccessThenListsSameContentImagesOnly()
        {
            using var phone = new Phone();
            // copy.jpg matches a/p1.jpg by content, b/p1.jpg shares only the name, and the mp3
            // pair matches but is not an image.
            phone.File("internal/DCIM/a/p1.jpg", "picture one");
            phone.File("internal/DCIM/b/copy.jpg", "picture one");
            phone.File("internal/DCIM/b/p1.jpg", "picture two");
            phone.File("internal/Music/s.mp3", "song");
            phone.File("internal/Music/s2.mp3", "song");
            phone.Start().Tap("homeOptionsRecyclerView", 0);
            Assert.Contains("All files access needed", phone.Screen);
            phone.Press("OK");
            Host.WaitFor("DupesCountTextView");
            var screen = phone.Screen;
            Assert.Equal(1, Sets(screen));
            // Row 0 is the set separator. The file rows then show copy.jpg unchecked and kept, and
            // a/p1.jpg checked.
            Assert.Matches(new Regex(@"0: setsCount: Set 1\n.*1: .*itemTitle: copy.jpg .*checkbox_unchecked\]\n.*2: .*itemPath: /storage/emulated/0/DCIM/a/p1.jpg .*checkbox_checked\]\n"), screen);
            Assert.DoesNotContain("mp3", screen);
            // Only the checked 11-byte file counts.
            Assert.Contains("deleteFileSizeTextView: 11 B checked", screen);
            // All five files are counted as scanned, though only one set is listed.
            Assert.Contains("ImageFile duplicates summary 5 files scanned, 1 duplicate sets found", Phone.Events);
        }

        [Fact]
        public void ApkAndCustomScansWithLicence()
        {
            using var phone = new Phone();
            phone.File("internal/Download/a.apk", "package");
            phone.File("internal/Download/b.apk", "package");
            phone.File("internal/Notes/a.xyz", "note");
            phone.File("internal/Notes/b.xyz", "note");
            phone.Start().BuyLicence();
            // Option 4, the APK scan, runs once the licence is bought.
            Assert.Contains("itemTitle: b.apk", phone.Scan(4));
            phone.Tap("backButton").Tap("homeOptionsRecyclerView", 6).Tap("bt_add_extension");
            // The extension is typed into the dialog and added, the dialog is closed with the back
            // key, and Settings is left before option 5, the custom scan.
            Host.Type("customExtensionInput", "xyz");
            phone.Tap("addExtensionButton");
            Host.Back();
            phone.Tap("bt_back");
            var custom = phone.Scan(5);
            Assert.Equal(1, Sets(custom));
            Assert.Contains("itemTitle: b.xyz", custom);
        }

        [Theory]
        [InlineData(0, 0)]
        [InlineData(1, 2)]
        [InlineData(2, 1)]
        [InlineData(3, 1)]
        public void AlgorithmsGroupAsNamed(int algorithm, int sets)
        {
            using var phone = new Phone();
            // Sizes are 4, 6, 4, 4 and names are x, x, y, y. Content matches nothing, name gives
            // two sets, name and size gives one (the y pair), and size gives one (the three 4-byte
            // files). This fixes algorithm options 0 to 3 as content, name, name and size, size.
            phone.File("internal/a/x.jpg", "AAAA");
            phone.File("internal/b/x.jpg", "BBBBBB");
            phone.File("internal/c/y.jpg", "CCCC");
            phone.File("internal/d/y.jpg", "DDDD");
            phone.Start().BuyLicence();
            Assert.Equal(sets, Sets(Choose(phone, 3, algorithm).Scan(0)));
        }

        [Fact]
        public void ExcludedSizeClassIsLeftOut()
        {
            using var phone = new Phone();
            phone.File("internal/a/tiny.jpg", "tiny");
            phone.File("internal/b/tiny.jpg", "tiny");
            // 150 KiB, far above the 4-byte pair, which option 1 of the size setting leaves out.
            phone.File("internal/a/big.jpg", new string('b', 150 * 1024));
            phone.File("internal/b/big.jpg", new string('b', 150 * 1024));
            phone.Start().BuyLicence();
            var screen = Choose(phone, 4, 1).Scan(0);
            Assert.Equal(1, Sets(screen));
            Assert.DoesNotContain("tiny.jpg", screen);
        }

        [Theory]
        [InlineData(1, null, "/storage/1A2B-3C4D/", "/storage/emulated/0/")]
        [InlineData(2, "/storage/emulated/0/DCIM", "/storage/emulated/0/DCIM/", "/storage/emulated/0/Pictures/")]
        [InlineData(2, "/storage/1A2B-3C4D/DCIM", "/storage/1A2B-3C4D/DCIM/", "/storage/5E6F-7A8B/")]
        [InlineData(3, null, "/storage/emulated/999/", "/storage/1A2B-3C4D/")]
        [InlineData(4, null, "/storage/1A2B-3C4D/", "/storage/5E6F-7A8B/")]
        [InlineData(5, "/storage/5E6F-7A8B", "/storage/5E6F-7A8B/", "/storage/emulated/0/")]
        public void LocationsScanWhereChosen(int location, string pick, string listed, string notListed)
        {
            using var phone = new Phone(card: true, usb: true);
            // Each pair's content is its volume's name, so files match only within their own
            // volume.
            foreach (var volume in new[] { "internal/DCIM", "internal/Pictures", "sdcard/DCIM", "usb/Photos", "parallel/DCIM" })
            {
                phone.File(volume + "/a/p.jpg", volume);
                phone.File(volume + "/b/p.jpg", volume);
            }
            phone.Start().BuyLicence();
            var screen = Choose(phone, 2, location).Scan(0, pick);
            Assert.Contains("itemPath: " + listed, screen);
            Assert.DoesNotContain("itemPath: " + notListed, screen);
        }

        [Fact]
        public void CustomFolderOnTheCardDeletesThroughItsDocumentTree()
        {
            using var phone = new Phone(android: 10, card: true);
            phone.File("sdcard/DCIM/a/p.jpg", "card");
            phone.File("sdcard/DCIM/b/p.jpg", "card");
            phone.Start().BuyLicence();
            Choose(phone, 2, 2).Scan(0, "/storage/1A2B-3C4D/DCIM");
            phone.Tap("DeleteButton").Press("Yes");
            Host.WaitFor("DeleteButton");
            // One copy is gone from the card, and the database keeps only the remaining file.
            Assert.True(phone.Exists("sdcard/DCIM/a/p.jpg") ^ phone.Exists("sdcard/DCIM/b/p.jpg"));
            Assert.Contains("SD Card Duplicates deletion summary 4 B deleted successfully", Phone.Events);
            Assert.Single(ServicesContainer.FileStorageContextService.GetFileContentModels().Result);
        }

        [Fact]
        public void InternalPlusCardOnAndroid10DeletesTheInternalFilesAndSaysTheCardsFailed()
        {
            using var phone = new Phone(android: 10, card: true);
            phone.File("internal/a/p.jpg", "inside");
            phone.File("internal/b/p.jpg", "inside");
            phone.File("sdcard/a/q.jpg", "card");
            phone.File("sdcard/b/q.jpg", "card");
            phone.Start().BuyLicence();
            Choose(phone, 2, 4).Scan(0);
            phone.Tap("DeleteButton").Press("Yes");
            Host.WaitFor("DeleteButton");
            // The internal copy is deleted but the card copy is not, so the partial failure
            // message is shown.
            Assert.True(phone.Exists("internal/a/p.jpg") ^ phone.Exists("internal/b/p.jpg"));
            Assert.Contains("Some checked files could not be deleted.", phone.Screen);
        }

        [Fact]
        public void SdCardOnAndroid10IsRegisteredThroughThePicker()
        {
            using var phone = new Phone(android: 10, card: true);
            phone.File("sdcard/a/p.jpg", "card");
            phone.File("sdcard/b/p.jpg", "card");
            phone.Start().BuyLicence();
            Choose(phone, 2, 1).Tap("homeOptionsRecyclerView", 0);
            // A folder below the card root is refused with a prompt to select the card itself.
            // Picking the root then lets the scan finish.
            Host.Pick("/storage/1A2B-3C4D/a");
            Assert.Contains("Select the SD card", phone.Screen);
            phone.Press("OK");
            Host.Pick("/storage/1A2B-3C4D");
            Host.WaitFor("DupesCountTextView");
            Assert.Equal(1, Sets(phone.Screen));
        }

        [Fact]
        public void SdCardChoiceWithoutCardIsRefused()
        {
            using var phone = new Phone().Start().BuyLicence();
            phone.Tap("homeOptionsRecyclerView", 6).Tap("rv_settings", 2).Tap("selectOptionsRecyclerView", 1);
            // The phone was built without a card folder, so choosing the SD card location is
            // refused.
            Assert.Contains("No SD card was found on this device.", phone.Screen);
        }
    }
}
