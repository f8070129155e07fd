/*
 * Shows duplicate-file results as one flat list. Group separator entries become "Set N" header
 * rows, and all other entries become file rows showing name, size, date, path and a checked or
 * unchecked box. GetItemViewType picks the row kind from each entry's IsGroupSeperatorItem flag,
 * OnCreateViewHolder inflates the matching layout and OnBindViewHolder fills it. File rows get two
 * callbacks that raise CheckboxClick and ViewFileClick. The entry list is the caller's own list,
 * and RemoveItem changes it in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using DCAndroid.Data.Models;
using TelveZa.Utilities;
using TelveZa.ViewHolders;

namespace TelveZa.Adapters
{
    public class DuplicateFilesAdapterClickEventArgs : EventArgs
    {
        public View View { get; set; }
        public int Position { get; set; }
    }

    internal class DuplicateFilesAdapter : RecyclerView.Adapter
    {
        //FIELD
        const int SetHeaderViewType = 0;
        const int FileViewType = 1;

        public event EventHandler<DuplicateFilesAdapterClickEventArgs> CheckboxClick;
        public event EventHandler<DuplicateFilesAdapterClickEventArgs> ViewFileClick;
        Context Context;
        /// <summary>
        /// This is the same list instance the caller passed, so removals made by RemoveItem show up
        /// in the caller's list too.
        /// </summary>
        List<DuplicateItemModel> DupeItems;

        //CONSTRUCTOR
        public DuplicateFilesAdapter(Context context, List<DuplicateItemModel> dupeItems)
        {
            Context = context;
            DupeItems = dupeItems;
        }

        //OVERRIDE METHODS
        public override int ItemCount => DupeItems?.Count ?? 0;

        public override int GetItemViewType(int position)
        {
            return DupeItems[position].IsGroupSeperatorItem ? SetHeaderViewType : FileViewType;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == SetHeaderViewType)
            {
                View headerView = LayoutInflater.From(parent.Context)?.Inflate(Resource.Layout.duplicate_set_header_row, parent, false);
                return new DuplicateSetHeaderViewHolder(headerView);
            }

            // Any view type other than the header type gets a file row.
            View view = LayoutInflater.From(parent.Context)?.Inflate(Resource.Layout.duplicate_file_row, parent, false);
            return new DuplicateFileViewHolder(view, OnCheckboxClick, OnViewFileClick);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            var item = DupeItems[position];
            if (viewHolder is DuplicateSetHeaderViewHolder header)
            {
                // The entry's ID becomes the header text, so ID 3 shows "Set 3".
                header.SetCountHeader.Text = $"Set {item.ID}";
            }
            else if (viewHolder is DuplicateFileViewHolder holder)
            {
                holder.Title.Text = item.Name;
                holder.Size.Text = FileUtility.GetFileSizeInFormat(item.Size);
                // The "g" format gives the short date and short time in the current culture.
                holder.LastModified.Text = item.CreatedDateStamp.ToString("g");
                holder.FilePath.Text = item.Path;
                holder.imgCheckbox.SetImageResource(item.CheckedState ? Resource.Drawable.checkbox_checked : Resource.Drawable.checkbox_unchecked);
                holder.imgFileType.SetImageResource(Resource.Drawable.ic_file);
            }
        }

        //METHODS
        public DuplicateItemModel GetSelectedItem(int position)
        {
            // A position outside the list yields null instead of throwing.
            return DupeItems.ElementAtOrDefault(position);
        }

        public void RemoveItem(DuplicateItemModel item)
        {
            // IndexOf finds the first entry equal to item, and an item that is not in the list is
            // ignored.
            var index = DupeItems.IndexOf(item);
            if (index >= 0)
            {
                DupeItems.RemoveAt(index);
                // The removal is notified with the same index, so only that row leaves the view.
                NotifyItemRemoved(index);
            }
        }

        //EVENTS
        private void OnCheckboxClick(DuplicateFilesAdapterClickEventArgs args)
        {
            CheckboxClick?.Invoke(this, args);
        }

        private void OnViewFileClick(DuplicateFilesAdapterClickEventArgs args)
        {
            ViewFileClick?.Invoke(this, args);
        }
    }
}
