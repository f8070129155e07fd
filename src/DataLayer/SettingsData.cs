/*
 * Holds lazily opened handles to the named SharedPreferences files that CommonPageData's setters
 * write through. On the first access in a process, each property opens its file, stores the handle
 * in its static field, and then writes and applies its default value for that file's key; later
 * accesses return the cached handle. The seeding runs whether or not the key already holds a
 * value, so a value saved in an earlier run is replaced by the default on that first access.
 */
using Android.App;
using Android.Content;

namespace TelveZa.DataLayer
{
    /// <summary>
    /// The handles are protected static, so only derived classes such as CommonPageData can reach
    /// them.
    /// </summary>
    public abstract class SettingsData
    {

        #region variables
        //preferences and configuration holders
        private static ISharedPreferences memorySelectionPreference;
        protected static ISharedPreferences MemorySelectionPreference
        {
            get
            {
                if (memorySelectionPreference == null)
                {
                    // Assigning through the property before calling Edit on it means the next read
                    // finds the field set and returns the handle instead of seeding again.
                    MemorySelectionPreference = Android.App.Application.Context.GetSharedPreferences("MemoryPreference", FileCreationMode.Private);

                    var memoryPreferenceEditor = MemorySelectionPreference.Edit();

                    // InternalStorage is the same token that CommonPageData.StorageSelected writes
                    // for internal storage.
                    memoryPreferenceEditor.PutString("SelectedMemoryOption", "InternalStorage");

                    memoryPreferenceEditor.Apply();
                }

                return memorySelectionPreference;
            }
            // A derived class can replace the handle; assigning null makes the next read reopen
            // and reseed the file.
            set { memorySelectionPreference = value; }
        }

        static ISharedPreferences _scantypePreference;
        protected static ISharedPreferences ScanTypePreference
        {
            get
            {
                if (_scantypePreference == null)
                {
                    ScanTypePreference = Application.Context.GetSharedPreferences("ScanTypePreferenceStore", FileCreationMode.Private);

                    var scantypePrefEditor = ScanTypePreference.Edit();

                    // SameContent is the token that reads back as SameContentAlgo.
                    scantypePrefEditor.PutString("ScanTypeOption", "SameContent");

                    scantypePrefEditor.Apply();
                }

                return _scantypePreference;
            }
            set { _scantypePreference = value; }
        }

        private static ISharedPreferences dupesselectionpreference;
        protected static ISharedPreferences DupesSelectionPreference
        {
            get
            {
                if (dupesselectionpreference == null)
                {
                    DupesSelectionPreference = Android.App.Application.Context.GetSharedPreferences("DupesAutoSelectionStore", FileCreationMode.Private);

                    var dupesSelPreferenceEditor = DupesSelectionPreference.Edit();

                    // DASEnabled reads back as DuplicatesAutoSelection.Enabled.
                    dupesSelPreferenceEditor.PutString("DupesAutoSelectionPreference", "DASEnabled");

                    dupesSelPreferenceEditor.Apply();
                }

                return dupesselectionpreference;
            }
            set { dupesselectionpreference = value; }
        }

        private static ISharedPreferences deletionpromptpreference;
        protected static ISharedPreferences DeletionPromptPreference
        {
            get
            {
                if (deletionpromptpreference == null)
                {
                    DeletionPromptPreference = Android.App.Application.Context.GetSharedPreferences("DeletionPromptStore", FileCreationMode.Private);

                    var deletionPromptPreferenceEditor = DeletionPromptPreference.Edit();

                    // DelPromptEnabled reads back as FilesDeletionPrompt.Enabled.
                    deletionPromptPreferenceEditor.PutString("DeletionPromptSetting", "DelPromptEnabled");

                    deletionPromptPreferenceEditor.Apply();
                }

                return deletionpromptpreference;
            }
            set { deletionpromptpreference = value; }
        }

        private static ISharedPreferences deletionSuccessCount;
        protected static ISharedPreferences DeletionSuccessCount
        {
            get
            {
                if (deletionSuccessCount == null)
                {
                    DeletionSuccessCount = Android.App.Application.Context.GetSharedPreferences("DeletionSuccessCountStore", FileCreationMode.Private);

                    var deletionReviewPreferenceEditor = DeletionSuccessCount.Edit();

                    // The count is stored as a string, matching how ReviewThreshold parses it with
                    // int.Parse.
                    deletionReviewPreferenceEditor.PutString("DeletionSuccessCountSetting", "0");

                    deletionReviewPreferenceEditor.Apply();
                }

                return deletionSuccessCount;
            }
            set { deletionSuccessCount = value; }
        }

        private static ISharedPreferences ratingGiven;
        protected static ISharedPreferences RatingGiven
        {
            get
            {
                if (ratingGiven == null)
                {
                    RatingGiven = Android.App.Application.Context.GetSharedPreferences("RatingGivenStore", FileCreationMode.Private);

                    var ratingGivenPreferenceEditor = RatingGiven.Edit();

                    // The same "no" default that IsRatingGiven falls back to when the key is
                    // missing.
                    ratingGivenPreferenceEditor.PutString("RatingGivenSetting", "no");

                    ratingGivenPreferenceEditor.Apply();
                }

                return ratingGiven;
            }
            set { ratingGiven = value; }
        }

        private static ISharedPreferences isFirstTime;
        protected static ISharedPreferences IsFirstTime
        {
            get
            {
                if ( isFirstTime == null)
                {
                    IsFirstTime = Android.App.Application.Context.GetSharedPreferences("IsFirstTimeStore", FileCreationMode.Private);

                    var isFirstTimePreferenceEditor = IsFirstTime.Edit();

                    // Matches the "yes" default that FirstLaunch returns for a missing key.
                    isFirstTimePreferenceEditor.PutString("IsFirstTimeSetting", "yes");

                    isFirstTimePreferenceEditor.Apply();

                }

                return isFirstTime;
            }
            set { isFirstTime = value; }
        }

       

      
        #endregion

    }
}
