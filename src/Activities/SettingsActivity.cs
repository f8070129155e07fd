/*
 * Drives a settings screen whose list rows toggle or pick scan preferences held in the shared
 * CommonPageData state, runs an in-app purchase, and exports the log file. OnCreate builds the
 * views, then the option arrays and dialogs, then writes the stored preferences into rows 0 to 4.
 * OnStart and OnStop attach and detach the click and billing handlers as a pair. Picker choices
 * are saved only when a license is owned; otherwise the default is restored and an upgrade prompt
 * shown. Purchase runs as a chain of billing events: connect, load products, buy, then set the
 * license flag and confirm.
 */
using Android.App;
using Android.BillingClient.Api;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using TelveZa.Adapters;
using TelveZa.DataLayer;
using TelveZa.Fragments;
using TelveZa.Models;
using TelveZa.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xamarin.Essentials;
using static TelveZa.DataLayer.CommonPageData;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using AlertDialogBuilder = AndroidX.AppCompat.App.AlertDialog.Builder;

namespace TelveZa.Activities
{
    /// <summary>
    /// Rows are addressed by fixed positions: 0 and 1 are toggles, 2 is scan location, 3 is scan
    /// algorithm and 4 is file size exclusion. Reordering the adapter's list would break every
    /// index used below.
    /// </summary>
    [Activity]
    public class SettingsActivity : AppCompatActivity, View.IOnClickListener
    {
        //Fragments objects
        private UpgradeDialogFragment UpgradeDialog;
        /// <summary>
        /// Built once in LoadArrayData and reused; OnClick shows it only for licensed users and
        /// only when it is not already added.
        /// </summary>
        private CustomExtensionDialogFragment customExtensionAddDialog;

        //Activity control objects
        private RelativeLayout addCustomExtensionButton;
        private LinearLayout generateLogButton;
        private RecyclerView SettingsOptionsRecyclerView;
        private ImageButton backButton;
        private GridLayoutManager layoutManager;
        private SettingsOptionsAdapter settingsOptionsAdapter;
        /// <summary>
        /// One reusable picker per preference, each built in LoadArrayData from its menu list.
        /// Their ItemClick handlers are attached in OnStart, so OnCreate must have built them
        /// first.
        /// </summary>
        private SelectDialogFragment scanLocationOptionsDialog;
        private SelectDialogFragment scanAlgoOptionsDialog;
        private SelectDialogFragment scanExclusionOptionsDialog;

        //Data
        private readonly List<SettingsOptionsModel> scanLocationOptionsMenu = new List<SettingsOptionsModel>();
        private readonly List<SettingsOptionsModel> scanAlgorithmOptionsMenu = new List<SettingsOptionsModel>();
        private readonly List<SettingsOptionsModel> scanExclusionFilterMenu = new List<SettingsOptionsModel>();

        /// <summary>
        /// The raw resource strings are kept so the Load*Preference methods can look up a title by
        /// the stored enum's integer value.
        /// </summary>
        private string[] scanLocationOptions;
        private string[] scanAlgorithmOptions;
        private string[] scanExclusionFilterOptions;
        /// <summary>
        /// Set once in CheckSDCardSupport and read when a licensed user picks SD card or all
        /// storage.
        /// </summary>
        private bool IsSDCardPresent;
        /// <summary>
        /// Ties the save-document request started in ExportLogs to its result handled in
        /// OnActivityResult.
        /// </summary>
        private const int SAVE_LOG_REQUEST_CODE = 101;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SupportActionBar.Hide();
            // Initialises Xamarin.Essentials for this activity before LoadArrayData reads
            // DeviceInfo.
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            RequestedOrientation = ScreenOrientation.Portrait;
            SetContentView(Resource.Layout.Activity_Settings_Page);
            // Order matters: RegisterControls creates the adapter that InitializeCoreData's
            // preference loaders write into.
            RegisterControls();
            InitializeCoreData();
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Handlers are attached here and removed in OnStop, so each start/stop cycle holds
            // exactly one subscription per event.
            RegisterEvents();
            ServicesContainer.GoogleBillingService.BillingServiceConnnected += GoogleBillingService_BillingServiceConnnected;
            ServicesContainer.GoogleBillingService.SkuDetailsLoaded += GoogleBillingService_SkuDetailsLoaded;
            ServicesContainer.GoogleBillingService.TransactionCompleted += GoogleBillingService_TransactionCompleted;
        }

