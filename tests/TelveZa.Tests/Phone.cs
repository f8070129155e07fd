/*
 * Wraps the emulated Android host so tests can lay out files on device volumes, launch the app,
 * tap or press by view id or text, and poll the rendered screen. The constructor points the host's
 * static device settings at a fresh temp folder and clears billing and analytics state. Because of
 * this, a Phone must be built before Start and disposed before the next one. Test parallelization
 * is turned off for the assembly because all this state is shared.
 */
using System;
using System.IO;
using System.Linq;
using Android.BillingClient.Api;
using AndroidHost;
using Microsoft.AppCenter.Analytics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TelveZa.Tests
{
    /// <summary>A device folder with the app started on it, driven as a person would.</summary>
    sealed class Phone : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid().ToString("N"));

        public Phone(int android = 11, bool card = false, bool usb = false)
        {
            // Only the internal volume is always created. The card and usb flags decide whether
            // those volumes exist for the app.
            Directory.CreateDirectory(Path.Combine(Folder, "internal"));
            if (card) Directory.CreateDirectory(Path.Combine(Folder, "sdcard"));
            if (usb) Directory.CreateDirectory(Path.Combine(Folder, "usb"));
            Device.Folder = Folder;
            Device.AndroidVersion = android;
            // A checkout that returns null makes any purchase attempt complete nothing until
            // BuyLicence replaces it.
            BillingClient.Checkout = sku => null;
            // Owned purchases and recorded events are cleared under their own locks, so each phone
            // starts unlicensed and with no events.
            lock (BillingClient.Owned) BillingClient.Owned.Clear();
            lock (Analytics.Events) Analytics.Events.Clear();
        }

        /// <summary>Writes a file under a volume folder (internal, sdcard, usb, parallel) and returns its Android path.</summary>
        public string File(string path, string content)
        {
            var real = Path.Combine(Folder, path);
            Directory.CreateDirectory(Path.GetDirectoryName(real));
            System.IO.File.WriteAllText(real, content);
            return path;
        }

        public bool Exists(string path) => System.IO.File.Exists(Path.Combine(Folder, path));

        public Phone Start()
        {
            Host.Launch(typeof(Resource).Assembly);
            return this;
        }

        public string Screen => Host.Render();

        public Phone Tap(string id, int n = 0) { Host.Tap(id, n); return this; }

        public Phone Press(string text) { Host.Press(text); return this; }

        /// <summary>Home option n, then the all-files access page the first time, then the scan's results.</summary>
        public string Scan(int option, string pick = null)
        {
            Tap("homeOptionsRecyclerView", option);
            // The access page appears only the first time, so it is confirmed only when it is
            // rendered.
            if (Host.Render().Contains("All files access needed")) Press("OK");
            if (pick != null) Host.Pick(pick);
            // Blocks until the results count view appears, which is when the scan's results are
            // listed.
            Host.WaitFor("DupesCountTextView");
            return Screen;
        }

        /// <summary>Buys the licence through the billing stand-in, set to paid by this test code alone.</summary>
        public Phone BuyLicence()
        {
            // Every requested sku comes back as a completed purchase whose token is built from it.
            // For example, sku x gives token-x.
            BillingClient.Checkout = sku => new Purchase { Skus = { sku }, PurchaseState = PurchaseState.Purchased, PurchaseToken = "token-" + sku };
            // APK files, option 4, is a paid scan, so tapping it unlicensed shows the prompt whose
            // Upgrade button opens the upgrade page.
            Tap("homeOptionsRecyclerView", 4).Press("Upgrade");
            Tap("upgradeButton");
            WaitFor(() => Screen.Contains("Upgrade activated"));
            Press("Got it");
            return this;
        }

        public static void WaitFor(Func<bool> condition)
        {
            // Polls every 50 ms for up to 20 seconds. On timeout the current screen becomes the
            // exception message, showing where the app stopped.
            var end = DateTime.UtcNow.AddSeconds(20);
            while (!condition())
            {
                if (DateTime.UtcNow > end) throw new TimeoutException(Host.Render());
                System.Threading.Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Each event becomes its name, then a space and its property values joined by commas.
        /// Tests can then match a whole event, values included, as one string.
        /// </summary>
        public static string[] Events => Analytics.Events.Select(e => e.Name + (e.Properties == null ? "" : " " + string.Join(",", e.Properties.Values))).ToArray();

        public void Dispose()
        {
            // The app is quit and checkout reset before the folder is deleted. An IOException
            // during deletion leaves the folder behind instead of failing the test.
            Host.Quit();
            BillingClient.Checkout = sku => null;
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
