/*
 * Keeps process-wide lookup tables of file extensions by category, plus a few fixed values. The
 * static constructor fills every set once, on first use of any member, by calling each loader in
 * turn. Only the custom set can be rebuilt later, through LoadCustomFileTypes, which reads
 * CommonPageData.CustomExtensionsData. The built-in sets use the default case-sensitive comparer
 * and hold names without dots, so a lookup such as ".jpg" or "Jpg" finds nothing.
 */
using TelveZa.DataLayer;
using System;
using System.Collections.Generic;

namespace TelveZa.Utilities
{
    static class StaticDataStore
    {
        /// <summary>
        /// Holds the read and write external storage permission names, in that order.
        /// </summary>
        internal static readonly string[] STORAGE_PERMISSIONS = { Android.Manifest.Permission.ReadExternalStorage, Android.Manifest.Permission.WriteExternalStorage };

        /// <summary>
        /// The references are readonly, but the contents are not. Field initialisers run before the
        /// static constructor body, so these sets already exist when the loaders add to them.
        /// </summary>
        internal static readonly HashSet<String> ImageFileTypes = new HashSet<String>();
        internal static readonly HashSet<String> AudioFileTypes = new HashSet<String>();
        internal static readonly HashSet<String> VideoFileTypes = new HashSet<String>();
        internal static readonly HashSet<String> DocumentFileTypes = new HashSet<String>();
        internal static readonly HashSet<String> APK_FileTypes = new HashSet<String>();
        internal static readonly HashSet<String> CustomFileTypes = new HashSet<String>();
        internal static readonly HashSet<String> CommonInternalFolders = new HashSet<String>();

        internal const int CurrentAppVersion = 343;

        internal const String SubscriptionStoreProductID = "dc_prime_benefits";
        internal const String OneTimeStoreProductID = "dc_prime_one_time_purchase";

        internal const string Payload = "fenrilin";

        /// <summary>
        /// Any exception thrown here, for example from LoadCustomFileTypes, surfaces as a
        /// TypeInitializationException and leaves the whole class unusable for the rest of the
        /// process.
        /// </summary>
        static StaticDataStore()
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
        /// Both upper and lower case are added because the set compares case-sensitively; a
        /// mixed-case name like "Jpeg" still misses.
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
            // WebM is the only mixed-case entry, and it is added alongside the all-upper and
            // all-lower forms.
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
        /// It clears the set first, so calling it again refreshes the set without leaving stale
        /// entries. If GetExtensions returns null, the set stays empty.
        /// </summary>
        internal static void LoadCustomFileTypes()
        {
            CustomFileTypes.Clear();

            var extensions = FileUtility.GetExtensions(CommonPageData.CustomExtensionsData);

            if (extensions != null)
            {
                foreach (var extension in extensions)
                {
                    // Unlike the built-in sets, these entries are normalised: all leading dots are
                    // stripped and the case is lowered. Both ".MP3" and "..mp3" become "mp3", so
                    // lookups here must lowercase too, and repeats collapse in the set.
                    CustomFileTypes.Add(extension.TrimStart('.').ToLowerInvariant());
                }
            }
        }
        private static void LoadCommonInternalFolders()
        {
            // This is a single lower-case entry, compared case-sensitively like the other sets.
            CommonInternalFolders.Add("downloads");
        }

    }
}