        /// <summary>
        /// Last link of the purchase chain. Sets the shared license flag that every picker and the
        /// custom-extension button check. The success dialog is shown via RunOnUiThread, so it is
        /// built on the UI thread whichever thread raised the event.
        /// </summary>
        private void GoogleBillingService_TransactionCompleted(object sender, BillingResult e)
        {
            CommonPageData.IsAnyLicensePurchased=true ;
            RunOnUiThread(() => {
                ShowPurchaseSuccessDialog();
            });
        }

        /// <summary>
        /// Fires after the products requested in StartBillingService are loaded. The list itself is
        /// not read here; the service buys its current product with this activity as host.
        /// </summary>
        private void GoogleBillingService_SkuDetailsLoaded(object sender, IList<SkuDetails> skuDetails)
        {
            ServicesContainer.GoogleBillingService.PurchaseCurrentProduct(this);
        }

        /// <summary>
        /// Second link: runs when the billing connection reports back. Nothing happens unless the
        /// client is ready, and the product type passed to StartBillingService chooses one-time or
        /// subscription loading. UpgradeDialog_UpgradeButtClicked passes the in-app type, so that
        /// path loads one-time products.
        /// </summary>
        private void GoogleBillingService_BillingServiceConnnected(object sender, (BillingClient sender, string skuType) e)
        {
            if (e.sender.IsReady)
            {
                if (e.skuType == BillingClient.SkuType.Inapp)
                    ServicesContainer.GoogleBillingService.LoadOneTimeAddOnProducts();
                else
                    ServicesContainer.GoogleBillingService.LoadSubscriptionAddOnProducts();
            }
        }

