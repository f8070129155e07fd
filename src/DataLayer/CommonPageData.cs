/*
 * Exposes app settings as static properties backed by two stores: Plugin.Settings key/value
 * storage through AppSettings, and named Android SharedPreferences files. Each getter rereads its
 * store on every call and copies the result into a private static field, so those fields only echo
 * the last value read or written. Setters write the field and then the store. The
 * SharedPreferences setters reach their files through the SettingsData handles, whose first use
 * seeds a default that the setter then overwrites. Enum settings are saved as string tokens, and a
 * missing or unknown token reads back as a fixed default.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Plugin.Settings.Abstractions;
using Xamarin.Essentials;

namespace TelveZa.DataLayer
{
    /// <summary>
    /// Inherits from SettingsData for its protected preference handles, which the SharedPreferences
    /// setters below use.
    /// </summary>
    public class CommonPageData : SettingsData
    {

        /// <summary>
        /// Default and Selected are aliases of Enabled, and NotSelected is an alias of Disabled, so
        /// each alias shares the underlying value of its target and compares equal to it.
        /// </summary>
        public enum DuplicatesAutoSelection
        {
            Enabled,
            Disabled,
            Default = Enabled,
            Selected = Enabled,
            NotSelected = Disabled
        }

        /// <summary>
        /// Default and Prompt share Enabled's value, and NoPrompt shares Disabled's value.
        /// </summary>
        public enum FilesDeletionPrompt
        {
            Enabled,
            Disabled,
            Default = Enabled,
            Prompt = Enabled,
            NoPrompt = Disabled
        }

        /// <summary>
        /// Values for SelectedScanType, which is kept in memory only.
        /// </summary>
        public enum ScanType
        {
            ImageScan,
            AudioScan,
            VideoScan,
            DocScan,
            APKScan,
            CustomScan
        }

        /// <summary>
        /// Default is an alias of SameContentAlgo, which is also the value
        /// DuplicateScanAlgorithmType falls back to.
        /// </summary>
        public enum ScanAlgorithmType
        {
            SameContentAlgo,
            SameNameAlgo,
            SameNameAndSizeAlgo,
            SameSizeAlgo,
            Default = SameContentAlgo
        }

        /// <summary>
        /// ExcludedFileSizeType saves these member names as they are, and the names must match the
        /// getter's case labels, so renaming or adding a member needs a matching case.
        /// </summary>
        public enum FileSizeExclusionType
        {
            None,
            Tiny,
            Small,
            Medium,
            Large
        }

        /// <summary>
        /// Default, SDCard and AllStorage are aliases, so StorageSelected stores each one under the
        /// token of the member it equals; for example, SDCard is saved as SDCardStorage.
        /// </summary>
        public enum StorageSelection
        {
            InternalStorage,
            ExternalSDCardStorage,
            CustomFolder,
            ParallelStorage,
            InternalPlusSDCard,
            USB,
            Default = InternalStorage,
            SDCard = ExternalSDCardStorage,
            AllStorage = InternalPlusSDCard
        }

        public enum EventType
        {
            UpdateClicked,
            DCAdvertClicked,
            PJAdvertClicked,
            ImageScanClicked,
            AudioScanClicked,
            VideoScanClicked,
            APKScanClicked,
            DocsScanClicked,
            SettingsScanClicked,
            AboutScanClicked,
            DeleteClicked,
            NewsClicked,
            SDCardScanCompleted
        }

        private static string oneTimePriceFormatted;
        public static string OneTimePriceFormatted
        {
            get
            {
                // Returns null until a value has been set, because null is the default passed in.
                oneTimePriceFormatted = AppSettings.GetValueOrDefault("OneTimePriceFormatted", null);
                return oneTimePriceFormatted;
            }
            set
            {
                oneTimePriceFormatted = value;
                AppSettings.AddOrUpdateValue("OneTimePriceFormatted", oneTimePriceFormatted);
            }
        }

        private static string subscriptionPriceFormatted;
        public static string SubscriptionPriceFormatted
        {
            get
            {
                // Same pattern as OneTimePriceFormatted, under its own key.
                subscriptionPriceFormatted = AppSettings.GetValueOrDefault("SubscriptionPriceFormatted", null);
                return subscriptionPriceFormatted;
            }
            set
            {
                subscriptionPriceFormatted = value;
                AppSettings.AddOrUpdateValue("SubscriptionPriceFormatted", subscriptionPriceFormatted);
            }
        }

        private static string customExtensionsData;

        /// <summary>
        /// Reads the numberfiles string resource through the application context on each call.
        /// </summary>
        public static string GetFilesText()
        {
            return Android.App.Application.Context.Resources.GetText(Resource.String.numberfiles);
        }

        /// <summary>
        /// Resolved from CrossSettings.Current on each access; every AppSettings-backed property in
        /// this class reads and writes through it.
        /// </summary>
        private static ISettings AppSettings => Plugin.Settings.CrossSettings.Current;

        public static string CustomExtensionsData
        {
            get
            {
                // The null-forgiving operator only silences the compiler; the property still
                // returns null until CustomExtensions has been set.
                customExtensionsData = AppSettings.GetValueOrDefault("CustomExtensions", null)!;
                return customExtensionsData;
            }
            set
            {
                customExtensionsData = value;
                AppSettings.AddOrUpdateValue("CustomExtensions", customExtensionsData);
            }
        }



        private static bool _isAnyLicensePurchased;
        public static bool IsAnyLicensePurchased
        {
            get
            {
                // Stored under the key Subscribed; reads false until a value is written.
                _isAnyLicensePurchased = AppSettings.GetValueOrDefault("Subscribed", false);
                return _isAnyLicensePurchased;
            }
            set
            {
                _isAnyLicensePurchased = value;
                AppSettings.AddOrUpdateValue("Subscribed", value);
            }
        }

        private static FileSizeExclusionType excludedFileSizeType;
        public static FileSizeExclusionType ExcludedFileSizeType
        {
            get
            {
                // A stored token that matches no case leaves the field at its previous value,
                // which starts as None.
                var fileSize = AppSettings.GetValueOrDefault("ExcludedFileSizes", "None");
                switch (fileSize)
                {
                    case "None":
                        excludedFileSizeType = FileSizeExclusionType.None;
                        break;
                    case "Tiny":
                        excludedFileSizeType = FileSizeExclusionType.Tiny;
                        break;
                    case "Small":
                        excludedFileSizeType = FileSizeExclusionType.Small;
                        break;
                    case "Medium":
                        excludedFileSizeType = FileSizeExclusionType.Medium;
                        break;
                    case "Large":
                        excludedFileSizeType = FileSizeExclusionType.Large;
                        break;
                }
                return excludedFileSizeType;
            }
            set
            {
                excludedFileSizeType = value;
                // Saves the enum's name, so Medium becomes "Medium", which the getter's switch
                // reads back.
                AppSettings.AddOrUpdateValue("ExcludedFileSizes", $"{excludedFileSizeType}");
            }
        }

        private static bool cleanMailPopUpOpened;
        public static bool CleanMailPopUpOpened
        {
            get
            {
                cleanMailPopUpOpened = AppSettings.GetValueOrDefault("CleanMailOpened", false);
                return cleanMailPopUpOpened;
            }
            set
            {
                cleanMailPopUpOpened = value;
                AppSettings.AddOrUpdateValue("CleanMailOpened", value);
            }
        }

        

        /// <summary>
        /// Plain in-memory property: it isn't persisted, and in each process it starts as
        /// ImageScan, the first ScanType member.
        /// </summary>
        public static ScanType SelectedScanType { get; set; }


        
        private static bool hardwareInfoLogged;
        public static bool HardwareInfoLogged
        {
            get
            {
                hardwareInfoLogged = AppSettings.GetValueOrDefault("DeviceInfoLogged", false);
                return hardwareInfoLogged;
            }
            set
            {
                hardwareInfoLogged = value;
                AppSettings.AddOrUpdateValue("DeviceInfoLogged", value);
            }
        }




        private static StorageSelection storageSelected;
        public static StorageSelection StorageSelected
        {
            get
            {
                // Opens MemoryPreference directly instead of through MemorySelectionPreference, so
                // reading never triggers the default seeding in SettingsData.
                var retrievedmemorypreference = Android.App.Application.Context.GetSharedPreferences("MemoryPreference", FileCreationMode.Private);

                // A null or unrecognised token, including InternalStorage, falls to the last
                // branch and reads as InternalStorage.
                var memoryoption = retrievedmemorypreference.GetString("SelectedMemoryOption", null);

                if (memoryoption == "SDCardStorage")
                {
                    storageSelected = StorageSelection.ExternalSDCardStorage;
                }
                else if (memoryoption == "CustomStorage")
                {
                    storageSelected = StorageSelection.CustomFolder;
                }
                else if (memoryoption == "ParallelStorage")
                {
                    storageSelected = StorageSelection.ParallelStorage;
                }
                else if (memoryoption == "InternalPlusSDCardStorage")
                {
                    storageSelected = StorageSelection.InternalPlusSDCard;
                }
                else if (memoryoption == "USB")
                    {
                    StorageSelected = StorageSelection.USB;
                }
                else
                {
                    storageSelected = StorageSelection.InternalStorage;
                }

                return storageSelected;
            }
            set
            {
                storageSelected = value;
                // The first use of MemorySelectionPreference in a process writes InternalStorage,
                // and the PutString below replaces it; Apply updates the in-memory preferences at
                // once and writes to disk in the background.
                var memoryPreferenceEditor = MemorySelectionPreference.Edit();

                if (value == StorageSelection.ExternalSDCardStorage)
                {
                    memoryPreferenceEditor.PutString("SelectedMemoryOption", "SDCardStorage");

                    memoryPreferenceEditor.Apply();
                }
                else if (value == StorageSelection.CustomFolder)
                {
                    memoryPreferenceEditor.PutString("SelectedMemoryOption", "CustomStorage");

                    memoryPreferenceEditor.Apply();
                }
                else if (value == StorageSelection.ParallelStorage)
                {
                    memoryPreferenceEditor.PutString("SelectedMemoryOption", "ParallelStorage");

                    memoryPreferenceEditor.Apply();
                }
                else if (value == StorageSelection.InternalPlusSDCard)
                {
                    memoryPreferenceEditor.PutString("SelectedMemoryOption", "InternalPlusSDCardStorage");

                    memoryPreferenceEditor.Apply();
                }
                else if (value == StorageSelection.USB)
                {
                    memoryPreferenceEditor.PutString("SelectedMemoryOption", "USB");

                    memoryPreferenceEditor.Apply();
                }
                else
                {
                    // Reached by InternalStorage and by any value not matched above.
                    memoryPreferenceEditor.PutString("SelectedMemoryOption", "InternalStorage");

                    memoryPreferenceEditor.Apply();
                }
            }
        }

        private static DuplicatesAutoSelection duplicatesAutoSelectionPreference;
        public static DuplicatesAutoSelection DuplicatesAutoSelectionPreference
        {
            get
            {
                // Only DASDisabled reads as Disabled; a missing key or any other token reads as
                // Enabled.
                var retrieveddupesautoselectionpreference = Android.App.Application.Context.GetSharedPreferences("DupesAutoSelectionStore", FileCreationMode.Private);

                var dupesautoselectionvalue = retrieveddupesautoselectionpreference.GetString("DupesAutoSelectionPreference", null);

                if (dupesautoselectionvalue == "DASDisabled")
                {
                    duplicatesAutoSelectionPreference = DuplicatesAutoSelection.Disabled;
                }
                else
                {
                    duplicatesAutoSelectionPreference = DuplicatesAutoSelection.Enabled;
                }

                return duplicatesAutoSelectionPreference;
            }
            set
            {
                duplicatesAutoSelectionPreference = value;

                var dupesSelectionPreferenceEditor = DupesSelectionPreference.Edit();

                // Aliases such as Selected and Default equal Enabled and take this branch.
                if (value == DuplicatesAutoSelection.Enabled)
                {
                    dupesSelectionPreferenceEditor.PutString("DupesAutoSelectionPreference", "DASEnabled");
                    dupesSelectionPreferenceEditor.Apply();
                }
                else
                {
                    dupesSelectionPreferenceEditor.PutString("DupesAutoSelectionPreference", "DASDisabled");

                    dupesSelectionPreferenceEditor.Apply();
                }
            }
        }


        private static FilesDeletionPrompt filedeletionprompt;
        public static FilesDeletionPrompt FilesDeletionPromptPreference
        {
            get
            {
                var retrievedPreference = Android.App.Application.Context.GetSharedPreferences("DeletionPromptStore", FileCreationMode.Private);


                // Only DelPromptDisabled reads as Disabled; anything else, including a missing
                // key, reads as Enabled.
                var preference = retrievedPreference.GetString("DeletionPromptSetting", null);

                if (preference == "DelPromptDisabled")
                {
                    filedeletionprompt = FilesDeletionPrompt.Disabled;
                }
                else
                {
                    filedeletionprompt = FilesDeletionPrompt.Enabled;
                }

                return filedeletionprompt;
            }
            set
            {
                filedeletionprompt = value;

                var deletionPromptPreferenceEditor = DeletionPromptPreference.Edit();

                if (value == FilesDeletionPrompt.Enabled)
                {
                    deletionPromptPreferenceEditor.PutString("DeletionPromptSetting", "DelPromptEnabled");
                    deletionPromptPreferenceEditor.Apply();
                }
                else
                {
                    deletionPromptPreferenceEditor.PutString("DeletionPromptSetting", "DelPromptDisabled");

                    deletionPromptPreferenceEditor.Apply();
                }
            }
        }

        private static ScanAlgorithmType duplicateScanAlgorithmType;
        public static ScanAlgorithmType DuplicateScanAlgorithmType
        {
            get
            {
                var usedduplicateScanAlgorithm = Android.App.Application.Context.GetSharedPreferences("ScanTypePreferenceStore", FileCreationMode.Private);

                var memoryoption = usedduplicateScanAlgorithm.GetString("ScanTypeOption", null);

                // SameName, SameNameSize and SameSize map to their own algorithms; SameContent,
                // null and any other token fall through to SameContentAlgo.
                if ( memoryoption == "SameName")
                {
                    duplicateScanAlgorithmType = ScanAlgorithmType.SameNameAlgo;
                }
                else if ( memoryoption == "SameNameSize")
                {
                    duplicateScanAlgorithmType = ScanAlgorithmType.SameNameAndSizeAlgo;
                }
                else if ( memoryoption == "SameSize")
                {
                    duplicateScanAlgorithmType = ScanAlgorithmType.SameSizeAlgo;
                }
                else
                {
                    duplicateScanAlgorithmType = ScanAlgorithmType.SameContentAlgo;
                }

                return duplicateScanAlgorithmType;
            }
            set
            {
                duplicateScanAlgorithmType = value;
                var duplicateScanAlgorithm = ScanTypePreference.Edit();

                if (value == ScanAlgorithmType.SameNameAlgo)
                {
                    duplicateScanAlgorithm.PutString("ScanTypeOption", "SameName");

                    duplicateScanAlgorithm.Apply();
                }
                else if (value == ScanAlgorithmType.SameNameAndSizeAlgo)
                {
                    duplicateScanAlgorithm.PutString("ScanTypeOption", "SameNameSize");

                    duplicateScanAlgorithm.Apply();
                }
                else if (value == ScanAlgorithmType.SameSizeAlgo)
                {
                    duplicateScanAlgorithm.PutString("ScanTypeOption", "SameSize");

                    duplicateScanAlgorithm.Apply();
                }
                else
                {
                    // Reached by SameContentAlgo, by its Default alias and by any unmatched value.
                    duplicateScanAlgorithm.PutString("ScanTypeOption", "SameContent");

                    duplicateScanAlgorithm.Apply();
                }
            }
        }

        private static int reviewThreshold;
        public static int ReviewThreshold
        {
            get
            {
                var retrievedReviewCountPreference = Android.App.Application.Context.GetSharedPreferences("DeletionSuccessCountStore", FileCreationMode.Private);

                // Falls back to "0" when the key is missing.
                var reviewdeletecount = retrievedReviewCountPreference.GetString("DeletionSuccessCountSetting", "0");

                // int.Parse throws FormatException if the stored text isn't an integer; the setter
                // writes only value.ToString(), so values it wrote read back unchanged, for
                // example 7 saved as "7".
                reviewThreshold = int.Parse(reviewdeletecount);

                return reviewThreshold;
            }
            set
            {
                reviewThreshold = value;

                var reviewdeletePreferenceEditor = DeletionSuccessCount.Edit();

                string convertedreviewvaluetostring=value.ToString();

                reviewdeletePreferenceEditor.PutString("DeletionSuccessCountSetting", convertedreviewvaluetostring);

                reviewdeletePreferenceEditor.Apply();
                
            }
        }
        private static string isRatingGiven;
        public static string IsRatingGiven
        {
            get
            {
                var retrievedRatingGivenPreference = Android.App.Application.Context.GetSharedPreferences("RatingGivenStore", FileCreationMode.Private);

                // Any string is accepted and returned as stored; the "no" default applies only
                // when the key is missing.
                var ratinghasbeengiven = retrievedRatingGivenPreference.GetString("RatingGivenSetting", "no");

                isRatingGiven = ratinghasbeengiven;

                return isRatingGiven;
            }
            set
            {
                isRatingGiven = value;

                var givenratingPreferenceEditor = RatingGiven.Edit();

                givenratingPreferenceEditor.PutString("RatingGivenSetting", isRatingGiven);

                givenratingPreferenceEditor.Apply();

            }
        }

        private static string firstLaunch;
        public static string FirstLaunch
        {
            get
            {
                var retrievedFirstPreference = Android.App.Application.Context.GetSharedPreferences("IsFirstTimeStore", FileCreationMode.Private);

                // Reads "yes" until the key is first written.
                var firstTime = retrievedFirstPreference.GetString("IsFirstTimeSetting", "yes");

                firstLaunch = firstTime;

                return firstLaunch;
            }
            set
            {
                firstLaunch = value;

                var firstTimePreferenceEditor = IsFirstTime.Edit();

                firstTimePreferenceEditor.PutString("IsFirstTimeSetting", firstLaunch);

                firstTimePreferenceEditor.Apply();

            }
        }
    }
}
