// Stands in for the Android host (Android.Widget): texts, buttons, text fields, images, layouts and
// toasts. They keep what the app sets so the host can show the screen and the person can act on it.
using Android.Content;
using Android.Util;
using Android.Views;
using AndroidHost;

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs is LayoutAttributes a) { text = a.Text ?? ""; Hint = a.Hint; }
        }

        public string Text
        {
            get => text;
            set { Changing(); text = value ?? ""; }
        }

        internal string Hint;
        public void SetTextColor(Android.Graphics.Color color) => Changing();
    }

    public class Button : TextView
    {
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
    }

    public class EditText : TextView
    {
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
    }

    public class ImageView : View
    {
        internal string ImageName;

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs is LayoutAttributes a && a.Image != 0) ImageName = AppResources.NameOrNull(a.Image);
        }

        public void SetImageResource(int resId) { Changing(); ImageName = AppResources.CheckImage(resId); }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        readonly string text;
        Toast(string text) { this.text = text; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new(text);
        public void Show() => Host.ShowToast(text);
    }
}
