/*
 * UI tests that drive the app through a Phone host. Each test can seed files, start the app, tap
 * views by id and row index, then check the rendered screen text, the phone's files and the app's
 * static state. The tests cover settings toggles that persist across a restart and change scanning
 * and deletion, upgrade prompts for paid options without a licence, custom extension entry, and
 * exporting the scan log. Every test disposes its Phone through a using declaration.
 */
using System.IO;
using AndroidHost;
using Xunit;

namespace TelveZa.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void TogglesFlipSurviveARestartAndTheScanAndDeletionFollowThem()
        {
            using var phone = new Phone();
            phone.File("internal/a/p.jpg", "same");
            phone.File("internal/b/p.jpg", "same");
            // Row 6 of the home list opens the settings list, whose first toggle starts on.
            phone.Start().Tap("homeOptionsRecyclerView", 6);
            Assert.Matches("0: settingMainImg: .*settingArrow: \\[toggle_on\\]", phone.Screen);
            // Tapping rows 0 and 1 turns both toggles off, and quitting then restarting checks
            // that the change was saved.
            phone.Tap("rv_settings", 0).Tap("rv_settings", 1);
            Host.Quit();
            phone.Start().Tap("homeOptionsRecyclerView", 6);
            Assert.Matches("0: settingMainImg: .*settingArrow: \\[toggle_off\\]\n *1: settingMainImg: .*settingArrow: \\[toggle_off\\]", phone.Screen);
            // Two files with the same content give one duplicate pair to scan.
            var results = phone.Tap("bt_back").Scan(0);
            Assert.DoesNotContain("checkbox_checked", results);
            // With both toggles off, nothing is preselected, so the checked size is 0 B.
            Assert.Contains("deleteFileSizeTextView: 0 B checked", results);
            // The second copy is checked by hand so that deletion still runs.
            phone.Tap("imgCheckbox", 1).Tap("DeleteButton");
            Host.WaitFor("DeleteButton");
            Assert.DoesNotContain("Warning", phone.Screen);
            // At least one of the two copies must be gone after deletion.
            Assert.False(phone.Exists("internal/a/p.jpg") && phone.Exists("internal/b/p.jpg"));
        }

        [Fact]
        public void PaidChoicesWithoutLicenceAskForTheUpgradeAndKeepTheDefaults()
        {
            using var phone = new Phone().Start();
            // Row 3 opens a choice list, and option 1 is a paid choice when no licence is held.
            phone.Tap("homeOptionsRecyclerView", 6).Tap("rv_settings", 3).Tap("selectOptionsRecyclerView", 1);
            Assert.Contains("This setting is part of the upgrade.", phone.Screen);
            phone.Press("Upgrade");
            Assert.Contains("upgradeButton", phone.Screen);
            Host.Back();
            phone.Tap("bt_add_extension");
            Assert.Contains("This setting is part of the upgrade.", phone.Screen);
            Assert.Contains("itemOptionText: Same content", phone.Screen);
            // The refused choice leaves the static scan algorithm at its same-content default.
            Assert.Equal(TelveZa.DataLayer.CommonPageData.ScanAlgorithmType.SameContentAlgo, TelveZa.DataLayer.CommonPageData.DuplicateScanAlgorithmType);
        }

        [Fact]
        public void CustomExtensionsAreCheckedListedAndDeleted()
        {
            using var phone = new Phone().Start().BuyLicence();
            phone.Tap("homeOptionsRecyclerView", 6).Tap("bt_add_extension");
            // The space makes this input invalid.
            Host.Type("customExtensionInput", "x y");
            Assert.Contains("Use letters and digits only", phone.Tap("addExtensionButton").Screen);
            // The comma splits the input into two extensions.
            Host.Type("customExtensionInput", "xyz,abc");
            var screen = phone.Tap("addExtensionButton").Screen;
            Assert.Contains("itemOptionText: xyz", screen);
            Assert.Contains("itemOptionText: abc", screen);
            phone.Tap("btnDelete", 0);
            Assert.DoesNotContain("itemOptionText: xyz", phone.Screen);
            // The list and the data store drop xyz together, leaving only abc.
            Assert.Equal(new[] { "abc" }, TelveZa.Utilities.DataStore.CustomFileTypes);
        }

        [Fact]
        public void ExportLogsWritesTheScanLogWhereThePersonPicks()
        {
            using var phone = new Phone().Start();
            // Creating the folder lets the picked Download path exist on the phone.
            Directory.CreateDirectory(Path.Combine(phone.Folder, "internal/Download"));
            // No scan has run yet, so there is no log to export.
            Assert.Contains("Log file not found.", phone.Tap("homeOptionsRecyclerView", 6).Tap("bt_generate_log").Screen);
            phone.Tap("bt_back").Scan(0);
            phone.Tap("backButton").Tap("homeOptionsRecyclerView", 6).Tap("bt_generate_log");
            Host.Pick("/storage/emulated/0/Download/log.txt");
            var screen = "";
            // The screen is polled until a toast appears, and the lambda keeps the last text read.
            Phone.WaitFor(() => (screen = phone.Screen).Contains("toast: "));
            Assert.Contains("Log file saved successfully.", screen);
            // No files were seeded, so the log reports zero duplicates.
            Assert.Contains("Total duplicates found 0", File.ReadAllText(Path.Combine(phone.Folder, "internal/Download/log.txt")));
        }
    }
}
