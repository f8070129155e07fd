// Stands in for the Android host (ContentResolver): opens documents the person picked, by their
// content Uri, on the real file behind it; keeps persisted Uri grants in the device's settings.
using System.IO;
using AndroidHost;

namespace Android.Content
{
    public class ContentResolver : Java.Lang.Object
    {
        public Stream OpenOutputStream(Android.Net.Uri uri)
        {
            string real = Device.ToReal(Documents.AndroidPath(uri)) ?? throw new FileNotFoundException("No file for " + uri);
            return new FileStream(real, FileMode.Create, FileAccess.Write);
        }

        public void TakePersistableUriPermission(Android.Net.Uri uri, ActivityFlags modeFlags) =>
            Device.SetSetting("uri_grant " + uri, ((int)modeFlags).ToString());
    }
}
