/*
 * Runs the app's home screen: a two-column grid of options whose taps are routed by position to
 * the scanner, settings or about screens, with two scan types held back until a licence is bought.
 * Buying runs as a chain of billing-service events. The upgrade dialog starts the billing service,
 * the connection event loads products, the loaded-products event starts the purchase, and the
 * completed transaction sets the shared licence flag and shows a success dialog. Billing and UI
 * handlers are attached in OnStart and detached in OnStop. The order of steps in OnCreate must
 * hold, because OnStart then subscribes to the adapter and the upgrade dialog.
 */
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.BillingClient.Api;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using TelveZa.Adapters;
using TelveZa.DataLayer;
using TelveZa.Factory;
using TelveZa.Fragments;
using TelveZa.Models;
using TelveZa.Utilities;
using Xamarin.Essentials;

namespace TelveZa.Activities
{
    /// <summary>
    /// MainLauncher = true makes this the activity opened from the launcher icon.
    /// </summary>
    [Activity(MainLauncher = true)]
    public class HomeScreenActivity : AppCompatActivity
    {
        #region Control Variables

        /// <summary>
        /// Shows the free or the paid title; InitializeCoreData, OnStart and
        /// ShowPurchaseSuccessDialog each rewrite it.
        /// </summary>
        TextView AppTitleTextView;

        RecyclerView HomeOptionsRecyclerView;

        /// <summary>
        /// Item positions in this adapter are matched to actions in HomeOptionsAdapter_ItemClick,
        /// so its item order and that switch must agree.
        /// </summary>
        HomeOptionsAdapter HomeOptionsAdapter;

        GridLayoutManager GridLayoutManager;

        /// <summary>
        /// Built once in InitializeCoreData and shown again each time ShowPreUpgradeMsg's button is
        /// pressed.
        /// </summary>
        UpgradeDialogFragment UpgradeDialog;
        #endregion

        /// <summary>
        /// Android runs OnCreate before OnStart, so the controls and UpgradeDialog exist before
        /// OnStart subscribes to their events.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Hide default action bar
            SupportActionBar.Hide();

            // Xamarin.Essentials needs Platform.Init with the current activity before its APIs are
            // used.
            Platform.Init(this, savedInstanceState);

            RequestedOrientation = ScreenOrientation.Portrait;

            SetContentView(Resource.Layout.home_screen_layout);

            // Must run before InitializeCoreData, which writes to AppTitleTextView.
            RegisterControls();

            InitializeCoreData();
        }

        #region Action Methods

        private void RegisterControls()
        {
            AppTitleTextView = FindViewById<TextView>(Resource.Id.appTitleTextView);

            HomeOptionsRecyclerView = FindViewById<RecyclerView>(Resource.Id.homeOptionsRecyclerView);

            HomeOptionsAdapter = new HomeOptionsAdapter(this);

            // Span count 2 gives two columns: positions 0 and 1 fill the first row, 2 and 3 the
            // second, and so on.
            GridLayoutManager = new GridLayoutManager(this, 2);

            HomeOptionsRecyclerView.SetLayoutManager(GridLayoutManager);

            HomeOptionsRecyclerView.SetAdapter(HomeOptionsAdapter);
        }

        private void InitializeCoreData()
        {
            // The title follows the shared purchase flag here, and OnStart sets it again from the
            // flag each time the screen is shown.
            AppTitleTextView.Text = CommonPageData.IsAnyLicensePurchased ? "Duplicates Cleaner Prime" : "Duplicates Cleaner";            

            var benefitsList = new List<BenefitsModel>();
            // Each string in the resource array becomes one BenefitsModel with the same check
            // icon; an empty array gives the dialog an empty list.
            string[] benefitStringList = Resources.GetStringArray(Resource.Array.upgradeBenefitsList);
            foreach (string benefit in benefitStringList)
            {
                BenefitsModel benefit_inst = new BenefitsModel()
                {
                    CheckIconImage = Resource.Drawable.check_icon,
                    Title = benefit,
                };
                benefitsList.Add(benefit_inst);
            }

            UpgradeDialog = new UpgradeDialogFragment(benefitsList);

            // Runs each time the activity is created, after the UI and upgrade dialog are set up.
            ServicesContainer.FileStorageContextService.MigrateDB();
        }
        #endregion

