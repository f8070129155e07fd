// Stands in for the Android host (AndroidX.DocumentFile): documents of the storage provider, by
// tree or single Uri, over the real files the device folder holds; Delete deletes for real.
using System.IO;
using Android.Content;
using AndroidHost;

namespace AndroidX.DocumentFile.Provider
{
    public class DocumentFile : Java.Lang.Object
    {
        readonly string docId;
        DocumentFile(Android.Net.Uri uri, string docId) { Uri = uri; this.docId = docId; }

        public static DocumentFile FromTreeUri(Context context, Android.Net.Uri treeUri)
        {
            string id = Documents.DocumentId(treeUri);
            return new DocumentFile(Android.Provider.DocumentsContract.BuildDocumentUriUsingTree(treeUri, id), id);
        }

        public static DocumentFile FromSingleUri(Context context, Android.Net.Uri singleUri) => new(singleUri, Documents.DocumentId(singleUri));

        public Android.Net.Uri Uri { get; }
        string AndroidPath => Device.FromDocumentId(docId);
        string Real => Device.ToReal(AndroidPath);
        public string Name => Exists() ? new Java.IO.File(AndroidPath).Name : null;
        bool Exists() => Real != null && (File.Exists(Real) || Directory.Exists(Real));

        public bool Delete()
        {
            if (Real == null) return false;
            if (File.Exists(Real)) File.Delete(Real);
            else if (Directory.Exists(Real)) Directory.Delete(Real, true);
            else return false;
            return true;
        }
    }
}
