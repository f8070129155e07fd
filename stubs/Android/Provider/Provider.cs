// Stands in for the Android host (Android.Provider): settings actions and document Uris.
using AndroidHost;

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionManageAppAllFilesAccessPermission = "android.settings.MANAGE_APP_ALL_FILES_ACCESS_PERMISSION";
    }

    public static class DocumentsContract
    {
        public static Android.Net.Uri BuildDocumentUriUsingTree(Android.Net.Uri treeUri, string documentId) =>
            Android.Net.Uri.Parse($"content://{treeUri.Authority}/tree/{Android.Net.Uri.Encode(Documents.TreeId(treeUri))}/document/{Android.Net.Uri.Encode(documentId)}");
    }
}
