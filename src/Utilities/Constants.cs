/*
 * Holds compile-time values shared across the app: a theme reference, size and dimension limits,
 * display names, store product IDs, a validation pattern, log names, external link strings and a
 * SQL statement.
 */
namespace TelveZa.Utilities
{
    class Constants
    {
        internal const string KTheme = "@style/AppTheme";
        /// <summary>
        /// Evaluates to 1024 × 1024 × 1024 = 1,073,741,824.
        /// </summary>
        internal const uint FILE_SIZE_LIMIT = 1024 * 1024 * 1024;
        internal const int IMAGE_DIMENSION = 60;
        internal const float VIDEO_THUMBNAIL_SIZE_MULTIPLIER = 0.3f;
        internal const string FREEVERSION = "Duplicates Cleaner";
        internal const string PRIMEVERSION = "Duplicates Cleaner Prime";
        /// <summary>
        /// These two IDs repeat SubscriptionStoreProductID and OneTimeStoreProductID in
        /// StaticDataStore, so a change must be made in both places.
        /// </summary>
        internal const string SUBSCRIPTION_STORE_PRODUCT_ID = "dc_prime_benefits";
        internal const string ONE_TIME_STORE_PRODUCT_ID = "dc_prime_one_time_purchase";
        /// <summary>
        /// Accepts an optional leading comma followed by comma-separated letter-or-digit tokens.
        /// ",jpg,png" and "mp3" match, but spaces, dots or a trailing comma, as in "jpg,", fail.
        /// </summary>
        internal const string CustomExtensionsPattern = @"^,?[A-Za-z0-9]+(,[A-Za-z0-9]+)*$";
        internal const string LOG_FILE_NAME = "FenrilinDCLog";
        internal const string LOG_FOLDER_NAME = "logs";
        internal const string SEPARATOR = "\n--------------------------\n";
        internal const string SUPPORT_LINK = "https://lanmetec.bolddesk.com/";
        internal const string DC_BLOG_LINK = "https://lanmetec.com/kcblog/category/duplicates-cleaner/";
        internal const string DC_PC_LINK = "https://www.microsoft.com/en-us/p/duplicates-cleaner/9pmxpz18cz49?ocid=badge";
        internal const string PJLINK = "https://apps.microsoft.com/store/detail/pdf-jack/9NBLGGH1P3P6?hl=en-us&gl=us&rtc=1";
        internal const string DC_ANDROID_KB_LINK = "https://lanmetec.bolddesk.com/kb/article/13/scan-for-duplicates";
        /// <summary>
        /// It has no WHERE clause, so it empties the whole DuplicateItemModels table.
        /// </summary>
        internal const string DB_CLEAR = "DELETE FROM DuplicateItemModels";

    }
}