        #region Event Handling
        protected override void OnStart()
        {
            base.OnStart();
            // Cancel the previous pending outstanding actions
            ServicesContainer.GlobalCancellationTokenSource.Cancel();
            // A cancelled source can't be reused, so a new one is created for work started from
            // this point on.
            ServicesContainer.GlobalCancellationTokenSource = new CancellationTokenSource();
            // Each handler added here is removed in OnStop, so a start/stop pair leaves no extra
            // subscription and a purchase result isn't handled twice.
            ServicesContainer.GoogleBillingService.BillingServiceConnnected += GoogleBillingService_BillingServiceConnnected;
            ServicesContainer.GoogleBillingService.SkuDetailsLoaded += GoogleBillingService_SkuDetailsLoaded;
            ServicesContainer.GoogleBillingService.TransactionCompleted += GoogleBillingService_TransactionCompleted;
            RegisterEvents();
            // A licence bought on another screen shows when coming back.
            AppTitleTextView.Text = CommonPageData.IsAnyLicensePurchased ? Constants.PRIMEVERSION : Constants.FREEVERSION;
        }
        /// <summary>
        /// Ends the billing connection and detaches every handler, so billing events that fire
        /// while the screen is hidden don't reach this activity.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            ServicesContainer.GoogleBillingService.EndBillingService();
            ServicesContainer.GoogleBillingService.BillingServiceConnnected -= GoogleBillingService_BillingServiceConnnected;
            ServicesContainer.GoogleBillingService.SkuDetailsLoaded -= GoogleBillingService_SkuDetailsLoaded;
            ServicesContainer.GoogleBillingService.TransactionCompleted -= GoogleBillingService_TransactionCompleted;