        /// <summary>
        /// Ends the billing connection before the handlers are removed; a later upgrade click opens
        /// a new connection through StartBillingService.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            UnRegisterEvents();
            ServicesContainer.GoogleBillingService.EndBillingService();
            ServicesContainer.GoogleBillingService.BillingServiceConnnected -= GoogleBillingService_BillingServiceConnnected;
            ServicesContainer.GoogleBillingService.SkuDetailsLoaded -= GoogleBillingService_SkuDetailsLoaded;
            ServicesContainer.GoogleBillingService.TransactionCompleted -= GoogleBillingService_TransactionCompleted;
        }

        #region Register/UnRegister events

        /// <summary>
        /// Register the events associated with the dialog fragments and buttons on current screen
        /// </summary>
        private void RegisterEvents()
        {
            // Register the events here
            settingsOptionsAdapter.ItemClick += SettingsOptionsAdapter_ItemClick;
            UpgradeDialog.OnUpgradeButtClicked += UpgradeDialog_UpgradeButtClicked;
            scanLocationOptionsDialog.ItemClick += ScanLocationOptionsDialog_ItemClick;
            scanAlgoOptionsDialog.ItemClick += ScanAlgoOptionsDialog_ItemClick;
            scanExclusionOptionsDialog.ItemClick += ScanExclusionOptionsDialog_ItemClick;
            // This activity is the click listener for all three buttons, and OnClick tells them
            // apart by view id.
            backButton.SetOnClickListener(this);
            addCustomExtensionButton.SetOnClickListener(this);
            generateLogButton.SetOnClickListener(this);
        }

        /// <summary>
        /// Release events that had been registered to dialog fragments and buttons on current screen
        /// </summary>
        private void UnRegisterEvents()
        {
            //Un register the events here
            settingsOptionsAdapter.ItemClick -= SettingsOptionsAdapter_ItemClick;
            UpgradeDialog.OnUpgradeButtClicked -= UpgradeDialog_UpgradeButtClicked;
            scanLocationOptionsDialog.ItemClick -= ScanLocationOptionsDialog_ItemClick;
            scanAlgoOptionsDialog.ItemClick -= ScanAlgoOptionsDialog_ItemClick;
            scanExclusionOptionsDialog.ItemClick -= ScanExclusionOptionsDialog_ItemClick;
            // Passing null removes this activity as listener until OnStart sets it again.
            backButton.SetOnClickListener(null);
            addCustomExtensionButton.SetOnClickListener(null);
            generateLogButton.SetOnClickListener(null);
        }
        #endregion

        /// <summary>
        /// Used to Register all controls used in SettingsActivity here
        /// </summary>
        private void RegisterControls()
        {
            //Register all the views here
            backButton = FindViewById<ImageButton>(Resource.Id.bt_back);
            addCustomExtensionButton = FindViewById<RelativeLayout>(Resource.Id.bt_add_extension);
            generateLogButton = FindViewById<LinearLayout>(Resource.Id.bt_generate_log);
            settingsOptionsAdapter = new SettingsOptionsAdapter(this);
            // A single-column grid, which lays the rows out like a vertical list.
            layoutManager = new GridLayoutManager(this, 1);
            SettingsOptionsRecyclerView = FindViewById<RecyclerView>(Resource.Id.rv_settings);
            SettingsOptionsRecyclerView.SetLayoutManager(layoutManager);
            SettingsOptionsRecyclerView.SetAdapter(settingsOptionsAdapter);
        }

        /// <summary>
        /// Initialize core logic for current screen
        /// </summary>
        private void InitializeCoreData()
        {
            // Do all core business processing here
            LoadArrayData();
            // LoadArrayData must run first, because the three scan loaders below index the arrays
            // it fills.
            CheckSDCardSupport();
            LoadDupesAutoSelectionPreference();
            LoadDeletionPromptPreference();
            LoadScanLocationPreferences();
            LoadScanAlgorithmPreference();
            LoadFileSizeExclusionPreference();
        }

        /// <summary>
        /// Load required array data sources present in string file
        /// </summary>
        private void LoadArrayData()
        {
            // A major version above 10 picks one location array and earlier versions the other.
            // Both are indexed by StorageSelection values, so each must cover every value that can
            // be stored.
            if (DeviceInfo.Version.Major > 10)
                scanLocationOptions = Resources.GetStringArray(Resource.Array.scan_locations);
            else
                scanLocationOptions = Resources.GetStringArray(Resource.Array.scan_locations_before_Q);

            // Each option's Id is its array index, and ScanLocationOptionsDialog_ItemClick casts
            // that Id to StorageSelection. The array order must therefore follow that enum; for
            // example, the entry at index 1 selects value 1.
            for (int i = 0; i < scanLocationOptions.Length; i++)
            {
                SettingsOptionsModel option = new SettingsOptionsModel()
                {
                    Id = i,
                    OptionTitle = scanLocationOptions[i]
                };
                scanLocationOptionsMenu.Add(option);
            }

            scanLocationOptionsDialog = new SelectDialogFragment(scanLocationOptionsMenu);

            scanAlgorithmOptions = Resources.GetStringArray(Resource.Array.scan_algorithms);

            // Same index-as-Id scheme; here the Id becomes a ScanAlgorithmType.
            for (int i = 0; i < scanAlgorithmOptions.Length; i++)
            {
                SettingsOptionsModel option = new SettingsOptionsModel()
                {
                    Id = i,
                    OptionTitle = scanAlgorithmOptions[i]
                };
                scanAlgorithmOptionsMenu.Add(option);
            }

            scanAlgoOptionsDialog = new SelectDialogFragment(scanAlgorithmOptionsMenu);

            scanExclusionFilterOptions = Resources.GetStringArray(Resource.Array.exclude_file_size_options);

            // Same scheme; here the Id becomes a FileSizeExclusionType.
            for (int i = 0; i < scanExclusionFilterOptions.Length; i++)
            {
                SettingsOptionsModel option = new SettingsOptionsModel()
                {
                    Id = i,
                    OptionTitle = scanExclusionFilterOptions[i]
                };
                scanExclusionFilterMenu.Add(option);
            }

            scanExclusionOptionsDialog = new SelectDialogFragment(scanExclusionFilterMenu);

            List<BenefitsModel> benefitsList = new List<BenefitsModel>();
            // Every benefit line gets the same green check icon in the upgrade dialog.
            string[] benefitsArray = Resources.GetStringArray(Resource.Array.upgrade_benifits);
            foreach (var benefit in benefitsArray)
            {
                BenefitsModel item = new BenefitsModel()
                {
                    CheckIconImage = Resource.Drawable.check_green,
                    Title = benefit
                };
                benefitsList.Add(item);
            }

            // Both dialogs are built once here and reused for every show.
            UpgradeDialog = new UpgradeDialogFragment(benefitsList);
            customExtensionAddDialog = new CustomExtensionDialogFragment();
        }

        /// <summary>
        /// Check if the device has sd card or not
        /// </summary>
        private void CheckSDCardSupport()
        {
            // The array holds primary storage first and one entry per secondary volume, with null
            // for a volume that is not currently available. The flag needs at least two entries
            // and no null: [internal, card] gives true, while [internal, null] or [internal] give
            // false.
            Java.IO.File[] listOfStorageitems = GetExternalFilesDirs(null);
            //if Model shows list of external storage items then assign flag

            IsSDCardPresent = listOfStorageitems.Length >= 2 && !listOfStorageitems.Any(x => x == null);
        }

        /// <summary>
        /// Update the ui to reflect the data in dupes auto selection, is image to be shown based on the option auto image selection
        /// </summary>
        private void LoadDupesAutoSelectionPreference()
        {
            // Row 0's icon mirrors the stored preference: NotSelected shows toggle_off and any
            // other value toggle_on. No NotifyItemChanged is sent because this runs from OnCreate,
            // before the list is first laid out; a null item leaves the row untouched.
            SettingsOptionsModel? optionSettings = settingsOptionsAdapter?.GetItem(0);
            if (optionSettings != null)
            {
                optionSettings.SettingImage = CommonPageData.DuplicatesAutoSelectionPreference == CommonPageData.DuplicatesAutoSelection.NotSelected ? Resource.Drawable.toggle_off : Resource.Drawable.toggle_on;
            }
        }

        /// <summary>
        /// Update the ui to reflect the data in deletion prompt, is image to be shown based on the option show prompt
        /// </summary>
        private void LoadDeletionPromptPreference()
        {
            // Same for row 1: NoPrompt shows toggle_off and any other value toggle_on.
            SettingsOptionsModel? optionSettings = settingsOptionsAdapter?.GetItem(1);
            if (optionSettings != null)
            {
                optionSettings.SettingImage = CommonPageData.FilesDeletionPromptPreference == CommonPageData.FilesDeletionPrompt.NoPrompt ? Resource.Drawable.toggle_off : Resource.Drawable.toggle_on;
            }
        }

        /// <summary>
        /// Update the ui to reflect the preference user selected for scan location
        /// </summary>
        private void LoadScanLocationPreferences()
        {
            // Without a license the row shows internal storage whatever is stored. With one, the
            // stored value's integer picks the title; for example, value 1 shows
            // scanLocationOptions[1]. The value must be below the array length or the lookup
            // throws.
            int locationPreferenceId = (int)CommonPageData.StorageSelection.InternalStorage;
            //if user has license purchased then only any other storage selection allowed
            if (CommonPageData.IsAnyLicensePurchased)
                locationPreferenceId = (int)CommonPageData.StorageSelected;

            string locationPreference = scanLocationOptions[locationPreferenceId];

            settingsOptionsAdapter.SettingsOptionsList[2].OptionTitle = locationPreference;
        }

        /// <summary>
        /// Update the ui to reflect the scan algorithm selected by user
        /// </summary>
        private void LoadScanAlgorithmPreference()
        {
            // Same rule for row 3: unlicensed users see SameContentAlgo's title regardless of the
            // stored value.
            int preference = (int)CommonPageData.ScanAlgorithmType.SameContentAlgo;
            //if user has purchased license then only allow other selection
            if (IsAnyLicensePurchased)
                preference = (int)DuplicateScanAlgorithmType;

            string scanAlgorithPreference = scanAlgorithmOptions[preference];

            settingsOptionsAdapter.SettingsOptionsList[3].OptionTitle = scanAlgorithPreference;
        }

        /// <summary>
        /// Update the ui with the file size exclusion preference user has selected in exclude file size
        /// </summary>
        private void LoadFileSizeExclusionPreference()
        {
            // Row 4 shows None's title unless a license is owned.
            int optionSelectedId = (int)CommonPageData.FileSizeExclusionType.None;
            //if user has purchased license then only allow other selection
            if (IsAnyLicensePurchased)
                optionSelectedId = (int)CommonPageData.ExcludedFileSizeType;

            string userPreference = scanExclusionFilterOptions[optionSelectedId];

            settingsOptionsAdapter.SettingsOptionsList[4].OptionTitle = userPreference;
        }

        /// <summary>
        /// Handle the item clicks from the Settings options adapter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SettingsOptionsAdapter_ItemClick(object sender, SettingsAdapterClickEventArgs e)
        {
            // The position from the adapter event is both the row number and the switch key below.
            int selectedIndex = e.Position;

            SettingsOptionsModel? item = settingsOptionsAdapter?.GetItem(selectedIndex);
            if (item != null)
            {
                // Positions outside 0 to 4 fall through with no action.
                switch (selectedIndex)
                {
                    case 0:
                        DupesAutoSelectPreference_CheckedChange(item, selectedIndex);
                        break;

                    case 1:
                        DeletionPromptPreference_CheckedChange(item, selectedIndex);
                        break;

                    case 2:
                        // Showing a DialogFragment after state is saved throws, and a finishing or
                        // destroyed activity cannot host it, so the click is dropped.
                        if (SupportFragmentManager.IsStateSaved || IsFinishing || IsDestroyed)
                            return;

                        // The picker is a single reused instance, so a second tap while it is open
                        // would try to add it twice.
                        if (scanLocationOptionsDialog.IsAdded)
                            return;

                        scanLocationOptionsDialog.Show(SupportFragmentManager, scanLocationOptionsDialog.Tag);
                        break;

                    case 3:
                        if (SupportFragmentManager.IsStateSaved || IsFinishing || IsDestroyed)
                            return;

                        if (scanAlgoOptionsDialog.IsAdded)
                            return;

                        scanAlgoOptionsDialog.Show(SupportFragmentManager, scanAlgoOptionsDialog.Tag);
                        break;

                    case 4:
                        if (SupportFragmentManager.IsStateSaved || IsFinishing || IsDestroyed)
                            return;

                        if (scanExclusionOptionsDialog.IsAdded)
                            return;

                        scanExclusionOptionsDialog.Show(SupportFragmentManager, scanExclusionOptionsDialog.Tag);
                        break;
                }
            }
        }

        /// <summary>
        /// Update Dupes pre selection status in setting options list
        /// </summary>
        /// <param name="item"></param>
        /// <param name="index"></param>
        private void DupesAutoSelectPreference_CheckedChange(SettingsOptionsModel item, int index)
        {
            // The icon is the toggle's state: it flips first, and the stored preference is then
            // derived from the new icon. For example, toggle_on becomes toggle_off and the
            // preference becomes NotSelected.
            item.SettingImage = item.SettingImage == Resource.Drawable.toggle_on ? Resource.Drawable.toggle_off : Resource.Drawable.toggle_on;
            settingsOptionsAdapter.NotifyItemChanged(index);
            CommonPageData.DuplicatesAutoSelectionPreference = item.SettingImage == Resource.Drawable.toggle_off ? CommonPageData.DuplicatesAutoSelection.NotSelected : CommonPageData.DuplicatesAutoSelection.Selected;
        }

        /// <summary>
        /// Update deleteion prompt status in application data
        /// </summary>
        /// <param name="item"></param>
        /// <param name="index"></param>
        private void DeletionPromptPreference_CheckedChange(SettingsOptionsModel item, int index)
        {
            // Same flip-then-derive order: toggle_off maps to NoPrompt and toggle_on to Prompt.
            item.SettingImage = item.SettingImage == Resource.Drawable.toggle_on ? Resource.Drawable.toggle_off : Resource.Drawable.toggle_on;
            settingsOptionsAdapter.NotifyItemChanged(index);
            CommonPageData.FilesDeletionPromptPreference = item.SettingImage == Resource.Drawable.toggle_off ? CommonPageData.FilesDeletionPrompt.NoPrompt : CommonPageData.FilesDeletionPrompt.Prompt;
        }

        /// <summary>
        /// Provide selection options for scanlocation options and show pre upgrade msg on selecting premium options
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScanLocationOptionsDialog_ItemClick(object sender, object e)
        {
            // Only a SettingsOptionsModel payload is handled; anything else is ignored.
            if (e is SettingsOptionsModel location)
            {
                //if user has premium plan then the value will be selected otherwise prompt user to purchase plan
                if (CommonPageData.IsAnyLicensePurchased)
                {
                    // && binds tighter than ||, so this reads: no SD card, and the pick is SDCard
                    // or AllStorage. The stored choice then falls back to internal storage and the
                    // row title is left unchanged.
                    if (!IsSDCardPresent && location.Id == (int)CommonPageData.StorageSelection.SDCard || !IsSDCardPresent
                        && location.Id == (int)CommonPageData.StorageSelection.AllStorage)
                    {
                        CommonPageData.StorageSelected = CommonPageData.StorageSelection.InternalStorage;
                        string simpleMsgTitle = Resources.GetText(Resource.String.nosdcardfoundmsg) ?? "";
                        string simpleMsgBody = Resources.GetText(Resource.String.nosdcardfoundbody) ?? "";
                        ShowSimpleDialog(simpleMsgTitle, simpleMsgBody);
                    }
                    else
                    {
                        // The list Id is cast straight to the enum, relying on the array order set
                        // up in LoadArrayData.
                        CommonPageData.StorageSelected = (CommonPageData.StorageSelection)location.Id;
                        settingsOptionsAdapter.SettingsOptionsList[2].OptionTitle = location.OptionTitle;
                        settingsOptionsAdapter.NotifyItemChanged(2);
                    }
                }
                else
                {
                    // An unlicensed pick is discarded, and the stored value is reset to the
                    // default that LoadScanLocationPreferences shows.
                    CommonPageData.StorageSelected = CommonPageData.StorageSelection.InternalStorage;
                    PromptLicensePurchase();
                }
            }
        }

        /// <summary>
        /// If user has permission to the item selected then only allow it else show pre upgrade msg
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScanAlgoOptionsDialog_ItemClick(object sender, object e)
        {
            if (e is SettingsOptionsModel scanAlgo)
            {
                if (CommonPageData.IsAnyLicensePurchased)
                {
                    // The Id is cast to ScanAlgorithmType, and row 3 is redrawn with the picked
                    // title.
                    CommonPageData.DuplicateScanAlgorithmType = (CommonPageData.ScanAlgorithmType)scanAlgo.Id;
                    settingsOptionsAdapter.SettingsOptionsList[3].OptionTitle = scanAlgo.OptionTitle;
                    settingsOptionsAdapter.NotifyItemChanged(3);
                }
                else
                {
                    // Reset to the same default that LoadScanAlgorithmPreference shows without a
                    // license.
                    CommonPageData.DuplicateScanAlgorithmType = CommonPageData.ScanAlgorithmType.SameContentAlgo;
                    PromptLicensePurchase();
                }
            }
        }

        /// <summary>
        /// If user has permission to the item selected then only allow it else show pre upgrade msg
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScanExclusionOptionsDialog_ItemClick(object sender, object e)
        {
            if (e is SettingsOptionsModel exclusion)
            {
                if (CommonPageData.IsAnyLicensePurchased)
                {
                    // The Id is cast to FileSizeExclusionType, and row 4 is redrawn with the
                    // picked title.
                    CommonPageData.ExcludedFileSizeType = (CommonPageData.FileSizeExclusionType)exclusion.Id;
                    settingsOptionsAdapter.SettingsOptionsList[4].OptionTitle = exclusion.OptionTitle;
                    settingsOptionsAdapter.NotifyItemChanged(4);
                }
                else
                {
                    // Reset to None, the default that LoadFileSizeExclusionPreference shows
                    // without a license.
                    CommonPageData.ExcludedFileSizeType = CommonPageData.FileSizeExclusionType.None;
                    PromptLicensePurchase();
                }
            }
        }

        private void UpgradeDialog_UpgradeButtClicked()
        {
            // First link of the purchase chain: opens a billing connection for one in-app product
            // identifier. The connection, product and transaction handlers above carry it through.
            ServicesContainer.GoogleBillingService.StartBillingService(this, new List<string>() { "dc_prime_one_time_purchase" }, BillingClient.SkuType.Inapp);
        }

        #region Application specific Methods
        /// <summary>
        /// Prompt user to premium plans if they not purchased premium license
        /// </summary>
        private void PromptLicensePurchase()
        {
            // Every caller gets this reset, including the algorithm, exclusion and
            // custom-extension paths.
            CommonPageData.StorageSelected = CommonPageData.StorageSelection.InternalStorage;
            ShowPreUpgradeMsg();
        }

        /// <summary>
        /// Shows Pre Upgrade message to the user to push up for buying premium plans
        /// </summary>
        private void ShowPreUpgradeMsg()
        {
            // Missing strings fall back to empty text.
            string msgTitle = Resources.GetText(Resource.String.preuprgadetitle) ?? "";
            string msgBody = Resources.GetText(Resource.String.preupgradebody) ?? "";
            string? positiveupgradeBtnText = Resources.GetText(Resource.String.upgradebutttext);

            AlertDialog? dialogCreated = null;
            AlertDialogBuilder dialogBuilder = new AlertDialogBuilder(this);
            dialogBuilder.SetTitle(msgTitle ?? "");
            dialogBuilder.SetMessage(msgBody ?? "");
            dialogBuilder.SetCancelable(true);
            // The positive button closes the prompt and opens the upgrade fragment, whose upgrade
            // button leads to UpgradeDialog_UpgradeButtClicked.
            dialogBuilder.SetPositiveButton(positiveupgradeBtnText ?? "", (senderAlert, args) =>
            {
                dialogCreated?.Dismiss();
                UpgradeDialog.Show(SupportFragmentManager, UpgradeDialog.Tag);
            });
            dialogCreated = dialogBuilder.Create();
            dialogBuilder.Show();
        }

        /// <summary>
        /// Show simple error dialog with ok text
        /// </summary>
        /// <param name="msg_title"></param>
        /// <param name="msg_body"></param>
        private void ShowSimpleDialog(string msg_title, string msg_body)
        {
            string okText = Resources.GetText(Resource.String.okButtText);

            AlertDialogBuilder alert = new AlertDialogBuilder(this);
            alert.SetTitle(msg_title ?? "");
            alert.SetMessage(msg_body ?? "");
            // Empty handler: the button's only effect is the dialog's automatic dismissal on
            // click.
            alert.SetPositiveButton(okText, (c, ev) =>
            {
            });
            alert.Create();
            alert.Show();
        }

        /// <summary>
        /// User has purchased the plan successfully.
        /// </summary>
        private void ShowPurchaseSuccessDialog()
        {
            string okText = Resources.GetText(Resource.String.okButtText);

            AlertDialogBuilder alert = new AlertDialogBuilder(this);
            alert.SetTitle(Resources.GetText(Resource.String.paymentresulttitlesuccess) ?? "");
            alert.SetMessage(Resources.GetText(Resource.String.paymentresulttitlemesg) ?? "");
            // Not cancelable, so the user must press OK, which also opens a web page through
            // ACTION_VIEW.
            alert.SetCancelable(false);
            alert.SetPositiveButton(okText, (c, ev) =>
            {
                Intent intent = new Intent(Intent.ActionView);
                intent.SetData(Android.Net.Uri.Parse("https://support.example/kb/article/13/scan-for-duplicates"));
                StartActivity(intent);
            });
            alert.Create();
            alert.Show();
        }
        #endregion Application specific Methods

        public void OnClick(View? v)
        {
            // Back closes the activity.
            if (v?.Id == backButton.Id)
                Finish();
            else if(v.Id == addCustomExtensionButton.Id)
            {
                // Adding custom extensions requires a license. Otherwise the upgrade prompt is
                // shown, which also resets the stored scan location.
                if (CommonPageData.IsAnyLicensePurchased)
                {
                    // Same guards as the picker rows: no show after state save, while finishing or
                    // destroyed, or when already added.
                    if (SupportFragmentManager.IsStateSaved || IsFinishing || IsDestroyed)
                        return;

                    if (customExtensionAddDialog.IsAdded)
                        return;

                    customExtensionAddDialog.Show(SupportFragmentManager, customExtensionAddDialog.Tag);
                }
                else
                    PromptLicensePurchase();
            }
            else if(v.Id == generateLogButton.Id)
            {
                ExportLogs();
            }

        }

        private void ExportLogs()
        {
            try
            {
                // The logger is closed so the file is flushed, then configured again on the same
                // path so logging continues after the export.
                LoggerUtility.CloseLogger(); // Ensure the log file is flushed and not locked

                LoggerUtility.ConfigureLogger(FileUtility.LogFilePath);

                // If the file is missing there is nothing to save: the user gets a toast and no
                // picker opens.
                if (!File.Exists(FileUtility.LogFilePath))
                {
                    Toast.MakeText(this, "Log file not found.", ToastLength.Short).Show();
                    return;
                }

                // Asks the system picker for a plain-text destination, suggesting the log name
                // plus the current day-month-year. The chosen location comes back in
                // OnActivityResult.
                var intent = new Intent(Intent.ActionCreateDocument)
                    .AddCategory(Intent.CategoryOpenable)
                    .SetType("text/plain")
                    .PutExtra(Intent.ExtraTitle, $"{Constants.LOG_FILE_NAME}_{DateTime.Now:dd-MM-yyyy}.txt");

                StartActivityForResult(intent, SAVE_LOG_REQUEST_CODE);
            }
            catch (Exception ex)
            {
                // Any failure while preparing is logged and reported by toast; nothing propagates.
                Serilog.Log.Error(ex, "Failed log export.");
                Toast.MakeText(this, "Error preparing log file.", ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// async void lets the override await the file copy, and exceptions inside are caught below
        /// so none escape. Only the save-log request with an OK result is handled; a cancelled
        /// picker does nothing.
        /// </summary>
        protected override async void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (requestCode == SAVE_LOG_REQUEST_CODE && resultCode == Result.Ok)
            {
                if (data?.Data != null)
                {
                    var uri = data.Data;

                    try
                    {
                        // Reads the whole log into memory and writes it to the picked document.
                        // Disposing the stream closes it before the success toast appears.
                        using (var outputStream = ContentResolver.OpenOutputStream(uri))
                        {
                            byte[] fileBytes = await File.ReadAllBytesAsync(FileUtility.LogFilePath);
                            await outputStream.WriteAsync(fileBytes, 0, fileBytes.Length);
                        }

                        Toast.MakeText(this, "Log file saved successfully.", ToastLength.Long).Show();
                    }
                    catch (Exception ex)
                    {
                        Serilog.Log.Error(ex, "Failed to save log file to the selected location.");
                        Toast.MakeText(this, "Error saving log file.", ToastLength.Short).Show();
                    }
                }
            }
        }


    }
}
