/*
 * Holds app-wide constants and the extension sets that sort files into image, audio, video,
 * document, package and custom groups. The static constructor fills every set once, on the first
 * use of any member. The sets use the default case-sensitive string comparer, which is why each
 * extension is listed in both lower and upper case; a mixed spelling such as Jpg matches nothing.
 * The custom set can be rebuilt later through its internal loader.
 */
using System;
using System.Collections.Generic;
using TelveZa.DataLayer;

namespace TelveZa.Utilities
{
    static class DataStore
    {
        /// <summary>
        /// The update check reports a newer version only when the published code is greater than
        /// this value, for example 344 against 343.
        /// </summary>
        internal const int CurrentAppVersion = 343;

        /// <summary>
        /// The read and write external storage permissions, grouped so they can be requested
        /// together.
        /// </summary>
        internal static readonly string[] STORAGE_PERMISSIONS = {
        Android.Manifest.Permission.ReadExternalStorage,
        Android.Manifest.Permission.WriteExternalStorage
    };

        internal const string SubscriptionStoreProductID = "dc_prime_benefits";
        internal const string OneTimeStoreProductID = "dc_prime_one_time_purchase";
        internal const string Payload = "fenrilin";

        /// <summary>
        /// The set references are readonly but their contents are not; only the loaders below add
        /// to them.
        /// </summary>
        internal static readonly HashSet<string> ImageFileTypes = new HashSet<string>();
        internal static readonly HashSet<string> AudioFileTypes = new HashSet<string>();
        internal static readonly HashSet<string> VideoFileTypes = new HashSet<string>();
        internal static readonly HashSet<string> DocumentFileTypes = new HashSet<string>();
        internal static readonly HashSet<string> APK_FileTypes = new HashSet<string>();
        internal static readonly HashSet<string> CustomFileTypes = new HashSet<string>();
        internal static readonly HashSet<string> CommonInternalFolders = new HashSet<string>();

        /// <summary>
        /// Runs once, before the first member access. The custom loader reads CommonPageData at
        /// that moment, so the custom extensions reflect that value until they are reloaded.
        /// </summary>
        static DataStore()
        {
            LoadImageTypes();
            LoadAudioTypes();
            LoadVideoTypes();
            LoadDocTypes();
            LoadAPKTypes();
            LoadCustomFileTypes();
            LoadCommonInternalFolders();
        }

        /// <summary>
        /// Every extension is stored without a leading dot, in both cases, so exact lookups succeed
        /// for either spelling.
        /// </summary>
        private static void LoadImageTypes()
        {
            ImageFileTypes.Add("JPG");
            ImageFileTypes.Add("jpg");
            ImageFileTypes.Add("JPEG");
            ImageFileTypes.Add("jpeg");
            ImageFileTypes.Add("PNG");
            ImageFileTypes.Add("png");
            ImageFileTypes.Add("GIF");
            ImageFileTypes.Add("gif");
            ImageFileTypes.Add("TIFF");
            ImageFileTypes.Add("tiff");
            ImageFileTypes.Add("TIF");
            ImageFileTypes.Add("tif");
            ImageFileTypes.Add("bmp");
            ImageFileTypes.Add("BMP");
            ImageFileTypes.Add("heif");
            ImageFileTypes.Add("HEIF");
            ImageFileTypes.Add("eps");
            ImageFileTypes.Add("EPS");
            ImageFileTypes.Add("raw");
            ImageFileTypes.Add("RAW");
        }
        private static void LoadAudioTypes()
        {
            AudioFileTypes.Add("mp3");
            AudioFileTypes.Add("MP3");
            AudioFileTypes.Add("wav");
            AudioFileTypes.Add("WAV");
            AudioFileTypes.Add("WMA");
            AudioFileTypes.Add("wma");
            AudioFileTypes.Add("M4A");
            AudioFileTypes.Add("m4a");
            AudioFileTypes.Add("FLAC");
            AudioFileTypes.Add("flac");
            AudioFileTypes.Add("AAC");
            AudioFileTypes.Add("aac");
            AudioFileTypes.Add("amr");
            AudioFileTypes.Add("AMR");
            AudioFileTypes.Add("opus");
            AudioFileTypes.Add("OPUS");
            AudioFileTypes.Add("asf");
            AudioFileTypes.Add("ASF");
            AudioFileTypes.Add("asx");
            AudioFileTypes.Add("ASX");
            AudioFileTypes.Add("midi");
            AudioFileTypes.Add("MIDI");
        }

