/*
 * Caches the name, size, path, date, checkbox and thumbnail views of a main-file row once, and
 * passes checkbox and thumbnail clicks to adapter callbacks as the row's position.
 */
using System;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;


namespace TelveZa.ViewHolders
{
    public class MainFileViewHolder:RecyclerView.ViewHolder
    {
        public TextView? MainFileNameView { get; set; }
        public TextView? MainFileSizeView { get; set; }
        public TextView? MainFilePathView { get; set; }
        public TextView? MainFileModifiedDateView { get; set; }

        public CheckBox? MainFileCheckBox { get; set; }
        public ImageView? MainFileImageView { get; set; }
        /// <summary>
        /// Both callbacks receive only a position, so the adapter owns mapping it back to its data
        /// item.
        /// </summary>
        public MainFileViewHolder(View itemview, Action<int>fileviewbuttonlistener, Action<int> checkboxlistener):base(itemview)
        {
            MainFileNameView = itemview.FindViewById<TextView>(Resource.Id.mainFileNameView);
            MainFileSizeView = itemview.FindViewById<TextView>(Resource.Id.mainFileSizeView);
            MainFilePathView = itemview.FindViewById<TextView>(Resource.Id.mainFilePathView);
            MainFileModifiedDateView = itemview.FindViewById<TextView>(Resource.Id.mainFileDateView);

            MainFileCheckBox = itemview.FindViewById<CheckBox>(Resource.Id.mainFileCheckBox);
            MainFileImageView = itemview.FindViewById<ImageView>(Resource.Id.mainFileImageView);

            // The layout must contain both the checkbox and the image, because the handlers attach
            // with no null check. The position is read when the click happens, not now, so a
            // recycled holder reports the item it currently shows.
            MainFileCheckBox.Click += (sender, e) =>
            {
                checkboxlistener(base.Position);
            };
            MainFileImageView.Click += (sender, e) =>
            {
                fileviewbuttonlistener(base.Position);
            };
        }
    }
}