            UnRegisterEvents();
        }

        /// <summary>
        /// Last step of the purchase chain. The flag is set first so that later taps on the paid
        /// options go through; the dialog touches views, so it is posted to the UI thread.
        /// </summary>
        private void GoogleBillingService_TransactionCompleted(object sender, BillingResult e)
        {
            CommonPageData.IsAnyLicensePurchased = true;
            RunOnUiThread(ShowPurchaseSuccessDialog);
        }

        /// <summary>
        /// Once product details are loaded, the purchase flow starts for the service's current
        /// product; the loaded list itself isn't read here.
        /// </summary>
        private void GoogleBillingService_SkuDetailsLoaded(object sender, IList<SkuDetails> skuDetails)
        {
            ServicesContainer.GoogleBillingService.PurchaseCurrentProduct(this);
        }

        /// <summary>
        /// First step after StartBillingService. If the client isn't ready, nothing is loaded and
        /// the chain stops. Otherwise Inapp loads one-time products and any other type loads
        /// subscriptions.
        /// </summary>
        private void GoogleBillingService_BillingServiceConnnected(object sender, (BillingClient sender, string skuType) e)
        {
            if (e.sender.IsReady)
            {
                if (e.skuType == BillingClient.SkuType.Inapp)
                {
                    ServicesContainer.GoogleBillingService.LoadOneTimeAddOnProducts();
                }
                else
                {
                    ServicesContainer.GoogleBillingService.LoadSubscriptionAddOnProducts();
                }
            }
        }

        private void RegisterEvents()
        {
            HomeOptionsAdapter.ItemClick += HomeOptionsAdapter_ItemClick;
            UpgradeDialog.OnUpgradeButtClicked += UpgradeDialog_UpgradeButtClicked;
        }

        private void UnRegisterEvents()
        {
            HomeOptionsAdapter.ItemClick -= HomeOptionsAdapter_ItemClick;
            UpgradeDialog.OnUpgradeButtClicked -= UpgradeDialog_UpgradeButtClicked;
        }

        /// <summary>
        /// A null item or a position outside 0–7 does nothing. For example, position 4 goes to
        /// APKScanButton_Click, which opens the scanner only after a purchase.
        /// </summary>
        private void HomeOptionsAdapter_ItemClick(object sender, HomeOptionsAdapterClickEventArgs e)
        {
            var position = e.Position;
            if (HomeOptionsAdapter.GetItem(position) != null)
            {
                switch (position)
                {
                    default:
                        return;

                    case 0:
                        ImageScanButton_Click();
                        break;

                    case 1:
                        AudioScanButton_Click();
                        break;

                    case 2:
                        VideoScanButton_Click();
                        break;

                    case 3:
                        DocScanButton_Click();
                        break;

                    case 4:
                        APKScanButton_Click();
                        break;

                    case 5:
                        CustomScanButton_Click();
                        break;

                    case 6:
                        SettingsButton_Click();
                        break;
                    
                    case 7:
                        AboutButton_Click();
                        break;
                }
            }
        }

        /// <summary>
        /// Each scan handler stores its type in the shared CommonPageData and also passes a
        /// matching "ScanType" extra to ScannerPageActivity.
        /// </summary>
        void ImageScanButton_Click()
        {
            CommonPageData.SelectedScanType = CommonPageData.ScanType.ImageScan;
            var intent = new Intent(this, typeof(ScannerPageActivity));
            intent.PutExtra("ScanType", "ImageScanClicked");
            StartActivity(intent);
        }

        void AudioScanButton_Click()
        {
            CommonPageData.SelectedScanType = CommonPageData.ScanType.AudioScan;
            var intent = new Intent(this, typeof(ScannerPageActivity));
            intent.PutExtra("ScanType", "AudioScanClicked");
            StartActivity(intent);
        }

        void VideoScanButton_Click()
        {
            CommonPageData.SelectedScanType = CommonPageData.ScanType.VideoScan;

            var intent = new Intent(this, typeof(ScannerPageActivity));
            intent.PutExtra("ScanType", "VideoScanClicked");
            StartActivity(intent);
        }

        void DocScanButton_Click()
        {
            CommonPageData.SelectedScanType = CommonPageData.ScanType.DocScan;

            var intent = new Intent(this, typeof(ScannerPageActivity));
            intent.PutExtra("ScanType", "DocsScanClicked");
            StartActivity(intent);
        }

        /// <summary>
        /// Paid-only. Without a purchased licence it shows the upgrade prompt instead of starting
        /// the scanner; CustomScanButton_Click follows the same rule.
        /// </summary>
        void APKScanButton_Click()
        {
            if (CommonPageData.IsAnyLicensePurchased)
            {
                CommonPageData.SelectedScanType = CommonPageData.ScanType.APKScan;

                var intent = new Intent(this, typeof(ScannerPageActivity));
                intent.PutExtra("ScanType", "APKScanClicked");
                StartActivity(intent);
            }
            else
            {
                ShowPreUpgradeMsg();
            }
        }

        void CustomScanButton_Click()
        {
            if (CommonPageData.IsAnyLicensePurchased)
            {
                CommonPageData.SelectedScanType = CommonPageData.ScanType.CustomScan;

                var intent = new Intent(this, typeof(ScannerPageActivity));
                intent.PutExtra("ScanType", "CustomScanClicked");
                StartActivity(intent);
            }
            else
            {
                ShowPreUpgradeMsg();
            }
        }

        /// <summary>
        /// Only Settings and About send an analytics click event before they navigate; the scan
        /// options send none.
        /// </summary>
        void SettingsButton_Click()
        {
            DCAnalytics.SendClickEvent(CommonPageData.EventType.SettingsScanClicked);
            var intent = new Intent(this, typeof(SettingsActivity));
            StartActivity(intent);
        }

        void AboutButton_Click()
        {
            DCAnalytics.SendClickEvent(CommonPageData.EventType.AboutScanClicked);
            var intent = new Intent(this, typeof(AboutActivity));
            StartActivity(intent);
        }

        /// <summary>
        /// The first of two prompts. This alert's button closes it and opens UpgradeDialog, whose
        /// upgrade button leads to UpgradeDialog_UpgradeButtClicked. A string resource that comes
        /// back null shows as empty text.
        /// </summary>
        private void ShowPreUpgradeMsg()
        {
            string title = Resources.GetText(Resource.String.upgrade_required_dialog_title) ?? "";
            string message = Resources.GetText(Resource.String.upgrade_required_dialog_message) ?? "";
            string upgradeStr = Resources.GetText(Resource.String.upgrade_dialog_upgrade_button_title) ?? "";

            var upgradeAlert = new Android.App.AlertDialog.Builder(this).Create();
            upgradeAlert.SetTitle(title);
            upgradeAlert.SetMessage(message);
            upgradeAlert.SetCancelable(true);

            upgradeAlert.SetButton(upgradeStr, (object senderAlert, DialogClickEventArgs args) =>
            {
                upgradeAlert.Dismiss();
                // The fragment is added under the dialog's own Tag.
                UpgradeDialog.Show(SupportFragmentManager, UpgradeDialog.Tag);
            });

            upgradeAlert.Show();
        }

        /// <summary>
        /// Sets the paid title directly, because the flag was just set. The back key can't close
        /// this dialog; its button starts an ACTION_VIEW intent for a help page.
        /// </summary>
        private void ShowPurchaseSuccessDialog()
        {
            AppTitleTextView.Text = Constants.PRIMEVERSION;

            string okButtontitle = Resources.GetText(Resource.String.common_dlg_got_it_button);

            var dialog = new Android.App.AlertDialog.Builder(this).Create();
            dialog.SetTitle(Resources.GetText(Resource.String.activation_success_title) ?? "");
            dialog.SetMessage(Resources.GetText(Resource.String.startup_dialog_upgrade_msg) ?? "");
            dialog.SetCancelable(false);

            dialog.SetButton(okButtontitle ?? "", (object inst, DialogClickEventArgs ev) =>
            {
                Intent intent = new Intent(Intent.ActionView);
                intent.SetData(Android.Net.Uri.Parse("https://helpdesk.example/kb/article/13/scan-for-duplicates"));
                StartActivity(intent);
            });
            dialog.Show();
        }

        private void UpgradeDialog_UpgradeButtClicked()
        {
            // Starts the purchase chain for a single one-time product id. Inapp makes the
            // connection handler call LoadOneTimeAddOnProducts, then SkuDetailsLoaded starts the
            // purchase and TransactionCompleted finishes it.
            ServicesContainer.GoogleBillingService.StartBillingService(this, new List<string>() { "dc_prime_one_time_purchase" }, BillingClient.SkuType.Inapp);
        }
        #endregion
    }
}
