// Stands in for the Android host: the external storage documents provider, whose document ids
// ("primary:DCIM/Camera", "1A2B-3C4D:Music") name places on the device's volumes.
using System;
using Uri = Android.Net.Uri;

namespace AndroidHost
{
    internal static class Documents
    {
        internal const string Authority = "com.android.externalstorage.documents";

        internal static Uri TreeUri(string docId) => Uri.Parse($"content://{Authority}/tree/{Uri.Encode(docId)}");
        internal static Uri DocumentUri(string docId) => Uri.Parse($"content://{Authority}/document/{Uri.Encode(docId)}");

        // The document a Uri names: .../document/<id> or, for a tree alone, the tree's own id.
        internal static string DocumentId(Uri uri)
        {
            var s = uri.PathSegments;
            if (uri.Authority != Authority || s.Count < 2) throw new ArgumentException("Not a storage document Uri: " + uri);
            int doc = s.IndexOf("document");
            return doc >= 0 && doc + 1 < s.Count ? s[doc + 1] : s[1];
        }

        internal static string TreeId(Uri uri) =>
            uri.PathSegments.Count >= 2 && uri.PathSegments[0] == "tree" ? uri.PathSegments[1] : throw new ArgumentException("Not a tree Uri: " + uri);

        internal static string AndroidPath(Uri uri) => uri.Scheme == "file" ? uri.Path : Device.FromDocumentId(DocumentId(uri));
    }
}
