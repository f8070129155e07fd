/*
 * Runs one duplicate-file scan screen on Android. It checks storage access, works out which
 * storage root or picked folder to read, collects file paths, groups them with the configured
 * algorithm, and lists the groups so the user can select and delete files. Control starts in
 * OnCreate with CheckStoragePermissions and reaches InitializeCoreData. From there it either scans
 * at once or opens the folder picker, whose answer returns through OnActivityResult into the
 * Process*Selection methods, which confirm or work out the scan root before calling ScanFiles.
 * ScanFiles fills DupeFilesList, and ShowFinalResults binds it to a new DuplicateFilesAdapter; the
 * select and sort dialogs, checkboxes and delete path then change DupeFilesList and adjust the
 * running DupeFilesTotalSize to follow the checked rows. Sorting, selection filters and deletions
 * above a size limit are gated on CommonPageData.IsAnyLicensePurchased, whose purchase flow runs
 * through the billing events wired in OnStart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.BillingClient.Api;
using Android.Content;
using Android.Content.PM;
using Android.Media;
using Android.OS;
using Android.OS.Storage;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.DocumentFile.Provider;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using DCAndroid.Data.Models;
using TelveZa.Adapters;
using TelveZa.CustomControls;
using TelveZa.DataLayer;
using TelveZa.Factory;
using TelveZa.Fragments;
using TelveZa.Models;
using TelveZa.ScanUtilities;
using TelveZa.Utilities;
using Google.Android.Material.ProgressIndicator;
using Plugin.Permissions;
using Serilog;
using Xamarin.Essentials;
using static Android.Views.View;
using static TelveZa.DataLayer.CommonPageData;

namespace TelveZa.Activities
{
    /// <summary>
    /// Declaring Orientation and ScreenSize changes as handled keeps the same activity instance on
    /// rotation, so the scan state in fields, the progress handlers and any pending picker or
    /// permission flow are not lost to a recreate.
    /// </summary>
    [Activity(ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ScannerPageActivity : FilesScanner, IOnClickListener
    {
        //Member Vars
        TextView deleteFileSizeTextView, DupesCountTextView, analyzingText, progressPercentageText;
        RelativeLayout DeleteButton;
        FiltersButton sortFilterButton, selectFilterButton;
        ImageButton backButton;
        AndroidX.RecyclerView.Widget.RecyclerView DupesRecyclerView;
        DuplicateFilesAdapter DupesAdapter;
        CustomCircularProgressBar percentageProgressIndicator;
        CircularProgressIndicator analyzingIndicator;
        RelativeLayout progressControlsView, rootLayout;
        LinearLayout duplicatesView, sortFiltersLayoutView;
        /// <summary>
        /// Tree URI of a custom folder that lies on the SD card. Only ProcessCustomFolderInSDCard
        /// sets it, and InitializeCoreData resets it to null. When it is non-null,
        /// DeleteSDCardFiles builds document URIs under it instead of under SDCardPath.
        /// </summary>
        Android.Net.Uri CustomFolder;
        /// <summary>
        /// True when the picked custom folder is on the SD card; DeleteSelectedDuplicates then
        /// deletes through the document tree rather than by file path.
        /// </summary>
        bool isCustomFolderInSDCard;
        /// <summary>
        /// Document tree for the registered SD card URI, rebuilt whenever SDCardPath is read back
        /// from the SDCardStore preferences or written to them.
        /// </summary>
        DocumentFile SDCardLocator;
        List<SelectFilterModel> selectFilterOptions;
        SelectFilterDialogFragment selectFilterDialog;
        SortFilterDialogFragment sortFilterDialog;
        /// <summary>
        /// SDCardPath holds the persisted SD card tree URI string. SelectedStoragePath is the
        /// file-system path ScanFiles reads unless StorageSelected is InternalPlusSDCard.
        /// UsbIdentifier and UsbRootPath come from GetUSBIdentifier or from the volume prefix of
        /// the picked URI.
        /// </summary>
        string YesText, NoText, SDCardPath, SelectedStoragePath, UsbIdentifier, UsbRootPath;
        /// <summary>
        /// Scanned in addition to SelectedStoragePath for ParallelStorage, and used as the root for
        /// picked folders whose volume prefix is parallel.
        /// </summary>
        const string ParallelStoragePath = "/storage/emulated/999";
        /// <summary>
        /// STORAGE_PERMISSION_ID pairs RequestPermissions with OnRequestPermissionsResult, and
        /// MANAGE_ALL_FILES_PERMISSION_ID pairs the settings screen with OnActivityResult. The
        /// folder picker uses the literal request code 1.
        /// </summary>
        const int STORAGE_PERMISSION_ID = 88;
        const int MANAGE_ALL_FILES_PERMISSION_ID = 9;
        /// <summary>
        /// Volume name of the removable card, taken from the app's second external files directory.
        /// Stored SD card URIs and document IDs are matched against it.
        /// </summary>
        string SDCardIdentifier;
        /// <summary>
        /// Matched against the string form of each StorageVolume to tell an SD card apart from a
        /// USB drive.
        /// </summary>
        const string SDCardVolume = "SD card";
        /// <summary>
        /// Null unless the launching intent carried a ScanType extra that parses to an EventType;
        /// ScanFiles sends a scan summary only when it is set.
        /// </summary>
        CommonPageData.EventType? ScanEventType;

        // Progress Reporting
        IProgress<int> progressHandler;
        /// <summary>
        /// progressHandler is created in ShowProcessingPhase and reused by both delete loops.
        /// fileScanProgressHandler is created in ShowAnalysisPhase and passed on by GetFilePaths.
        /// Each scan replaces both.
        /// </summary>
        IProgress<string> fileScanProgressHandler;
        /// <summary>
        /// Order matters here. RegisterControls binds the views and builds the filter dialogs
        /// before OnStart subscribes to them, and the permission check that starts the whole scan
        /// runs last.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SupportActionBar.Hide();
            SetContentView(Resource.Layout.ScannerPageLayout);

            StrictMode.SetVmPolicy(new StrictMode.VmPolicy.Builder().Build());
            // These handlers only log. OnDestroy removes them again, so a finished activity does
            // not stay referenced by the static events.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
            AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironmentOnUnhandledExceptionRaiser;
            TaskScheduler.UnobservedTaskException += TaskSchedulerOnUnobservedTaskException;

            RegisterControls();
            // A missing or unknown ScanType extra leaves ScanEventType null, which suppresses both
            // this click event and the scan summary sent by ScanFiles.
            if (Enum.TryParse(Intent.GetStringExtra("ScanType"), out CommonPageData.EventType scanEventType))
            {
                ScanEventType = scanEventType;
                DCAnalytics.SendClickEvent(scanEventType);
            }
            CheckStoragePermissions();
        }


        private void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            var exception = e.ExceptionObject as Exception;
            Log.Error("Error message: " + exception.Message);
            Log.Error("StackTrace: " + exception.StackTrace);
        }

        private void AndroidEnvironmentOnUnhandledExceptionRaiser(object sender, RaiseThrowableEventArgs e)
        {
            // Handled is left false, so the throwable is only logged and then goes on to the
            // runtime's normal handling.
            Log.Error("[AndroidEnv] Error message: " + e.Exception?.Message);
            Log.Error("[AndroidEnv] StackTrace: " + e.Exception?.StackTrace);
        }

        private void TaskSchedulerOnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            Log.Error("[TaskScheduler] Error message: " + e.Exception?.Message);
            Log.Error("[TaskScheduler] StackTrace: " + e.Exception?.StackTrace);
            // Marks the task exception as observed once it has been logged.
            e.SetObserved();
        }

        /// <summary>
        /// Listeners and billing events are attached for each visible period and detached in
        /// OnStop, so handlers are not added twice when the activity restarts.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            RegisterEvents();
            ServicesContainer.GoogleBillingService.BillingServiceConnnected += GoogleBillingService_BillingServiceConnnected;
            ServicesContainer.GoogleBillingService.SkuDetailsLoaded += GoogleBillingService_SkuDetailsLoaded;
            ServicesContainer.GoogleBillingService.TransactionCompleted += GoogleBillingService_TransactionCompleted;
        }

        protected override void OnStop()
        {
            base.OnStop();
            UnRegisterEvents();
            // Ends the billing connection that ShowUpgradeRequiredMsg started; a new purchase
            // attempt starts a fresh one.
            ServicesContainer.GoogleBillingService.EndBillingService();
            ServicesContainer.GoogleBillingService.BillingServiceConnnected -= GoogleBillingService_BillingServiceConnnected;
            ServicesContainer.GoogleBillingService.SkuDetailsLoaded -= GoogleBillingService_SkuDetailsLoaded;
            ServicesContainer.GoogleBillingService.TransactionCompleted -= GoogleBillingService_TransactionCompleted;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            AppDomain.CurrentDomain.UnhandledException -= CurrentDomainOnUnhandledException;
            AndroidEnvironment.UnhandledExceptionRaiser -= AndroidEnvironmentOnUnhandledExceptionRaiser;
            TaskScheduler.UnobservedTaskException -= TaskSchedulerOnUnobservedTaskException;
        }

        /// <summary>
        /// Last step of the purchase chain. The flag is set first, on whatever thread raised the
        /// event, and the dialog is then shown on the UI thread.
        /// </summary>
        private void GoogleBillingService_TransactionCompleted(object sender, BillingResult e)
        {
            CommonPageData.IsAnyLicensePurchased = true;
            RunOnUiThread(() =>
            {
                ShowPurchaseSuccessDialog();
            });
        }

        /// <summary>
        /// Second step of the purchase chain: once product details have loaded, the purchase screen
        /// for the current product opens with this activity as host.
        /// </summary>
        private void GoogleBillingService_SkuDetailsLoaded(object sender, IList<SkuDetails> skuDetails)
        {
            ServicesContainer.GoogleBillingService.PurchaseCurrentProduct(this);
        }

        /// <summary>
        /// First step after StartBillingService connects. Nothing happens if the client is not
        /// ready; otherwise the sku type given to StartBillingService decides between one-time and
        /// subscription products. ShowUpgradeRequiredMsg passes Inapp.
        /// </summary>
        private void GoogleBillingService_BillingServiceConnnected(object sender, (BillingClient billingClinet, string skuType) e)
        {
            if (e.billingClinet.IsReady)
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

        /// <summary>
        /// Binds views, sets the filter button labels, and hides the delete button and filter bar
        /// until ShowFinalResults reveals them. LoadArrayData runs here so the dialogs exist before
        /// RegisterEvents subscribes to them in OnStart.
        /// </summary>
        private void RegisterControls()
        {
            DupesRecyclerView = FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.DupesRecyclerView);
            DupesRecyclerView.SetLayoutManager(new LinearLayoutManager(this));
            sortFiltersLayoutView = FindViewById<LinearLayout>(Resource.Id.sortFiltersLayout);
            deleteFileSizeTextView = FindViewById<TextView>(Resource.Id.deleteFileSizeTextView);
            DupesCountTextView = FindViewById<TextView>(Resource.Id.DupesCountTextView);
            backButton = FindViewById<ImageButton>(Resource.Id.backButton);
            var select_filter_text = Resources.GetText(Resource.String.select_filter);
            var sort_filter_text = Resources.GetText(Resource.String.sort_filter);
            selectFilterButton = FindViewById<FiltersButton>(Resource.Id.selectFilterButton);
            selectFilterButton.SetText(select_filter_text);
            sortFilterButton = FindViewById<FiltersButton>(Resource.Id.sortFilterButton);
            sortFilterButton.SetText(sort_filter_text);
            DeleteButton = FindViewById<RelativeLayout>(Resource.Id.DeleteButton);
            analyzingIndicator = FindViewById<CircularProgressIndicator>(Resource.Id.analyzingIndicator);
            percentageProgressIndicator = FindViewById<CustomCircularProgressBar>(Resource.Id.percentageIndicator);
            analyzingText = FindViewById<TextView>(Resource.Id.analyzingText);
            progressPercentageText = FindViewById<TextView>(Resource.Id.progressPercentageText);
            progressControlsView = FindViewById<RelativeLayout>(Resource.Id.progressControlsView);
            rootLayout = FindViewById<RelativeLayout>(Resource.Id.rootLayout);
            duplicatesView = FindViewById<LinearLayout>(Resource.Id.duplicatesView);

            DeleteButton.Visibility = ViewStates.Invisible;
            sortFiltersLayoutView.Visibility = ViewStates.Invisible;

            LoadArrayData();
        }

        private void RegisterEvents()
        {
            DeleteButton.Click += DeleteButton_ClickAsync;
            selectFilterDialog.ItemClick += SelectFilterDialog_ItemClick;
            sortFilterDialog.ItemClick += SortFilterDialog_ItemClick;
            backButton.SetOnClickListener(this);
            selectFilterButton.SetOnClickListener(this);
            sortFilterButton.SetOnClickListener(this);
        }

        private void UnRegisterEvents()
        {
            DeleteButton.Click -= DeleteButton_ClickAsync;
            selectFilterDialog.ItemClick -= SelectFilterDialog_ItemClick;
            sortFilterDialog.ItemClick -= SortFilterDialog_ItemClick;
            backButton.SetOnClickListener(null);
            selectFilterButton.SetOnClickListener(null);
            sortFilterButton.SetOnClickListener(null);
        }

        /// <summary>
        /// Re-orders the existing results without rescanning. It reloads the stored file models,
        /// groups them again with the service that matches the current algorithm's key type, sorts
        /// them and rebuilds DupeFilesList. Default and SameSizeAlgo group on long keys and every
        /// other algorithm on string keys. The auto-selection preference decides whether rows come
        /// back checked.
        /// </summary>
        async private void SortFilterDialog_ItemClick(object sender, SortFilterModel e)
        {
            if (e == null)
                return;

            // Unlicensed users get the upgrade dialog instead of a sort, and the current list
            // stays as it is.
            if (!CommonPageData.IsAnyLicensePurchased)
            {
                var no_purchase_msg = Resources.GetText(Resource.String.no_purchase_message);
                ShowUpgradeRequiredMsg(no_purchase_msg);
                return;
            }

            // Shows only the indeterminate spinner, because no percentage is reported while
            // sorting. ShowFinalResults later hides the progress view and re-enables rootLayout.
            RunOnUiThread(() =>
            {
                rootLayout.Enabled = false;
                percentageProgressIndicator.Visibility = ViewStates.Invisible;
                progressPercentageText.Visibility = ViewStates.Invisible;
                analyzingText.Visibility = ViewStates.Invisible;
                progressControlsView.Visibility = ViewStates.Visible;
                analyzingIndicator.Visibility = ViewStates.Visible;
            });

            await Task.Run(async () =>
            {
                // The list is replaced before grouping. If FieldType matches none of the cases
                // below, DupeFilesList stays empty and ShowFinalResults shows zero results.
                DupeFilesList = new List<DuplicateItemModel>();
                var sortCategory = e;

                // Every case has the same shape: the direction picks the ascending or descending
                // sort method, and the algorithm picks long or string keys.
                switch (sortCategory.FieldType)
                {
                    case SortFieldType.Size:
                        if (sortCategory.Type == SortByType.Ascending)
                        {
                            if (CommonPageData.DuplicateScanAlgorithmType == ScanAlgorithmType.Default || CommonPageData.DuplicateScanAlgorithmType == ScanAlgorithmType.SameSizeAlgo)
                            {
                                var grouping_service = FileUtility.GetDuplicatesGroupingService<long>(CommonPageData.DuplicateScanAlgorithmType);
                                // Groups are built from the file models FileStorageContextService
                                // holds since the last scan. The delete loops remove the record of
                                // each deleted file, so deleted files do not reappear here.
                                var groups = grouping_service.GetSortedGroupsBySize(await ServicesContainer.FileStorageContextService.GetFileContentModels());
                                if (CommonPageData.DuplicatesAutoSelectionPreference == DuplicatesAutoSelection.Default)
                                    await AggregateResults(groups);
                                else
                                    await AggregateResultsUnChecked(groups);
                            }
                            else
                            {
                                var grouping_service = FileUtility.GetDuplicatesGroupingService<string>(CommonPageData.DuplicateScanAlgorithmType);
                                var groups = grouping_service.GetSortedGroupsBySize(await ServicesContainer.FileStorageContextService.GetFileContentModels());
                                if (CommonPageData.DuplicatesAutoSelectionPreference == DuplicatesAutoSelection.Default)
                                    await AggregateResults(groups);
                                else
                                    await AggregateResultsUnChecked(groups);
                            }
                        }
                        else
                        {
                            if (CommonPageData.DuplicateScanAlgorithmType == ScanAlgorithmType.Default || CommonPageData.DuplicateScanAlgorithmType == ScanAlgorithmType.SameSizeAlgo)
                            {
                                var grouping_service = FileUtility.GetDuplicatesGroupingService<long>(CommonPageData.DuplicateScanAlgorithmType);
                                var groups = grouping_service.GetSortedGroupsBySizeDescending(await ServicesContainer.FileStorageContextService.GetFileContentModels());
                                if (CommonPageData.DuplicatesAutoSelectionPreference == DuplicatesAutoSelection.Default)
                                    await AggregateResults(groups);
                                else
                                    await AggregateResultsUnChecked(groups);
                            }
                            else
                            {
                                var grouping_service = FileUtility.GetDuplicatesGroupingService<string>(CommonPageData.DuplicateScanAlgorithmType);
                                var groups = grouping_service.GetSortedGroupsBySizeDescending(await ServicesContainer.FileStorageContextService.GetFileContentModels());
                                if (CommonPageData.DuplicatesAutoSelectionPreference == DuplicatesAutoSelection.Default)
                                    await AggregateResults(groups);
                                else
                                    await AggregateResultsUnChecked(groups);
                            }

                        }
                        break;

                    case SortFieldType.NameLength:
                        if (sortCategory.Type == SortByType.Ascending)
                        {
                            if (CommonPageData.DuplicateScanAlgorithmType == ScanAlgorithmType.Default || CommonPageData.DuplicateScanAlgorithmType == ScanAlgorithmType.SameSizeAlgo)
                            {
                                var grouping_service = FileUtility.GetDuplicatesGroupingService<long>(CommonPageData.DuplicateScanAlgorithmType);
                                var groups = grouping_service.GetSortedGroupsByNameLength(await ServicesContainer.FileStorageContextService.GetFileContentModels());
                                if (CommonPageData.DuplicatesAutoSelectionPreference == DuplicatesAutoSelection.Default)
                                    await AggregateResults(groups);
                                else
                                    await AggregateResultsUnChecked(groups);
                            }
                            else
                            {
                                var grouping_service = FileUtility.GetDuplicatesGroupingService<string>(CommonPageData.DuplicateScanAlgorithmType);
                                var groups = grouping_service.GetSortedGroupsByNameLength(await ServicesContainer.FileStorageContextService.GetFileContentModels());
                                if (CommonPageData.DuplicatesAutoSelectionPreference == DuplicatesAutoSelection.Default)
                                    await AggregateResults(groups);
                                else
                                    await AggregateResultsUnChecked(groups);
                            }
                        }
                        else
                        {
                            if (CommonPageData.DuplicateScanAlgorithmType == ScanAlgorithmType.Default || CommonPageData.DuplicateScanAlgorithmType == ScanAlgorithmType.SameSizeAlgo)
                            {
                                var grouping_service = FileUtility.GetDuplicatesGroupingService<long>(CommonPageData.DuplicateScanAlgorithmType);
                                var groups = grouping_service.GetSortedGroupsByNameLengthDescending(await ServicesContainer.FileStorageContextService.GetFileContentModels());
                                if (CommonPageData.DuplicatesAutoSelectionPreference == DuplicatesAutoSelection.Default)
                                    await AggregateResults(groups);
                                else
                                    await AggregateResultsUnChecked(groups);
                            }
                            else
                            {
                                var grouping_service = FileUtility.GetDuplicatesGroupingService<string>(CommonPageData.DuplicateScanAlgorithmType);
                                var groups = grouping_service.GetSortedGroupsByNameLengthDescending(await ServicesContainer.FileStorageContextService.GetFileContentModels());
                                if (CommonPageData.DuplicatesAutoSelectionPreference == DuplicatesAutoSelection.Default)
                                    await AggregateResults(groups);
                                else
                                    await AggregateResultsUnChecked(groups);
                            }

                        }
                        break;

                    case SortFieldType.NameAlphabetical:
                        if (sortCategory.Type == SortByType.Ascending)
                        {
                            if (CommonPageData.DuplicateScanAlgorithmType == ScanAlgorithmType.Default || CommonPageData.DuplicateScanAlgorithmType == ScanAlgorithmType.SameSizeAlgo)
                            {
                                var grouping_service = FileUtility.GetDuplicatesGroupingService<long>(CommonPageData.DuplicateScanAlgorithmType);
                                var groups = grouping_service.GetSortedGroupsByName(await ServicesContainer.FileStorageContextService.GetFileContentModels());
                                if (CommonPageData.DuplicatesAutoSelectionPreference == DuplicatesAutoSelection.Default)
                                    await AggregateResults(groups);
                                else
                                    await AggregateResultsUnChecked(groups);
                            }
                            else
                            {
                                var grouping_service = FileUtility.GetDuplicatesGroupingService<string>(CommonPageData.DuplicateScanAlgorithmType);
                                var groups = grouping_service.GetSortedGroupsByName(await ServicesContainer.FileStorageContextService.GetFileContentModels());
                                if (CommonPageData.DuplicatesAutoSelectionPreference == DuplicatesAutoSelection.Default)
                                    await AggregateResults(groups);
                                else
                                    await AggregateResultsUnChecked(groups);
                            }
                        }
                        else
                        {
                            if (CommonPageData.DuplicateScanAlgorithmType == ScanAlgorithmType.Default || CommonPageData.DuplicateScanAlgorithmType == ScanAlgorithmType.SameSizeAlgo)
                            {
                                var grouping_service = FileUtility.GetDuplicatesGroupingService<long>(CommonPageData.DuplicateScanAlgorithmType);
                                var groups = grouping_service.GetSortedGroupsByNameDescending(await ServicesContainer.FileStorageContextService.GetFileContentModels());
                                if (CommonPageData.DuplicatesAutoSelectionPreference == DuplicatesAutoSelection.Default)
                                    await AggregateResults(groups);
                                else
                                    await AggregateResultsUnChecked(groups);
                            }
                            else
                            {
                                var grouping_service = FileUtility.GetDuplicatesGroupingService<string>(CommonPageData.DuplicateScanAlgorithmType);
                                var groups = grouping_service.GetSortedGroupsByNameDescending(await ServicesContainer.FileStorageContextService.GetFileContentModels());
                                if (CommonPageData.DuplicatesAutoSelectionPreference == DuplicatesAutoSelection.Default)
                                    await AggregateResults(groups);
                                else
                                    await AggregateResultsUnChecked(groups);
                            }

                        }
                        break;

                    case SortFieldType.Path:
                        if (sortCategory.Type == SortByType.Ascending)
                        {
                            if (CommonPageData.DuplicateScanAlgorithmType == ScanAlgorithmType.Default || CommonPageData.DuplicateScanAlgorithmType == ScanAlgorithmType.SameSizeAlgo)
                            {
                                var grouping_service = FileUtility.GetDuplicatesGroupingService<long>(CommonPageData.DuplicateScanAlgorithmType);
                                var groups = grouping_service.GetSortedGroupsByPath(await ServicesContainer.FileStorageContextService.GetFileContentModels());
                                if (CommonPageData.DuplicatesAutoSelectionPreference == DuplicatesAutoSelection.Default)
                                    await AggregateResults(groups);
                                else
                                    await AggregateResultsUnChecked(groups);
                            }
                            else
                            {
                                var grouping_service = FileUtility.GetDuplicatesGroupingService<string>(CommonPageData.DuplicateScanAlgorithmType);
                                var groups = grouping_service.GetSortedGroupsByPath(await ServicesContainer.FileStorageContextService.GetFileContentModels());
                                if (CommonPageData.DuplicatesAutoSelectionPreference == DuplicatesAutoSelection.Default)
                                    await AggregateResults(groups);
                                else
                                    await AggregateResultsUnChecked(groups);
                            }
                        }
                        else
                        {
                            if (CommonPageData.DuplicateScanAlgorithmType == ScanAlgorithmType.Default || CommonPageData.DuplicateScanAlgorithmType == ScanAlgorithmType.SameSizeAlgo)
                            {
                                var grouping_service = FileUtility.GetDuplicatesGroupingService<long>(CommonPageData.DuplicateScanAlgorithmType);
                                var groups = grouping_service.GetSortedGroupsByPathDescending(await ServicesContainer.FileStorageContextService.GetFileContentModels());
                                if (CommonPageData.DuplicatesAutoSelectionPreference == DuplicatesAutoSelection.Default)
                                    await AggregateResults(groups);
                                else
                                    await AggregateResultsUnChecked(groups);
                            }
                            else
                            {
                                var grouping_service = FileUtility.GetDuplicatesGroupingService<string>(CommonPageData.DuplicateScanAlgorithmType);
                                var groups = grouping_service.GetSortedGroupsByPathDescending(await ServicesContainer.FileStorageContextService.GetFileContentModels());
                                if (CommonPageData.DuplicatesAutoSelectionPreference == DuplicatesAutoSelection.Default)
                                    await AggregateResults(groups);
                                else
                                    await AggregateResultsUnChecked(groups);
                            }

                        }
                        break;

                    case SortFieldType.DateCreated:
                        // For creation date the test is on Descending: Descending sorts newest
                        // first and any other direction oldest first, whereas the other fields
                        // test for Ascending.
                        if (sortCategory.Type == SortByType.Descending)
                        {
                            if (CommonPageData.DuplicateScanAlgorithmType == ScanAlgorithmType.Default || CommonPageData.DuplicateScanAlgorithmType == ScanAlgorithmType.SameSizeAlgo)
                            {
                                var grouping_service = FileUtility.GetDuplicatesGroupingService<long>(CommonPageData.DuplicateScanAlgorithmType);
                                var groups = grouping_service.GetSortedGroupsByCreatedDateNewFirst(await ServicesContainer.FileStorageContextService.GetFileContentModels());
                                if (CommonPageData.DuplicatesAutoSelectionPreference == DuplicatesAutoSelection.Default)
                                    await AggregateResults(groups);
                                else
                                    await AggregateResultsUnChecked(groups);
                            }
                            else
                            {
                                var grouping_service = FileUtility.GetDuplicatesGroupingService<string>(CommonPageData.DuplicateScanAlgorithmType);
                                var groups = grouping_service.GetSortedGroupsByCreatedDateNewFirst(await ServicesContainer.FileStorageContextService.GetFileContentModels());
                                if (CommonPageData.DuplicatesAutoSelectionPreference == DuplicatesAutoSelection.Default)
                                    await AggregateResults(groups);
                                else
                                    await AggregateResultsUnChecked(groups);
                            }
                        }
                        else
                        {
                            if (CommonPageData.DuplicateScanAlgorithmType == ScanAlgorithmType.Default || CommonPageData.DuplicateScanAlgorithmType == ScanAlgorithmType.SameSizeAlgo)
                            {
                                var grouping_service = FileUtility.GetDuplicatesGroupingService<long>(CommonPageData.DuplicateScanAlgorithmType);
                                var groups = grouping_service.GetSortedGroupsByCreatedDateOldFirst(await ServicesContainer.FileStorageContextService.GetFileContentModels());
                                if (CommonPageData.DuplicatesAutoSelectionPreference == DuplicatesAutoSelection.Default)
                                    await AggregateResults(groups);
                                else
                                    await AggregateResultsUnChecked(groups);
                            }
                            else
                            {
                                var grouping_service = FileUtility.GetDuplicatesGroupingService<string>(CommonPageData.DuplicateScanAlgorithmType);
                                var groups = grouping_service.GetSortedGroupsByCreatedDateOldFirst(await ServicesContainer.FileStorageContextService.GetFileContentModels());
                                if (CommonPageData.DuplicatesAutoSelectionPreference == DuplicatesAutoSelection.Default)
                                    await AggregateResults(groups);
                                else
                                    await AggregateResultsUnChecked(groups);
                            }

                        }
                        break;
                }
            });


            // Runs after the background task has finished, so DupeFilesList is complete before the
            // new adapter is built.
            await ShowFinalResults();
        }

        /// <summary>
        /// Option ids are the indexes assigned in LoadArrayData from the SelectFilters array: 0
        /// selects all, 1 clears all and 2 applies SelectDupes. The license check comes before the
        /// null check, so even a null pick prompts an unlicensed user to upgrade. Unknown ids do
        /// nothing.
        /// </summary>
        private void SelectFilterDialog_ItemClick(object sender, SelectFilterModel e)
        {
            if (!CommonPageData.IsAnyLicensePurchased)
            {
                var no_purchase_msg = Resources.GetText(Resource.String.no_purchase_message);
                ShowUpgradeRequiredMsg(no_purchase_msg);
                return;
            }

            if (e != null)
            {
                switch (e.Id)
                {
                    case 0:
                        SelectAllFiles();
                        break;

                    case 1:
                        UnselectAllFiles();
                        break;

                    case 2:
                        SelectDupes();
                        break;
                }
            }
        }

        /// <summary>
        /// Only rows that were unchecked add their size, so rows already checked are not counted
        /// twice, and separator rows are never touched. Example: rows of 100 (checked) and 200
        /// (unchecked) with a total of 100 end with a total of 300.
        /// </summary>
        private void SelectAllFiles()
        {
            for (int i = 0; i < DupeFilesList.Count; i++)
            {
                var item = DupeFilesList[i];
                if (!item.IsGroupSeperatorItem)
                {
                    if (!item.CheckedState)
                    {
                        item.CheckedState = true;
                        DupeFilesTotalSize += item.Size;
                    }
                }
            }
            DupesAdapter.NotifyDataSetChanged();

            var SizeText = Resources.GetText(Resource.String.granted);
            deleteFileSizeTextView.Text = FileUtility.GetFileSizeInFormat(DupeFilesTotalSize) + " " + SizeText;
        }

        /// <summary>
        /// Clears every row's check and sets the total to zero outright rather than subtracting row
        /// sizes.
        /// </summary>
        private void UnselectAllFiles()
        {
            for (int i = 0; i < DupeFilesList.Count; i++)
            {
                var item = DupeFilesList[i];
                if (!item.IsGroupSeperatorItem)
                {
                    if (item.CheckedState)
                    {
                        item.CheckedState = false;
                    }
                }
            }

            DupeFilesTotalSize = 0L;
            DupesAdapter.NotifyDataSetChanged();

            var SizeText = Resources.GetText(Resource.String.granted);
            deleteFileSizeTextView.Text = FileUtility.GetFileSizeInFormat(DupeFilesTotalSize) + " " + SizeText;
        }

        /// <summary>
        /// A non-separator row becomes checked exactly when the row before it has an ID of zero or
        /// less, and a non-separator row at index 0 is always unchecked. The total changes only on
        /// a transition: unchecked to checked adds the row's size, and checked to unchecked
        /// subtracts it. Example: a checked 300-byte row that follows a row with ID 5 becomes
        /// unchecked, and the total drops by 300.
        /// </summary>
        private void SelectDupes()
        {
            for (int i = 0; i < DupeFilesList.Count; i++)
            {
                var item = DupeFilesList[i];
                if (!item.IsGroupSeperatorItem)
                {
                    var previousState = item.CheckedState;
                    item.CheckedState = i > 0 ? !(DupeFilesList[i - 1].ID > 0) : false;
                    if (item.CheckedState && !previousState)
                        DupeFilesTotalSize += item.Size;
                    else if (!item.CheckedState & previousState)
                        DupeFilesTotalSize -= item.Size;
                }
            }
            DupesAdapter.NotifyDataSetChanged();

            var SizeText = Resources.GetText(Resource.String.granted);
            deleteFileSizeTextView.Text = FileUtility.GetFileSizeInFormat(DupeFilesTotalSize) + " " + SizeText;
        }


        /// <summary>
        /// Both branches reach InitializeCoreData once access exists. Otherwise they hand off to a
        /// request whose answer returns through OnActivityResult (all-files access) or
        /// OnRequestPermissionsResult (legacy storage permission). Any exception sends the user to
        /// the home screen.
        /// </summary>
        async private void CheckStoragePermissions()
        {
            try
            {
                // DeviceInfo.Version.Major is the Android release number, so release 11 and up
                // needs the all-files-access grant instead of the runtime storage permission.
                if (DeviceInfo.Version.Major >= 11)
                {
                    //New Android 11 Policy Requirement: Files access permission
                    var hasFilesAccessPermission = Android.OS.Environment.IsExternalStorageManager;
                    if (!hasFilesAccessPermission)
                    {
                        ShowAllFilesAccessNeededDialog();
                        return;
                    }
                    else
                    {
                        InitializeCoreData();
                    }
                }
                else
                {
                    //Android below 11
                    var GlobalStoragePermissionStatus = await CrossPermissions.Current.CheckPermissionStatusAsync<StoragePermission>();
                    // Only a Denied status leads to a permission request; every other status goes
                    // straight on to InitializeCoreData.
                    if (GlobalStoragePermissionStatus == Plugin.Permissions.Abstractions.PermissionStatus.Denied)
                    {
                        RequestPermissions(DataStore.STORAGE_PERMISSIONS, STORAGE_PERMISSION_ID);
                        return;
                    }
                    else
                    {
                        InitializeCoreData();
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error(e.Message);
                GoHomePage();
            }
        }

        /// <summary>
        /// The dialog cannot be dismissed, so the only way on is the system settings screen for
        /// this package. Its return is handled in OnActivityResult under
        /// MANAGE_ALL_FILES_PERMISSION_ID.
        /// </summary>
        private void ShowAllFilesAccessNeededDialog()
        {
            var title = Resources.GetText(Resource.String.all_files_access_needed);
            var msg = Resources.GetText(Resource.String.all_files_access_needed_msg);
            var action_okay_text = Resources.GetText(Resource.String.action_okay);

            AlertDialog.Builder checkPermissionsDialog = new AlertDialog.Builder(this);
            checkPermissionsDialog.SetTitle(title ?? "");
            checkPermissionsDialog.SetMessage(msg ?? "");
            checkPermissionsDialog.SetCancelable(false);
            checkPermissionsDialog.SetPositiveButton(action_okay_text, (c, ev) =>
            {
                var filesAccessNeededSettingIntent = new Intent(Android.Provider.Settings.ActionManageAppAllFilesAccessPermission);
                Android.Net.Uri uri = Android.Net.Uri.FromParts("package", PackageName, null);
                filesAccessNeededSettingIntent.SetData(uri);
                StartActivityForResult(filesAccessNeededSettingIntent, MANAGE_ALL_FILES_PERMISSION_ID);
            });
            checkPermissionsDialog.Create();
            checkPermissionsDialog.Show();
        }

        /// <summary>
        /// Any request code other than STORAGE_PERMISSION_ID, or a single denial among the results,
        /// sends the user home. An empty grantResults counts as no denial.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            bool anyPermissionDenied = grantResults.Any(x => x == Permission.Denied);
            if (requestCode == STORAGE_PERMISSION_ID && !anyPermissionDenied)
            {
                InitializeCoreData();
            }
            else
            {
                GoHomePage();
            }
        }

        /// <summary>
        /// Finish removes this screen from the back stack, so back navigation from the home screen
        /// does not return here.
        /// </summary>
        private void GoHomePage()
        {
            Intent intent = new Intent(this, typeof(HomeScreenActivity));
            StartActivity(intent);
            this.Finish();
        }

        /// <summary>
        /// Must run before GetFilePaths, which receives fileScanProgressHandler. Progress&lt;T&gt;
        /// calls its callback on the context captured when it was built, which is a pool thread
        /// when ScanFiles runs inside Task.Run, so each update is marshalled with RunOnUiThread.
        /// </summary>
        private void ShowAnalysisPhase()
        {
            fileScanProgressHandler = new Progress<string>(status =>
                {
                    RunOnUiThread(() =>
                    {
                        analyzingText.Text = status;
                    });
                }
            );

            RunOnUiThread(() =>
            {
                var analyzingtext = Resources.GetText(Resource.String.analyzing);
                analyzingIndicator.Visibility = ViewStates.Visible;
                analyzingText.Visibility = ViewStates.Visible;
                analyzingText.Text = analyzingtext;

            });
        }

        /// <summary>
        /// Swaps the spinner for the percentage ring and creates progressHandler. The scan and,
        /// later, the delete loops report into it; each report sets the ring and label and is
        /// logged.
        /// </summary>
        private void ShowProcessingPhase()
        {
            RunOnUiThread(() =>
            {
                analyzingIndicator.Visibility = ViewStates.Invisible;
                percentageProgressIndicator.Visibility = ViewStates.Visible;
                progressPercentageText.Visibility = ViewStates.Visible;
            });

            progressHandler = new Progress<int>(value =>
                {
                    RunOnUiThread(() =>
                    {
                        percentageProgressIndicator.SetProgress(value);
                        progressPercentageText.Text = $"{value}%";
                    });
                    Log.Information($"Processing - {value}%");
                }
            );
        }

        /// <summary>
        /// Called on the UI thread from the delete path. It hides the list and delete button and
        /// shows the percentage view; HideDeletionPhase reverses it.
        /// </summary>
        private void ShowDeletionPhase()
        {
            duplicatesView.Visibility = DeleteButton.Visibility = ViewStates.Invisible;
            progressControlsView.Visibility = ViewStates.Visible;
            analyzingText.Visibility = percentageProgressIndicator.Visibility = progressPercentageText.Visibility = ViewStates.Visible;
        }

        private void HideDeletionPhase()
        {
            duplicatesView.Visibility = DeleteButton.Visibility = ViewStates.Visible;
            progressControlsView.Visibility = ViewStates.Invisible;
            analyzingText.Visibility = percentageProgressIndicator.Visibility = progressPercentageText.Visibility = ViewStates.Invisible;
        }


        /// <summary>
        /// Resolves the scan root for StorageSelected and starts either the scan or the picker.
        /// ExternalSDCardStorage reads the card's volume name from the second app external files
        /// directory. CustomFolder and USB go through the folder picker, and every other selection
        /// scans the primary external storage directory. Scans started here run on a pool thread
        /// via Task.Run.
        /// </summary>
        async private void InitializeCoreData()
        {
            analyzingIndicator.Visibility = ViewStates.Invisible;
            analyzingText.Visibility = ViewStates.Invisible;

            // Device Hardware Info
            await LogDeviceHardwareInfo();

            // Device Storage Info
            await LogDeviceStorageInfo();

            // Read out dialog yes/no button string
            YesText = Resources.GetText(Resource.String.action_yes);
            NoText = Resources.GetText(Resource.String.action_no);


            //Storage Paths
            CustomFolder = null;
            // Reset before each initialization so a custom folder or USB volume from an earlier
            // run does not carry into this run's deletion routing or USB matching.
            UsbIdentifier = string.Empty;
            var storagePathsInfo = GetExternalFilesDirs(null);
            if (CommonPageData.StorageSelected == StorageSelection.ExternalSDCardStorage)
            {
                // Index 1 is the app directory on the first secondary volume. With only one entry,
                // or a null entry when that volume is unavailable, there is no card to scan and
                // the user goes home.
                if (storagePathsInfo != null && storagePathsInfo.Length > 1 && storagePathsInfo[1] != null)
                {
                    // Example: /storage/ABCD-1234/Android/data/pkg/files splits into an empty
                    // first part, storage, then ABCD-1234, which becomes SDCardIdentifier.
                    var pathParts = storagePathsInfo[1].Path?.Split('/') ?? new string[0];
                    if (pathParts.Length > 2)
                    {
                        SDCardIdentifier = pathParts[2];
                        SelectedStoragePath = FileUtility.GetStoragePath(storagePathsInfo[1].Path);
                        Log.Information("Selected storage path " + SelectedStoragePath);
                    }
                    else
                    {
                        Log.Error("Unable to extract SDCardIdentifier: invalid path format.");
                        GoHomePage();
                        return;
                    }

                    // Up to Android 10 the card is reached through a persisted document tree
                    // grant, which CheckSDCardRegistration reuses or requests. From 11 on, the
                    // all-files grant lets the scan read the path directly.
                    if (DeviceInfo.Version.Major <= 10)
                    {
                        CheckSDCardRegistration();
                    }
                    else
                    {
                        await Task.Run(async () =>
                        {
                            await ScanFiles();
                        });
                    }
                }
                else
                {
                    Log.Error("External SD Card storage not available.");
                    GoHomePage();
                    return;
                }
            }
            else if (CommonPageData.StorageSelected == StorageSelection.CustomFolder || CommonPageData.StorageSelected == StorageSelection.USB)
            {
                RegisterSelectedScanLocation();
            }
            else
            {
                SelectedStoragePath = Android.OS.Environment.ExternalStorageDirectory.Path;
                await Task.Run(async () =>
                {
                    await ScanFiles();
                });
            }
        }

        /// <summary>
        /// Only logs. Any failure is logged and swallowed, so it never blocks the scan. The app
        /// version falls back to the Essentials value when the package info has none.
        /// </summary>
        private async Task LogDeviceHardwareInfo()
        {
            try
            {
                var model = DeviceInfo.Model;
                var manufacturer = DeviceInfo.Manufacturer;
                var idiom = $"{DeviceInfo.Idiom}";
                var android_version = "Android " + DeviceInfo.VersionString;

                var appInfo = PackageManager.GetPackageInfo(PackageName, PackageManager.PackageInfoFlags.Of(0L));
                var app_version_name = appInfo?.VersionName ?? AppInfo.VersionString;
                FileUtility.LogMultipleInfo(new string[]
                    {
                        "---Hardware Info---",
                        manufacturer,
                        model,
                        idiom,
                        android_version,
                        app_version_name
                    }
                );
            }
            catch (Exception e)
            {
                Log.Error(e.Message);
            }
        }

        /// <summary>
        /// Logs every app external files directory, writing null entries as empty lines, plus the
        /// storage, scan category and algorithm settings that steer this run.
        /// </summary>
        async private Task LogDeviceStorageInfo()
        {
            var storagePathsInfo = GetExternalFilesDirs(null);
            Log.Information("---Device Storage Info---");
            foreach (var item in storagePathsInfo)
            {
                Log.Information(item?.AbsolutePath ?? "");
            }

            FileUtility.LogMultipleInfo(new string[]
                {
                    $"Storage selected - {CommonPageData.StorageSelected}",
                    $"Selected scan category - {CommonPageData.SelectedScanType} -",
                    $"Selected scan algorithm - {CommonPageData.DuplicateScanAlgorithmType} -"
                }
            );
        }

        /// <summary>
        /// Ids are the array indexes that SelectFilterDialog_ItemClick switches on. Both dialog
        /// fragments are built once here and reused every time they are shown.
        /// </summary>
        private void LoadArrayData()
        {
            selectFilterOptions = new List<SelectFilterModel>();

            String[] filter_arr = Resources.GetStringArray(Resource.Array.SelectFilters);
            for (int i = 0; i < filter_arr.Length; i++)
            {
                selectFilterOptions.Add(new SelectFilterModel { Id = i, Title = filter_arr[i] });
            }

            selectFilterDialog = new SelectFilterDialogFragment(selectFilterOptions);
            sortFilterDialog = new SortFilterDialogFragment();
        }


        /// <summary>
        /// Path for the SD card on Android 10 and lower. A stored tree URI that contains the
        /// current card's volume name is reused and scanning starts. Otherwise the picker opens and
        /// OnActivityResult continues through ProcessSDCardSelection. Failures are only logged.
        /// </summary>
        async private void CheckSDCardRegistration()
        {
            try
            {
                if (this.IsSDCardRegistered())
                {
                    SDCardLocator = DocumentFile.FromTreeUri(this, Android.Net.Uri.Parse(SDCardPath));
                    Log.Information("SDCard is registered & SDCardLocator: " + SDCardLocator.Uri.Path + "|SDCardPath: " + SDCardPath);
                    await Task.Run(async () =>
                    {
                        await ScanFiles();
                    });
                }
                else
                {
                    Log.Information("Trying to register SDCard");
                    RegisterSelectedScanLocation();
                }
            }
            catch (Exception e)
            {
                FileUtility.LogException("SD Card Registration Failure", e);
            }
        }

        /// <summary>
        /// As a side effect, reads the SD card tree URI from the SDCardStore preferences into
        /// SDCardPath. Returns true only when the URI exists and contains SDCardIdentifier, so a
        /// grant for a different card counts as unregistered. A null SDCardIdentifier makes
        /// Contains throw, which the catch turns into false.
        /// </summary>
        bool IsSDCardRegistered()
        {
            try
            {
                var storagePreference = Android.App.Application.Context.GetSharedPreferences("SDCardStore", FileCreationMode.Private);
                SDCardPath = storagePreference.GetString("SDPath", null);
                return SDCardPath != null && SDCardPath.Contains(SDCardIdentifier);
            }
            catch (Exception e)
            {
                FileUtility.LogException("IsSDCardRegistered", e);
                return false;
            }
        }

        /// <summary>
        /// Opens the system folder picker with request code 1. The flags ask for read, write and
        /// persistable access, so OnActivityResult can keep the grant across restarts.
        /// </summary>
        private void RegisterSelectedScanLocation()
        {
            var intent = new Intent(Intent.ActionOpenDocumentTree);
            intent.AddFlags(ActivityFlags.GrantReadUriPermission);
            intent.AddFlags(ActivityFlags.GrantPersistableUriPermission);
            intent.AddFlags(ActivityFlags.GrantWriteUriPermission);
            StartActivityForResult(intent, 1);
        }

        /// <summary>
        /// Two flows return here. The all-files settings screen continues only if the grant is now
        /// held; if not, it falls through and, not being code 1, goes home. A picked folder (code
        /// 1, Ok, data present) is persisted and routed by StorageSelected, while cancelling the
        /// picker goes home. A storage selection other than the three handled does nothing.
        /// </summary>
        protected override async void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);

                if (requestCode == MANAGE_ALL_FILES_PERMISSION_ID && Android.OS.Environment.IsExternalStorageManager)
                {
                    InitializeCoreData();
                    return;
                }

                if (resultCode == Result.Ok && data != null && requestCode == 1)
                {
                    var uri = data.Data;
                    // Taking the persistable permission keeps the stored tree URI usable after
                    // restarts, which IsSDCardRegistered relies on.
                    this.GrantUriPermission(PackageName, uri, ActivityFlags.GrantReadUriPermission | ActivityFlags.GrantWriteUriPermission);
                    this.ContentResolver.TakePersistableUriPermission(uri, ActivityFlags.GrantReadUriPermission | ActivityFlags.GrantWriteUriPermission);

                    if (CommonPageData.StorageSelected == StorageSelection.ExternalSDCardStorage)
                    {
                        // The DocumentFile is disposed once ProcessSDCardSelection returns; that
                        // method reads its Uri and Name synchronously.
                        using (var dir = DocumentFile.FromTreeUri(this, uri))
                        {
                            Log.Information("---SDCard :" + uri.LastPathSegment + " Selected---");
                            ProcessSDCardSelection(uri, dir);
                        }
                    }
                    else if (CommonPageData.StorageSelected == StorageSelection.CustomFolder)
                    {
                        Log.Information("---Custom Folder :" + uri.LastPathSegment + " Selected---");
                        await ProcessCustomFolderSelection(uri);
                    }
                    else if (CommonPageData.StorageSelected == StorageSelection.USB)
                    {
                        Log.Information("---USB :" + uri.LastPathSegment + " Selected---");
                        await ProcessUSBSelection(uri);
                    }
                }
                else
                {
                    GoHomePage();
                }
            }
            catch (Exception e)
            {
                FileUtility.LogException("SD Card Permission Grant Failure", e);
            }
        }

        /// <summary>
        /// Three outcomes. If the picked volume matches the USB volume found by GetUSBIdentifier,
        /// its mount path is scanned. If no USB volume was found and the pick is neither internal
        /// nor SD, a path is derived from the pick. Otherwise an error dialog appears, and its OK
        /// returns home.
        /// </summary>
        async private Task ProcessUSBSelection(Android.Net.Uri uri)
        {
            GetUSBIdentifier();

            Log.Information("LPathSeg: " + uri.LastPathSegment);
            Log.Information("USB ID: " + UsbIdentifier);

            if (!string.IsNullOrEmpty(UsbIdentifier) && uri.LastPathSegment.Contains(UsbIdentifier))
            {
                SelectedStoragePath = UsbRootPath;
                await ScanFiles();
            }
            else if (UsbIdentifier == string.Empty && !IsInternalStorageSelected(uri.LastPathSegment) && !IsSDCardSelected(uri.LastPathSegment))
            {
                // Example: the segment 1A2B-3C4D:Music gives UsbIdentifier 1A2B-3C4D and
                // UsbRootPath /mnt/media_rw/1A2B-3C4D.
                var pathBuilder = new System.Text.StringBuilder(@"/mnt/media_rw/");
                UsbIdentifier = uri.LastPathSegment.Split(':').First();
                UsbRootPath = $"{pathBuilder.Append(UsbIdentifier)}";
                SelectedStoragePath = UsbRootPath;

                await ScanFiles();
            }
            else
            {
                var msg_title = Resources.GetText(Resource.String.USB_access_fail_title) ?? "";
                var msg_body = Resources.GetText(Resource.String.USB_access_fail_msg) ?? "";
                ShowSimpleDialog(msg_title, msg_body);
            }
        }

        /// <summary>
        /// The part before the colon is the volume prefix of the document ID. It counts as internal
        /// when it occurs anywhere inside the text primary|parallel, as primary and parallel do, or
        /// is listed in DataStore.CommonInternalFolders. An empty prefix also passes, since every
        /// string contains the empty string.
        /// </summary>
        bool IsInternalStorageSelected(string lastPathSegment)
        {
            var partSegment1 = "primary|parallel";
            var partSegment2 = lastPathSegment.Split(':').First();

            return partSegment1.Contains(partSegment2) || DataStore.CommonInternalFolders.Contains(partSegment2);
        }

        /// <summary>
        /// True when some volume with a UUID has a string form that contains both the picked prefix
        /// and SDCardVolume.
        /// </summary>
        bool IsSDCardSelected(string lastPathSegment)
        {
            var storageSegment = lastPathSegment.Split(':').First();
            StorageManager storageManager = (StorageManager)GetSystemService(Context.StorageService);
            var storageVolumes = storageManager.StorageVolumes;

            foreach (var item in storageVolumes)
            {
                var result = $"{item}";
                if (item.Uuid != null && result.Contains(storageSegment) && result.Contains(SDCardVolume))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Runs only on Android 11 and up, where StorageVolume.Directory exists; on older releases
        /// UsbIdentifier keeps its earlier value. A volume counts as USB when it is mounted, has a
        /// UUID and a directory, lies outside /storage/emulated and is not described as an SD card.
        /// Every volume is visited, so with several matches the last one wins.
        /// </summary>
        private void GetUSBIdentifier()
        {
            if (DeviceInfo.Version.Major >= 11)
            {
                StorageManager storageManager = (StorageManager)GetSystemService(Context.StorageService);
                var storageVolumes = storageManager.StorageVolumes;

                Log.Information($"Volumes count: {storageVolumes.Count}");

                foreach (var item in storageVolumes)
                {
                    var desc = $"{item}";
                    var state = item.State;
                    var uuid = item.Uuid;
                    var dir = item.Directory;

                    Log.Information($"Volume: {desc} |Mounted state: {state}| Removable: {item.IsRemovable}");

                    if (state == "mounted" && !string.IsNullOrEmpty(uuid) && dir != null)
                    {
                        var path = dir.AbsolutePath;
                        var isInternalStorage = path.StartsWith("/storage/emulated", StringComparison.OrdinalIgnoreCase);
                        var isSDCardVolume = desc.Contains(SDCardVolume, StringComparison.OrdinalIgnoreCase);
                        if (!isInternalStorage && !isSDCardVolume)
                        {
                            UsbIdentifier = uuid;
                            UsbRootPath = path;
                            Log.Information("USB Identifier: " + UsbIdentifier);
                            Log.Information("USB Root Path: " + UsbRootPath);
                            Log.Information("USB TotalSpace: " + FileUtility.GetFileSizeInFormat(dir.TotalSpace));
                            //when USB drive access fails due to android permissions media_rw path returns size zero
                            if (dir.TotalSpace <= 0)
                            {
                                var msg_title = Resources.GetText(Resource.String.missing_SAF_permission_title) ?? "";
                                var msg_body = Resources.GetText(Resource.String.missing_SAF_permission_msg) ?? "";
                                ShowSimpleDialog(msg_title, msg_body);
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// OK returns to the home screen, so this dialog is used where the flow cannot continue.
        /// </summary>
        private void ShowSimpleDialog(string msg_title, string msg_body)
        {
            var action_okay_text = Resources.GetText(Resource.String.action_okay);
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle(msg_title ?? "");
            alert.SetMessage(msg_body ?? "");
            alert.SetPositiveButton(action_okay_text, (c, ev) => { GoHomePage(); });
            alert.Create();
            alert.Show();
        }

        /// <summary>
        /// Classifies the picked folder by its volume prefix in priority order: the known USB
        /// volume, an unknown volume that is neither internal nor SD and is treated as USB, an SD
        /// card volume, and finally internal storage. GetUSBIdentifier runs first so the USB checks
        /// use a fresh UsbIdentifier.
        /// </summary>
        async private Task ProcessCustomFolderSelection(Android.Net.Uri uri)
        {
            GetUSBIdentifier();

            var folderID = uri.LastPathSegment.Split(':').First();
            Log.Information("LPathSeg: " + uri.LastPathSegment);
            Log.Information("Folder ID: " + folderID);

            if (uri.LastPathSegment.Contains(UsbIdentifier) && !string.IsNullOrEmpty(UsbIdentifier))
            {
                Log.Information("Folder belongs to USB device");
                isCustomFolderInSDCard = false;
                await ProcessCustomFolderInUSB(uri);
            }
            else if (UsbIdentifier == string.Empty && !IsInternalStorageSelected(uri.LastPathSegment) && !IsSDCardSelected(uri.LastPathSegment))
            {
                Log.Information("Folder belongs to USB device");
                var pathBuilder = new System.Text.StringBuilder(@"/mnt/media_rw/");
                UsbIdentifier = folderID;
                UsbRootPath = $"{pathBuilder.Append(UsbIdentifier)}";
                await ProcessCustomFolderInUSB(uri);
            }
            else if (IsSDCardSelected(uri.LastPathSegment))
            {
                Log.Information("Folder belongs to SD Card");
                await ProcessCustomFolderInSDCard(uri);
            }
            else
            {
                Log.Information("Folder belongs to Internal Storage");
                await ProcessCustomFolderInInternalStorage(uri, folderID);
            }
        }

        /// <summary>
        /// Example: with UsbRootPath /mnt/media_rw/1A2B-3C4D and segment 1A2B-3C4D:Music/Rock, the
        /// colon becomes a slash and the identifier is removed, leaving /Music/Rock, so the scan
        /// path is /mnt/media_rw/1A2B-3C4D/Music/Rock.
        /// </summary>
        async private Task ProcessCustomFolderInUSB(Android.Net.Uri uri)
        {
            SelectedStoragePath = UsbRootPath + uri.LastPathSegment.Replace(":", "/").Replace(UsbIdentifier, string.Empty);
            await ScanFiles();
        }

        /// <summary>
        /// Maps a picked internal folder to a file path. The parallel prefix roots it at
        /// ParallelStoragePath, a prefix listed in DataStore.CommonInternalFolders selects the
        /// public Downloads directory, and anything else is resolved from the primary external
        /// storage root. Failures are logged with the root and segment, and no scan starts.
        /// </summary>
        async private Task ProcessCustomFolderInInternalStorage(Android.Net.Uri uri, string folderIdentifier)
        {
            var rootInternalPath = Android.OS.Environment.ExternalStorageDirectory.Path;
            try
            {
                if (folderIdentifier == "parallel")
                {
                    rootInternalPath = ParallelStoragePath;
                    GetInternalStoragePath(uri, rootInternalPath);
                }
                else if (DataStore.CommonInternalFolders.Contains(folderIdentifier))
                {
                    Java.IO.File targetDir = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads);
                    SelectedStoragePath = targetDir.AbsolutePath;
                }
                else
                {
                    GetInternalStoragePath(uri, rootInternalPath);
                }

                await ScanFiles();
            }
            catch (Exception e)
            {
                FileUtility.LogMultipleInfo(new string[]
                    {
                        "---Custom Folder Select In Internal Storage Failure---",
                        "Internal Path ->" + rootInternalPath,
                        "LastPathSegment ->" + uri.LastPathSegment
                    }
                );
                FileUtility.LogException("Internal Cust Folder Select Failure", e);
            }
        }

        void GetInternalStoragePath(Android.Net.Uri uri, string rootInternalPath)
        {
            var finalPath = FileUtility.GetAbsoluteFolderPathFromInternalStorage(rootInternalPath, uri.LastPathSegment);
            SelectedStoragePath = finalPath;
        }

        /// <summary>
        /// Keeps the tree URI and sets isCustomFolderInSDCard so later deletions go through
        /// DocumentFile deletes under this tree. Scanning still reads the file-system path derived
        /// from the segment.
        /// </summary>
        async private Task ProcessCustomFolderInSDCard(Android.Net.Uri uri)
        {
            try
            {
                CustomFolder = uri;
                isCustomFolderInSDCard = true;
                var finalPath = FileUtility.GetAbsoluteFolderPathFromSDStorage(uri.LastPathSegment);
                SelectedStoragePath = finalPath;

                await ScanFiles();
            }
            catch (Exception e)
            {
                FileUtility.LogMultipleInfo(new string[]
                    {
                            "---Custom Folder Select In SD Card Storage Failure---",
                            "LastPathSegment -> " + uri.LastPathSegment
                    }
                );
                FileUtility.LogException("SD Cust Folder Select Failure", e);
            }
        }

        /// <summary>
        /// Accepts the pick only if it is the card's root and its segment contains
        /// SDCardIdentifier; the URI is then stored for later runs and the scan starts. Any other
        /// pick logs the details and shows a dialog whose OK reopens the picker, repeating until
        /// the root of the right card is chosen.
        /// </summary>
        void ProcessSDCardSelection(Android.Net.Uri uri, DocumentFile dir)
        {
            if (FileUtility.IsSDCardRootSelected(dir.Uri.LastPathSegment, dir.Name) && dir.Uri.LastPathSegment.Contains(SDCardIdentifier))
            {
                Log.Information("SDCard root selected");
                RegisterSDCardPath(uri);
                // Here ScanFiles starts on the UI thread rather than through Task.Run; its own UI
                // updates still go through RunOnUiThread.
                RunOnUiThread(async () =>
                {
                    await ScanFiles();
                });
            }
            else
            {
                FileUtility.LogSDCardFailure(SDCardIdentifier, dir);
                var SDCardReselectTitle = Resources.GetText(Resource.String.sdcard_reselect_title);
                var SDCardReselectText = Resources.GetText(Resource.String.sdcard_reselect_text);
                var action_okay_text = Resources.GetText(Resource.String.action_okay);
                AlertDialog.Builder SDCardGrantCompleteConfirmDialog = new AlertDialog.Builder(this);
                SDCardGrantCompleteConfirmDialog.SetTitle(SDCardReselectTitle ?? "");
                SDCardGrantCompleteConfirmDialog.SetMessage(SDCardReselectText ?? "");
                SDCardGrantCompleteConfirmDialog.SetPositiveButton(action_okay_text, (c, ev) =>
                {
                    RegisterSelectedScanLocation();
                });
                SDCardGrantCompleteConfirmDialog.Create();
                SDCardGrantCompleteConfirmDialog.Show();
            }
        }


        /// <summary>
        /// Saves the URI string under SDPath. Apply updates the in-memory preferences at once and
        /// writes to disk later, so the read-back just below already sees the new value. A null URI
        /// leaves everything unchanged.
        /// </summary>
        void RegisterSDCardPath(Android.Net.Uri uri)
        {
            try
            {
                if (uri != null)
                {
                    var storagePreference = Android.App.Application.Context.GetSharedPreferences("SDCardStore", FileCreationMode.Private);
                    var storagePreferenceEditor = storagePreference.Edit();
                    storagePreferenceEditor.PutString("SDPath", uri.ToString());
                    storagePreferenceEditor.Apply();
                    Log.Information("Registered SDCard URI-- " + uri.LastPathSegment + " --");
                    SDCardPath = storagePreference.GetString("SDPath", null);
                    SDCardLocator = DocumentFile.FromTreeUri(this, Android.Net.Uri.Parse(SDCardPath));
                }
            }
            catch (Exception e)
            {
                Log.Error(e.Message);
            }
        }

        /// <summary>
        /// The number of checked rows is taken now and later used as the progress denominator. With
        /// the default prompt preference, a non-cancelable yes/no dialog comes first, and No does
        /// nothing. With nothing checked, nothing happens at all.
        /// </summary>
        async private void DeleteButton_ClickAsync(object sender, EventArgs e)
        {
            try
            {
                int total_count = DupeFilesList.Where(x => x.CheckedState == true).Count();
                if (CommonPageData.FilesDeletionPromptPreference == FilesDeletionPrompt.Default && total_count > 0)
                {
                    var txtTitle = Resources.GetText(Resource.String.warning);
                    var txtMsg = Resources.GetText(Resource.String.delete_files_warning);

                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetTitle(txtTitle ?? "");
                    alert.SetMessage(txtMsg ?? "");
                    alert.SetCancelable(false);
                    alert.SetPositiveButton(YesText ?? "", async (senderAlert, args) =>
                    {
                        await DeleteSelectedDuplicates(total_count);
                    });

                    alert.SetNegativeButton(NoText ?? "", (senderAlert, args) =>
                    {
                    });

                    alert.Create();
                    alert.Show();
                }
                else
                {
                    if (total_count > 0)
                    {
                        await DeleteSelectedDuplicates(total_count);
                    }
                }
            }
            catch (Exception ex)
            {
                FileUtility.LogException("Deletion failure", ex);
            }
        }

        /// <summary>
        /// Unlicensed users can delete only while the selected total stays below the byte limit in
        /// this check; at or above it, the upgrade dialog replaces the deletion.
        /// </summary>
        async private Task DeleteSelectedDuplicates(int total_count)
        {
            if (!CommonPageData.IsAnyLicensePurchased && DupeFilesTotalSize >= 1073741824L)
            {
                var file_deletion_limit_exceeded = Resources.GetText(Resource.String.file_deletion_limit_exceeded);
                ShowUpgradeRequiredMsg(file_deletion_limit_exceeded);
                return;
            }
            else
            {
                ShowDeletionPhase();

                var deleting_text = Resources.GetText(Resource.String.deleting);

                // Default and ParallelStorage delete by file path. A custom folder uses document
                // deletes when it is on the SD card. Every other selection (SD card, USB, internal
                // plus SD) uses document deletes only on Android 10 and lower with a registered
                // card URI, and file-path deletes otherwise.
                if (CommonPageData.StorageSelected == StorageSelection.Default || CommonPageData.StorageSelected == StorageSelection.ParallelStorage)
                {
                    await DeleteInternalStorageFiles(total_count, deleting_text);
                }
                else if (CommonPageData.StorageSelected == StorageSelection.CustomFolder)
                {
                    if (isCustomFolderInSDCard)
                    {
                        await DeleteSDCardFiles(total_count, deleting_text);
                    }
                    else
                    {
                        await DeleteInternalStorageFiles(total_count, deleting_text);
                    }
                }
                else
                {
                    if (DeviceInfo.Version.Major <= 10 && SDCardPath != null)
                        await DeleteSDCardFiles(total_count, deleting_text);
                    else
                        await DeleteInternalStorageFiles(total_count, deleting_text);
                }


                // Runs after the loop has finished, when each successful delete has removed its
                // row and each failed one is still checked.
                DeletionPostProcessing();
            }
        }

        /// <summary>
        /// Rows still checked are the ones whose delete failed. Subtracting their size leaves the
        /// deleted amount in DupeFilesTotalSize for the analytics call; afterwards the total is set
        /// to the failed size, so it shows what remains selected. Example: with 300 bytes selected
        /// and one 100-byte file failing, 200 is reported as deleted and then 100 is shown.
        /// </summary>
        private void DeletionPostProcessing()
        {
            DupesAdapter?.NotifyDataSetChanged();

            // Files that could not be deleted stay in the list, checked.
            var notDeletedFiles = DupeFilesList.Where(x => x.CheckedState).ToList();
            var notDeletedSize = notDeletedFiles.Sum(x => x.Size);
            DupeFilesTotalSize -= notDeletedSize;
            SendDeletionAnalytics();

            // The success message appears only when no checked row remains; otherwise the failure
            // message is shown.
            var deleteSuccessMsg = Resources.GetText(notDeletedFiles.Count == 0 ? Resource.String.deleteSuccessMessage : Resource.String.deleteFailureMessage);
            var SizeText = Resources.GetText(Resource.String.granted);
            Toast.MakeText(this, deleteSuccessMsg ?? "", ToastLength.Long).Show();
            DupeFilesTotalSize = notDeletedSize;
            deleteFileSizeTextView.Text = FileUtility.GetFileSizeInFormat(DupeFilesTotalSize) + " " + SizeText;

            HideDeletionPhase();

            ProcessDeletionThreshold();
        }

        /// <summary>
        /// Deletes through the storage access framework. Each checked row's path becomes a document
        /// ID under the tree URI, which is turned into a single document and deleted. A custom
        /// folder supplies its own tree and volume name; otherwise the registered SDCardPath is
        /// used.
        /// </summary>
        async private Task DeleteSDCardFiles(int total_count, string deleting_text)
        {
            Android.Net.Uri url;
            if (CustomFolder != null)
            {
                url = CustomFolder;
                // SDCardIdentifier is replaced by the folder's own volume prefix, which GetFileID
                // then receives for every row.
                SDCardIdentifier = CustomFolder.LastPathSegment.Split(':').First();
                Log.Information("Custom folder SDCardIdentifier - " + SDCardIdentifier);
                Log.Information("Deleting custom folder files from " + CustomFolder.LastPathSegment);
            }
            else
            {
                url = Android.Net.Uri.Parse(SDCardPath);
            }

            var progress = progressHandler;
            int counter = 1;
            int lastReportedProgress = 0;

            // Walks from the end, so removing rows at or after the current index does not shift
            // the rows still to be visited.
            for (int i = DupeFilesList.Count - 1; i >= 0; i--)
            {
                var item = DupeFilesList[i];

                if (item.CheckedState == true)
                {
                    try
                    {
                        var id = FileUtility.GetFileID(SDCardIdentifier, item.Path);
                        using (var document = DocumentFile.FromSingleUri(this, DocumentsContract.BuildDocumentUriUsingTree(url, id)))
                        {
                            // A null document or a false result from Delete throws; the catch logs
                            // it and the row stays checked. The cleanup below runs only after a
                            // real delete.
                            if (document == null || !document.Delete())
                                throw new IOException("Unable to delete " + item.Path);
                        }
                        // After a successful delete, the row leaves the adapter on the UI thread,
                        // the file's record leaves FileStorageContextService so a later sort
                        // cannot regroup it, and the media scanner is told to refresh the path.
                        RunOnUiThread(() => DupesAdapter.RemoveItem(item));
                        ServicesContainer.FileStorageContextService.RemoveFileContents(item.Path);
                        MediaScannerConnection.ScanFile(this, new string[] { item.Path }, null, null);
                    }
                    catch (Exception e)
                    {
                        Log.Error(e.Message);
                    }

                    // Integer percentage of checked rows handled so far, whether or not they were
                    // deleted. A report goes out only after 5 points of change or at 100, which
                    // limits UI posts. Example with 40 rows: counters 1 to 4 give 2, 5, 7 and 10,
                    // so 5 and 10 are reported, and row 40 gives 100.
                    var _progress = (counter * 100) / total_count;
                    if ((_progress - lastReportedProgress) >= 5 || _progress == 100)
                    {
                        progress.Report(_progress);
                        lastReportedProgress = _progress;
                    }
                    counter++;

                    RunOnUiThread(() =>
                    {
                        analyzingText.Text = deleting_text ?? "";
                    });

                    // Yields after each file so queued UI work, such as row removals and progress
                    // updates, can run between deletes.
                    await Task.Delay(1);
                }
            }
        }

        /// <summary>
        /// Same loop as DeleteSDCardFiles, but it deletes by file path with Java.IO.File. Failures
        /// are logged and leave the row checked, and progress counts every checked row.
        /// </summary>
        async private Task DeleteInternalStorageFiles(int total_count, string deleting_text)
        {
            var progress = progressHandler;
            int counter = 1;
            int lastReportedProgress = 0;

            for (int i = DupeFilesList.Count - 1; i >= 0; i--)
            {
                var item = DupeFilesList[i];
                if (item.CheckedState == true)
                {
                    try
                    {
                        using (Java.IO.File InternalFp = new Java.IO.File(item.Path))
                        {
                            if (InternalFp != null)
                            {
                                if (!InternalFp.Delete())
                                    throw new IOException("Unable to delete " + item.Path);
                                RunOnUiThread(() => DupesAdapter.RemoveItem(item));
                                // delete from database..
                                ServicesContainer.FileStorageContextService.RemoveFileContents(item.Path);
                                MediaScannerConnection.ScanFile(this, new string[] { InternalFp.AbsolutePath }, null, null);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Error(e.Message);
                    }

                    var _progress = (counter * 100) / total_count;
                    if ((_progress - lastReportedProgress) >= 5 || _progress == 100)
                    {
                        progress.Report(_progress);
                        lastReportedProgress = _progress;
                    }
                    counter++;

                    RunOnUiThread(() =>
                    {
                        analyzingText.Text = deleting_text ?? "";
                    });

                    await Task.Delay(1);
                }
            }
        }

        /// <summary>
        /// Reports DupeFilesTotalSize, which DeletionPostProcessing has just reduced to the deleted
        /// amount. Default storage is tagged as a delete click, and every other storage selection
        /// uses the SD card event type.
        /// </summary>
        private void SendDeletionAnalytics()
        {
            if (CommonPageData.StorageSelected == StorageSelection.Default)
            {
                var currentTraits = new Dictionary<string, string>();
                currentTraits.Add("Info", FileUtility.GetFileSizeInFormat(DupeFilesTotalSize) + " deleted successfully");
                DCAnalytics.SendScanSummary(CommonPageData.EventType.DeleteClicked, currentTraits);
            }
            else
            {
                var currentTraits = new Dictionary<string, string>();
                currentTraits.Add("Info", FileUtility.GetFileSizeInFormat(DupeFilesTotalSize) + " deleted successfully");
                DCAnalytics.SendScanSummary(CommonPageData.EventType.SDCardScanCompleted, currentTraits);
            }
        }

        /// <summary>
        /// Counts deletions in a counter stored in CommonPageData and offers the rating dialog on
        /// every second deletion while IsRatingGiven is still no. Example: a stored 3 becomes 4,
        /// which is even, so the dialog appears.
        /// </summary>
        private void ProcessDeletionThreshold()
        {
            var threshold = CommonPageData.ReviewThreshold + 1;
            if (threshold % 2 == 0 && CommonPageData.IsRatingGiven == "no")
            {
                ShowRateDialog();
            }
            CommonPageData.ReviewThreshold = threshold;
        }

        /// <summary>
        /// First of two prompts. Yes leads to GetRatingFromStoreDialog, and No closes without
        /// storing anything, so the prompt returns at the next even count.
        /// </summary>
        void ShowRateDialog()
        {
            var L_title_share = Resources.GetText(Resource.String.share_title_be_part_of_dc);
            var L_msg_share = Resources.GetText(Resource.String.share_message);

            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle(L_title_share ?? "");
            alert.SetMessage(L_msg_share ?? "");
            alert.SetCancelable(false);
            alert.SetPositiveButton(YesText ?? "", (senderAlert, args) =>
            {
                GetRatingFromStoreDialog();
            });

            alert.SetNegativeButton(NoText ?? "", (senderAlert, args) =>
            {
                // no need to show the Shareit dialog on screen, nor to save the state that the user said No
            });

            alert.Create();
            alert.Show();
        }

        void GetRatingFromStoreDialog()
        {
            var L_title_appraisal = Resources.GetText(Resource.String.doYouLikeApp);
            var L_rate_DY_Cleaner = Resources.GetText(Resource.String.rateApp);
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle(L_title_appraisal ?? "");
            alert.SetCancelable(false);
            alert.SetPositiveButton(L_rate_DY_Cleaner ?? "", (senderAlert, args) =>
            {
                RateMyApp();
            });

            alert.SetNegativeButton(NoText ?? "", (senderAlert, args) =>
            {
                // no need to show the Rate dialog on screen, nor to save the state that the user said No
            });

            alert.Create();
            alert.Show();
        }

        /// <summary>
        /// Opens this package's store listing. IsRatingGiven becomes yes only if starting the
        /// activity did not throw, and that stops ProcessDeletionThreshold from asking again.
        /// </summary>
        void RateMyApp()
        {
            try
            {
                Intent i = new Intent(Intent.ActionView);
                i.SetData(Android.Net.Uri.Parse("market://details?id=" + PackageName));
                StartActivity(i);
                CommonPageData.IsRatingGiven = "yes";
            }
            catch (Exception e)
            {
                Log.Error("RateMyApp failed: " + e.Message);
            }
        }

        /// <summary>
        /// Builds DupeFilesList from a fresh scan. It clears the stored file records so old entries
        /// cannot join the new groups, collects paths into a set, processes them into
        /// FileStorageContextService, groups and aggregates them, sends a summary and shows the
        /// results.
        /// </summary>
        async private Task ScanFiles()
        {
            ShowAnalysisPhase();
            var totalFilePaths = new HashSet<string>();

            // Clean Database
            ServicesContainer.FileStorageContextService.CleanFileContents();


            // For internal plus SD, every non-null app external directory is mapped to its volume
            // root and scanned. The running count is passed on so progress continues from the
            // previous volume. A failure on any volume is logged and rethrown, which ends the
            // scan.
            if (CommonPageData.StorageSelected == StorageSelection.InternalPlusSDCard)
            {
                Java.IO.File[] storagePathsInfo = GetExternalFilesDirs(null);
                foreach (var item in storagePathsInfo.Where(x => x != null))
                {
                    var myStoragePath = FileUtility.GetStoragePath(item.AbsolutePath);
                    try
                    {
                        var getFiles = await GetFilePaths(path: myStoragePath, currentFileCount: totalFilePaths.Count);
                        if (getFiles != null)
                            totalFilePaths.UnionWith(getFiles);
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex.Message ?? "");
                        Log.Error(ex.StackTrace);
                        throw;
                    }
                }
            }
            else
            {
                // A null result is replaced by an empty set, so the union and count below never
                // see null.
                totalFilePaths = await GetFilePaths(path: SelectedStoragePath);
                if (totalFilePaths == null)
                {
                    Log.Information($"File are null for: " + SelectedStoragePath);
                    totalFilePaths = new HashSet<string>();
                }

                if (CommonPageData.StorageSelected == StorageSelection.ParallelStorage)
                {
                    // The HashSet drops any path found under both roots.
                    var parallelStorageFiles = await GetFilePaths(ParallelStoragePath);
                    if (parallelStorageFiles != null)
                        totalFilePaths.UnionWith(parallelStorageFiles);
                }
            }


            // With no files, processing and grouping are skipped, but the summary and
            // ShowFinalResults still run.
            if (totalFilePaths.Count > 0)
            {
                RunOnUiThread(() =>
                {
                    var compareTextFormat = Resources.GetText(Resource.String.hashing_and_comparing);
                    analyzingText.Text = compareTextFormat;
                    percentageProgressIndicator.SetProgress(0);
                });

                ShowProcessingPhase();


                // Default and SameSizeAlgo group on a long key and use ProcessFiles; every other
                // algorithm groups on a string key and uses ProcessFilesNonSameContent. The
                // auto-selection preference decides whether aggregated rows start checked.
                if (CommonPageData.DuplicateScanAlgorithmType == ScanAlgorithmType.Default || CommonPageData.DuplicateScanAlgorithmType == ScanAlgorithmType.SameSizeAlgo)
                {
                    await ProcessFiles(totalFilePaths, progressHandler);
                    var grouping_service = FileUtility.GetDuplicatesGroupingService<long>(CommonPageData.DuplicateScanAlgorithmType);
                    var possible_duplicates = grouping_service.GetGroups(await ServicesContainer.FileStorageContextService.GetFileContentModels());
                    if (CommonPageData.DuplicatesAutoSelectionPreference == DuplicatesAutoSelection.Default)
                        await AggregateResults(possible_duplicates);
                    else
                        await AggregateResultsUnChecked(possible_duplicates);
                }
                else
                {
                    await ProcessFilesNonSameContent(totalFilePaths, progressHandler);
                    var grouping_service = FileUtility.GetDuplicatesGroupingService<string>(CommonPageData.DuplicateScanAlgorithmType);
                    var possible_duplicates = grouping_service.GetGroups(await ServicesContainer.FileStorageContextService.GetFileContentModels());
                    if (CommonPageData.DuplicatesAutoSelectionPreference == DuplicatesAutoSelection.Default)
                        await AggregateResults(possible_duplicates);
                    else
                        await AggregateResultsUnChecked(possible_duplicates);

                }
            }

            if (ScanEventType != null)
            {
                var scanSummary = new Dictionary<string, string>();
                // Separator rows are counted as duplicate sets.
                scanSummary.Add("FilesInfo", $"{totalFilePaths.Count} files scanned, {DupeFilesList.Count(x => x.IsGroupSeperatorItem)} duplicate sets found");
                DCAnalytics.SendScanSummary(ScanEventType.Value, scanSummary);
            }

            await ShowFinalResults();
        }


        /// <summary>
        /// Reads the file tree on a pool thread with the global cancellation token.
        /// currentFileCount offsets progress when several roots are scanned in a row. The result
        /// may be null, which the callers handle.
        /// </summary>
        private async Task<HashSet<string>> GetFilePaths(string path, int currentFileCount = 0)
        {
            var getFiles = await Task.Run(async () =>
            {
                Log.Information($"Scanned Path - {path}");
                return await FileUtility.GetSelectedStorageFilePaths(path, fileScanProgressHandler, ServicesContainer.GlobalCancellationTokenSource.Token, currentFileCount);
            });
            
            Log.Information($"Total files retrieved - {getFiles?.Count}");

            return getFiles;
        }

        /// <summary>
        /// All the work runs in an async lambda posted with RunOnUiThread, which is not awaited, so
        /// callers resume as soon as it is posted and before the view is updated. A new adapter is
        /// built over DupeFilesList each time, and the handlers are attached to it.
        /// </summary>
        async private Task ShowFinalResults()
        {
            RunOnUiThread(async () =>
            {
                DupesAdapter = new DuplicateFilesAdapter(this, DupeFilesList);
                DupesRecyclerView.SetAdapter(DupesAdapter);
                DupesAdapter.CheckboxClick += DupesAdapter_CheckboxClick;
                DupesAdapter.ViewFileClick += DupesAdapter_ViewButtonClick;
                int duplicates_count = DupeFilesList.Where(x => x.IsGroupSeperatorItem == true).Count();

                Log.Information($"Total duplicates found {duplicates_count}\n");

                // With auto-selection disabled the total starts at zero; otherwise it is the
                // combined size of every row that is not the main file of its group.
                if (CommonPageData.DuplicatesAutoSelectionPreference == DuplicatesAutoSelection.Disabled)
                    DupeFilesTotalSize = 0;
                else
                    DupeFilesTotalSize = DupeFilesList.Where(x => !x.IsMainFile).Select(x => x.Size).Sum();

                var results_found_text = Resources.GetText(Resource.String.results_found);
                var duplicates_text = Resources.GetText(Resource.String.duplicates);
                var SizeText = Resources.GetText(Resource.String.granted);
                DupesCountTextView.Text = $"{results_found_text} {duplicates_count} {duplicates_text}";
                deleteFileSizeTextView.Text = FileUtility.GetFileSizeInFormat(DupeFilesTotalSize) + " " + SizeText;
                // A short pause comes before the progress view hides and the list, filters and
                // delete button appear. rootLayout is re-enabled here after a sort.
                await Task.Delay(500);

                progressControlsView.Visibility = ViewStates.Invisible;
                DupesCountTextView.Visibility = ViewStates.Visible;
                sortFiltersLayoutView.Visibility = ViewStates.Visible;
                DeleteButton.Visibility = ViewStates.Visible;
                rootLayout.Enabled = true;

                // The logger is closed and file references are disposed once results are on
                // screen, after every scan and every sort.
                LoggerUtility.CloseLogger();
                DisposeFileReferences();
            });
        }

        /// <summary>
        /// Opens the file with a file URI (see the StrictMode policy in OnCreate) and a MIME type
        /// taken from its extension. Example: photo.JPG gives JPG, lowercased to jpg for the
        /// lookup; a name without an extension gives an empty one. Any failure, such as no app for
        /// the type, shows a dialog naming the extension.
        /// </summary>
        private async void DupesAdapter_ViewButtonClick(object sender, DuplicateFilesAdapterClickEventArgs e)
        {
            string extension = null;
            try
            {
                var clickedItem = DupesAdapter?.GetSelectedItem(e.Position);

                if(clickedItem != null)
                {
                    Android.Net.Uri uri = Android.Net.Uri.FromFile(new Java.IO.File(clickedItem.Path));
                    Intent intent = new Intent();
                    intent.SetAction(Android.Content.Intent.ActionView);

                    extension = new string(Path.GetExtension(clickedItem.Name).Where(x => x != '.').Select(x => x).ToArray());

                    string mime = MimeTypeMap.Singleton.GetMimeTypeFromExtension(extension.ToLowerInvariant());

                    intent.SetDataAndType(uri, mime);
                    intent.AddFlags(ActivityFlags.GrantReadUriPermission);
                    intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.NewDocument);

                    StartActivity(intent);
                }
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                Log.Information($"File launch for view failed - {msg}\n");

                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetTitle("File Launch Failed!");
                alert.SetMessage($"Make sure you have an app installed that can open '.{extension}' file type");
                alert.SetPositiveButton("OK", (c, ev) => { });
                alert.Create();
                alert.Show();
            }

            await Task.Delay(1);
        }

        /// <summary>
        /// Toggles one row, moves the running total by its size in the matching direction, then
        /// refreshes only that row. Example: unchecking a 250-byte file lowers a total of 1000 to
        /// 750.
        /// </summary>
        private void DupesAdapter_CheckboxClick(object sender, DuplicateFilesAdapterClickEventArgs e)
        {
            var file = DupesAdapter?.GetSelectedItem(e.Position);
            if (file != null)
            {
                if (file.CheckedState)
                {
                    DupeFilesTotalSize -= file.Size;
                    file.CheckedState = false;
                }
                else
                {
                    DupeFilesTotalSize += file.Size;
                    file.CheckedState = true;
                }

                DupesAdapter.NotifyItemChanged(e.Position);

                var SizeText = Resources.GetText(Resource.String.granted);
                deleteFileSizeTextView.Text = FileUtility.GetFileSizeInFormat(DupeFilesTotalSize) + " " + SizeText;
            }
        }


        /// <summary>
        /// The dialog is cancelable, and dismissing it does nothing. OK starts the billing
        /// connection for the one-time in-app product, and the rest of the purchase follows the
        /// billing events wired in OnStart.
        /// </summary>
        void ShowUpgradeRequiredMsg(string msg_body)
        {
            var msg_title = Resources.GetText(Resource.String.no_purchase_title);
            var action_okay_text = Resources.GetText(Resource.String.action_okay);

            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle(msg_title ?? "");
            alert.SetMessage(msg_body ?? "");
            alert.SetPositiveButton(action_okay_text, (c, ev) =>
            {
                ServicesContainer.GoogleBillingService.StartBillingService(this, new List<string> { "dc_prime_one_time_purchase" }, BillingClient.SkuType.Inapp);
            });
            alert.Create();
            alert.Show();
        }

        /// <summary>
        /// Shown when a transaction completes. It cannot be dismissed, and OK opens a help page in
        /// the browser.
        /// </summary>
        void ShowPurchaseSuccessDialog()
        {
            var action_okay_text = Resources.GetText(Resource.String.action_okay);
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle(Resources.GetText(Resource.String.transaction_complete) ?? "");
            alert.SetMessage(Resources.GetText(Resource.String.transaction_complete_msg) ?? "");
            alert.SetCancelable(false);
            alert.SetPositiveButton(action_okay_text, (c, ev) =>
            {
                var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://support.example/kb/article/13/scan-for-duplicates"));
                StartActivity(intent);
            });
            alert.Create();
            alert.Show();
        }

        /// <summary>
        /// Back finishes the activity. A filter dialog is shown only if the fragment manager has
        /// not saved its state (showing after that throws), the activity is neither finishing nor
        /// destroyed, and the same dialog is not already added, which stops a double tap from
        /// showing it twice.
        /// </summary>
        public void OnClick(View v)
        {
            if (v.Id == backButton.Id)
            {
                Finish();
            }
            else if (v.Id == selectFilterButton.Id)
            {
                if (SupportFragmentManager.IsStateSaved || IsFinishing || IsDestroyed)
                    return;

                if (selectFilterDialog.IsAdded)
                    return;

                selectFilterDialog.Show(SupportFragmentManager, selectFilterDialog.Tag);
            }
            else if (v.Id == sortFilterButton.Id)
            {
                if (SupportFragmentManager.IsStateSaved || IsFinishing || IsDestroyed)
                    return;

                if (sortFilterDialog.IsAdded)
                    return;

                sortFilterDialog.Show(SupportFragmentManager, sortFilterDialog.Tag);
            }

        }

    }
}
