/*
 * Composite button that inflates the FiltersButton layout into itself and lets callers change the
 * text of its totalsizelabel view through SetText. Its one constructor takes attributes, which is
 * the form used when the view is inflated from XML.
 */
using Android.Content;
using Android.Util;
using Android.Widget;
using Android.Views;

namespace TelveZa.CustomControls
{
    class FiltersButton : FrameLayout
    {
        TextView _textView;

        public FiltersButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            this.Initialize(context);
        }

        private void Initialize(Context context)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.FiltersButton, this, true);
            _textView = this.FindViewById<TextView>(Resource.Id.totalsizelabel);
        }

        public void SetText(string text)
        {
            _textView.Text = text;
        }
    }
}
