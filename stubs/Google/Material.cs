// Stands in for the Android host (Google Material components): the circular progress indicator.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Google.Android.Material.ProgressIndicator
{
    public class CircularProgressIndicator : View
    {
        public CircularProgressIndicator(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}
