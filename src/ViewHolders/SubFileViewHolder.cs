/*
 * Follows the main-file row pattern but uses the sub-file layout ids. It finds six child views
 * once and reports checkbox and thumbnail clicks by position.
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;


namespace TelveZa.ViewHolders
{
    public class SubFileViewHolder : RecyclerView.ViewHolder
	{
        public TextView? SubFileNameView { get; set; }
        public TextView? SubFileSizeView { get; set; }
        public TextView? SubFilePathView { get; set; }
        public TextView? SubFileModifiedDateView { get; set; }
        public CheckBox? SubFileCheckBox { get; set; }
        public ImageView? SubFileImageView { get; set; }
		/// <summary>
		/// The two actions come from the adapter and take the row position, which leaves finding
		/// the item to the caller.
		/// </summary>
		public SubFileViewHolder(View itemview, Action<int> fileviewbuttonlistener, Action<int> checkboxlistener) : base(itemview)
		{
            SubFileNameView = itemview.FindViewById<TextView>(Resource.Id.subFileNameView);
            SubFileSizeView = itemview.FindViewById<TextView>(Resource.Id.subFileSizeView);
            SubFilePathView = itemview.FindViewById<TextView>(Resource.Id.subFilePathView);
            SubFileModifiedDateView = itemview.FindViewById<TextView>(Resource.Id.subFileDateView);

            SubFileCheckBox = itemview.FindViewById<CheckBox>(Resource.Id.subFileCheckBox);
            SubFileImageView = itemview.FindViewById<ImageView>(Resource.Id.subFileImageView);

            // The position is read inside the handler at click time, so reusing the holder for
            // another row keeps the reported index correct. A missing view id would fail here,
            // when the handler is subscribed.
            SubFileCheckBox.Click += (sender, e) =>
            {
                checkboxlistener(base.Position);
            };
            SubFileImageView.Click += (sender, e) =>
            {
                fileviewbuttonlistener(base.Position);
            };
        }
	}

}
