/*
 * Drives the launched app from its home screen through Phone and checks where each home option
 * leads. It covers the title and option list, the locked APK scan, a purchase, the About links
 * with their analytics events, the update check against a local HTTP listener, and leaving a scan
 * for home. Each test builds its own Phone, whose constructor clears billing state and recorded
 * events. Assertions read the rendered screen text or Phone.Events.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using AndroidHost;
using TelveZa.Utilities;
using Xunit;

namespace TelveZa.Tests
{
    public class HomeTests
    {
        [Fact]
        public void StartShowsTheFreeTitleAndTheEightOptionsInTheSwitchOrder()
        {
            using var phone = new Phone().Start();
            var screen = phone.Screen;
            // The newline right after the constant makes the title line match only when it ends
            // there, so a longer title does not pass.
            Assert.Contains($"appTitleTextView: {Constants.FREEVERSION}\n", screen);
            string[] options = { "Images", "Audio", "Videos", "Documents", "APK files", "Custom", "Settings", "About" };
            // Each rendered row starts with its index and a colon, so option i is tied to position
            // i. Index 4 must be APK files, which the other tests tap by that number.
            for (int i = 0; i < options.Length; i++)
                Assert.Matches(new Regex($"\n *{i}: .*itemOptionText: {options[i]}\n"), screen);
        }

        [Fact]
        public void ApkScanWithoutLicenceEndsAtTheStoreUnpaid()
        {
            using var phone = new Phone().Start();
            phone.Tap("homeOptionsRecyclerView", 4);
            Assert.Contains("This scan is part of the upgrade.", phone.Screen);
            phone.Press("Upgrade");
            var upgrade = phone.Screen;
            Assert.Contains("APK and custom file type scans", upgrade);
            Assert.Contains("$4.99", upgrade);
            // The Phone constructor left checkout returning no purchase, so this tap completes
            // nothing. Waiting for the upgrade page to close avoids tapping home while it is still
            // shown.
            phone.Tap("upgradeButton");
            Phone.WaitFor(() => !Host.Render().Contains("upgradeButton"));
            phone.Tap("homeOptionsRecyclerView", 4);
            Assert.Contains("This scan is part of the upgrade.", phone.Screen);
            // Prime text would mean the paid title appeared, which must not happen without a
            // purchase.
            Assert.DoesNotContain("Prime", phone.Screen);
        }

        [Fact]
        public void PurchaseShowsSuccessWithHelpLinkAndThePaidTitle()
        {
            using var phone = new Phone().Start();
            phone.BuyLicence();
            // After BuyLicence presses Got it, the screen shows both the help page that was opened
            // and the title switched to the paid constant.
            var screen = phone.Screen;
            Assert.Contains("opened: https://helpdesk.example/kb/article/13/scan-for-duplicates", screen);
            Assert.Contains($"appTitleTextView: {Constants.PRIMEVERSION}\n", screen);
        }

        [Fact]
        public void AboutOptionsOpenTheirLinksAndSendTheirEvents()
        {
            using var phone = new Phone().Start();
            phone.Tap("homeOptionsRecyclerView", 7);
            // About rows 0 to 4 open these links in this order. Row 5 is the update check used in
            // CheckForUpdateSaysANewerVersionExists.
            string[] links = { Constants.SUPPORT_LINK, Constants.DC_BLOG_LINK, Constants.DC_ANDROID_KB_LINK, Constants.DC_PC_LINK, Constants.PJLINK };
            for (int i = 0; i < links.Length; i++)
                Assert.Contains("opened: " + links[i], phone.Tap("aboutOptionsRecyclerView", i).Screen);
            // A scan cut short by an earlier test may still send its summary first.
            var events = Phone.Events.SkipWhile(e => e != "About option clicked").ToArray();
            // events[..2] needs at least two entries after the skip. The About tap and the first
            // link tap must come first.
            Assert.Equal(new[] { "About option clicked", "New Button clicked" }, events[..2]);
            // The remaining link taps must log exactly two advert events, whatever other events
            // are interleaved.
            Assert.Equal(2, events[2..].Count(e => e.EndsWith(" advert clicked")));
            phone.Tap("backButton");
            Assert.Contains("HomeScreenActivity", phone.Screen);
        }

        [Fact]
        public void CheckForUpdateSaysANewerVersionExists()
        {
            using var server = new HttpListener();
            // Derives the port from the process id, giving 20000 to 39999. For example, process
            // 12345 gives 20000 + 12345 % 20000 = 32345.
            int port = 20000 + System.Environment.ProcessId % 20000;
            server.Prefixes.Add($"http://127.0.0.1:{port}/");
            server.Start();
            // The listener answers one request only and the task is never awaited. If the app
            // never fetches, the test fails through WaitFor's timeout.
            _ = Task.Run(async () =>
            {
                var context = await server.GetContextAsync();
                // As a file server answers for a version file last changed two days ago.
                if (DateTime.TryParse(context.Request.Headers["If-Modified-Since"], out var since) && since.ToUniversalTime() > DateTime.UtcNow.AddDays(-2))
                    context.Response.StatusCode = 304;
                else
                    context.Response.OutputStream.Write(Encoding.UTF8.GetBytes("{\"dc-android-latest\": \"344\"}"));
                context.Response.Close();
            });
            using var phone = new Phone().Start();
            // Set after Start but before the About tap, so the check made from About fetches from
            // this listener.
            Plugin.Settings.CrossSettings.Current.AddOrUpdateValue("VersionInfoUri", $"http://127.0.0.1:{port}/versions.json");
            phone.Tap("homeOptionsRecyclerView", 7).Tap("aboutOptionsRecyclerView", 5);
            Phone.WaitFor(() => Host.Render().Contains("Update available"));
            phone.Press("Update");
            // Phone.Events appends property values after the name, so this string is the update
            // event with About as its value.
            Assert.Contains("User tried to update from - About", Phone.Events);
        }

        [Fact]
        public void BackReturnsAndGoingHomeCancelsTheScan()
        {
            using var phone = new Phone().Start();
            phone.Tap("homeOptionsRecyclerView", 6);
            Assert.Contains("Settings option clicked", Phone.Events);
            phone.Tap("bt_back");
            phone.Tap("homeOptionsRecyclerView", 0);
            // The token is read as soon as the image scan is started, before the access prompt is
            // answered, so it is the source for this scan.
            var scan = ServicesContainer.GlobalCancellationTokenSource.Token;
            phone.Press("OK");
            phone.Tap("backButton");
            Assert.Contains("HomeScreenActivity", phone.Screen);
            // Going back home from the scan must cancel that token.
            Assert.True(scan.IsCancellationRequested);
        }
    }
}