        private static void LoadVideoTypes()
        {
            VideoFileTypes.Add("MP4");
            VideoFileTypes.Add("mp4");
            VideoFileTypes.Add("AVI");
            VideoFileTypes.Add("avi");
            VideoFileTypes.Add("VOB");
            VideoFileTypes.Add("vob");
            VideoFileTypes.Add("MKV");
            VideoFileTypes.Add("mkv");
            VideoFileTypes.Add("FLV");
            VideoFileTypes.Add("flv");
            VideoFileTypes.Add("3GP");
            VideoFileTypes.Add("3gp");
            VideoFileTypes.Add("MOV");
            VideoFileTypes.Add("mov");
            VideoFileTypes.Add("WMV");
            VideoFileTypes.Add("wmv");
            VideoFileTypes.Add("WEBM");
            // WebM is the only mixed-case spelling listed, because lookups match exact case.
            VideoFileTypes.Add("WebM");
            VideoFileTypes.Add("webm");
        }

        private static void LoadDocTypes()
        {
            DocumentFileTypes.Add("pdf");
            DocumentFileTypes.Add("PDF");
            DocumentFileTypes.Add("doc");
            DocumentFileTypes.Add("DOC");
            DocumentFileTypes.Add("docx");
            DocumentFileTypes.Add("DOCX");
            DocumentFileTypes.Add("RTF");
            DocumentFileTypes.Add("rtf");
            DocumentFileTypes.Add("XLS");
            DocumentFileTypes.Add("XLSX");
            DocumentFileTypes.Add("xls");
            DocumentFileTypes.Add("xlsx");
            DocumentFileTypes.Add("ppt");
            DocumentFileTypes.Add("PPT");
            DocumentFileTypes.Add("pptx");
            DocumentFileTypes.Add("PPTX");
            DocumentFileTypes.Add("mobi");
            DocumentFileTypes.Add("MOBI");
            DocumentFileTypes.Add("epub");
            DocumentFileTypes.Add("EPUB");
            DocumentFileTypes.Add("rar");
            DocumentFileTypes.Add("RAR");
            DocumentFileTypes.Add("zip");
            DocumentFileTypes.Add("ZIP");
            DocumentFileTypes.Add("txt");
            DocumentFileTypes.Add("TXT");
            DocumentFileTypes.Add("cbr");
            DocumentFileTypes.Add("CBR");
            DocumentFileTypes.Add("cbz");
            DocumentFileTypes.Add("CBZ");
            DocumentFileTypes.Add("fb2");
            DocumentFileTypes.Add("FB2");
            DocumentFileTypes.Add("ttf");
            DocumentFileTypes.Add("TTF");
        }

        private static void LoadAPKTypes()
        {
            APK_FileTypes.Add("apk");
            APK_FileTypes.Add("APK");

        }

        /// <summary>
        /// Internal so it can run again after the custom extension data changes. Clearing first
        /// drops extensions the user removed, instead of only adding new ones.
        /// </summary>
        internal static void LoadCustomFileTypes()
        {
            CustomFileTypes.Clear();

            var result = FileUtility.GetExtensions(CommonPageData.CustomExtensionsData);

            // A null result leaves the set empty instead of throwing.
            if (result is not null)
            {
                foreach (var ext in result)
                {
                    // Leading dots are removed to match the dotless form the other sets use, so
                    // .abc and ..abc both become abc. The set ignores duplicates.
                    CustomFileTypes.Add(ext.TrimStart('.'));
                }
            }
        }

        private static void LoadCommonInternalFolders()
        {
            // Only the lower-case spelling is stored, so an exact lookup of Downloads would not
            // match.
            CommonInternalFolders.Add("downloads");
        }
    }
}
