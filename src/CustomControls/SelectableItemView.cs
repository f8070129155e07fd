/*
 * Composite view that inflates the SelectableItem layout into itself and keeps its frame and text
 * view, so callers can set the label and switch between a selected and a deselected look.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;
using Android.Views;

namespace TelveZa.CustomControls
{
    class SelectableItemView : FrameLayout
    {
        private TextView ContentText;
        private FrameLayout ContentLayout;

        public SelectableItemView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        private void Initialize(Context context)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.SelectableItem, this, true);

            ContentLayout = this.FindViewById<FrameLayout>(Resource.Id.contentFrame);
            ContentText = this.FindViewById<TextView>(Resource.Id.contentText);
        }

        public void SetText(string text)
        {
            ContentText.Text = text;
        }

        public void SetSelect(bool newSelect)
        {
            // Selection isn't stored: the view shows whatever the last SetSelect call chose, white
            // text on btn_shape_bg for true and black text on btn_shape_bg_deselect for false.
            ContentText.SetTextColor(newSelect ? Color.White : Color.Black);
            ContentLayout.SetBackgroundResource(newSelect ? Resource.Drawable.btn_shape_bg : Resource.Drawable.btn_shape_bg_deselect);
        }
    }
}
