/*
 * Caches the views of one duplicate-file row and routes its taps. The checkbox icon goes to one
 * callback and the file-type icon to another, each given the row view and its current adapter
 * position. Taps elsewhere on the row are not handled here.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using TelveZa.Adapters;
using System;

namespace TelveZa.ViewHolders
{
    public class DuplicateFileViewHolder : RecyclerView.ViewHolder
    {
        public LinearLayout Container { get; private set; }
        public TextView Title { get; private set; }
        public TextView Size { get; private set; }
        public TextView LastModified { get; private set; }
        public TextView FilePath { get; private set; }
        public ImageView imgCheckbox { get; private set; }
        public ImageView imgFileType { get; set; }

        public DuplicateFileViewHolder(View itemView, Action<DuplicateFilesAdapterClickEventArgs> checkboxListener, Action<DuplicateFilesAdapterClickEventArgs> viewFileListener) : base(itemView)
        {
            Container = itemView.FindViewById<LinearLayout>(Resource.Id.mainContainer);
            Title = itemView.FindViewById<TextView>(Resource.Id.itemTitle);
            Size = itemView.FindViewById<TextView>(Resource.Id.itemSize);
            LastModified = itemView.FindViewById<TextView>(Resource.Id.itemLastModified);
            FilePath = itemView.FindViewById<TextView>(Resource.Id.itemPath);
            imgCheckbox = itemView.FindViewById<ImageView>(Resource.Id.imgCheckbox);
            imgFileType = itemView.FindViewById<ImageView>(Resource.Id.imgFileType);
            // The position is read when the tap happens, not when the holder is built, because the
            // holder is reused for other items. It can be -1 while the item is being removed.
            imgCheckbox.Click += (sender, e) => checkboxListener(new DuplicateFilesAdapterClickEventArgs { View = itemView, Position = base.BindingAdapterPosition });
            imgFileType.Click += (sender, e) => viewFileListener(new DuplicateFilesAdapterClickEventArgs { View = itemView, Position = base.BindingAdapterPosition });
        }
    }
}
