/*
 * Shows duplicate-file scan results in a RecyclerView, where each entry is either the first file
 * of a group (view type 0) or one of its duplicates (view type 1). GetItemViewType picks the type
 * from IsMainFile. OnCreateViewHolder inflates the matching layout and routes the holder's clicks
 * back to the adapter. OnBindViewHolder then fills the row through one of two bind methods, whose
 * thumbnail depends on the shared CommonPageData.SelectedScanType, so that value must be set
 * before rows bind. Clicks surface as ViewButtonClick and CheckboxClick events carrying a
 * position, which subscribers turn into a model with GetSelectedItem.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Net;
using Android.Provider;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Com.Bumptech.Glide;
using TelveZa.DataLayer;
using TelveZa.Models;
using TelveZa.ViewHolders;

namespace TelveZa.Adapters
{
    public class DupeFilesDocumentTypeRecyclerViewAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Stored as passed, not copied, so the caller's list and the adapter's rows are the same
        /// objects.
        /// </summary>
        List<DuplicateItemModelForDocumentFileType> DupeItems;
        Context Context;
        /// <summary>
        /// Last computed view type; GetItemViewType returns it unchanged if the lookup for the
        /// requested position throws.
        /// </summary>
        int ViewType;

        /// <summary>
        /// Both events carry the position reported by the view holder; subscribers map it to a
        /// model with GetSelectedItem.
        /// </summary>
        public event EventHandler<int> ViewButtonClick;
        public event EventHandler<int> CheckboxClick;

        public DupeFilesDocumentTypeRecyclerViewAdapter(Context context,
            List<DuplicateItemModelForDocumentFileType> dupeItems)
        {
            Context = context;
            DupeItems = dupeItems;
        }

        /// <summary>
        /// The index is taken before removal because NotifyItemRemoved needs the position the row
        /// had; an item not in the list (index -1) changes nothing.
        /// </summary>
        public void DeleteItem(DuplicateItemModelForDocumentFileType item)
        {
            var index = DupeItems.IndexOf(item);
            if (index >= 0)
            {
                DupeItems.Remove(item);
                NotifyItemRemoved(index);
            }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException for a position outside the current list.
        /// </summary>
        public DuplicateItemModelForDocumentFileType GetSelectedItem(int position)
        {
            return DupeItems[position];
        }

        public void ViewbuttClickevent(int position)
        {
            ViewButtonClick?.Invoke(this, position);
        }

        public void CheckboxClickevent(int position)
        {
            CheckboxClick?.Invoke(this, position);
        }

        public override int ItemCount
        {
            get
            {
                return DupeItems.Count;
            }
        }

        /// <summary>
        /// 0 selects the main-file layout and 1 the duplicate layout; OnCreateViewHolder and
        /// OnBindViewHolder both rely on this mapping.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            try
            {
                if (DupeItems[position].IsMainFile == true)
                {
                    ViewType = 0;
                }
                else
                {
                    ViewType
                        = 1;
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            return ViewType;
        }

        /// <summary>
        /// Being async void, this returns to the RecyclerView at the first await, so a video
        /// thumbnail can arrive after the row is already on screen; exceptions from either bind
        /// method are caught here and the row keeps whatever was set before the failure.
        /// </summary>
        public async override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                if (GetItemViewType(position) == 0)
                {
                    await BindToMainFileTemplate(holder, DupeItems[position]);
                }
                else
                {
                    await BindToSubFileTemplate(holder, DupeItems[position]);
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        async Task BindToMainFileTemplate(RecyclerView.ViewHolder holder, DuplicateItemModelForDocumentFileType item)
        {
            // The cast yields null if the holder is not a MainFileViewHolder, and the resulting
            // exception ends the bind in OnBindViewHolder's catch.
            var myvholder = holder as MainFileViewHolder;

            myvholder.MainFileNameView.Text = item.File.Name;
            // Length is the raw byte count, e.g. a 20480-byte file shows as "Size: 20480 Bytes".
            myvholder.MainFileSizeView.Text = "Size: " + item.File.Length() + " Bytes";
            myvholder.MainFilePathView.Text = item.OriginalFilePath;
            myvholder.MainFileCheckBox.Checked = item.CheckedState;

            // Images load from their own path, while audio and document rows get a fixed icon; any
            // other scan type sets no image, so a recycled holder keeps its previous one.
            if (CommonPageData.SelectedScanType == CommonPageData.ScanType.ImageScan)
            {
                Glide.With(Context)
                    .Load(item.OriginalFilePath)
                    .Into(myvholder.MainFileImageView);
            }
            else if (CommonPageData.SelectedScanType == CommonPageData.ScanType.AudioScan)
            {
                Glide.With(Context)
                    .Load(Resource.Mipmap.Symbol_AUDIO_Black)
                    .Into(myvholder.MainFileImageView);
            }
            else if (CommonPageData.SelectedScanType == CommonPageData.ScanType.VideoScan)
            {
                // While the thumbnail is being created the holder may be reused for another row;
                // the bitmap is applied only if this holder still sits at the item's current
                // index, so it never shows another file's thumbnail.
                var mybitmap = await ThumbnailUtils.CreateVideoThumbnailAsync(item.OriginalFilePath, ThumbnailKind.MicroKind);
                if (myvholder.AdapterPosition == DupeItems.IndexOf(item))
                    myvholder.MainFileImageView.SetImageBitmap(mybitmap);
            }
            else if (CommonPageData.SelectedScanType == CommonPageData.ScanType.DocScan)
            {
                Glide.With(Context)
                    .Load(Resource.Mipmap.Symbol_DOCUMENT_Black)
                    .Into(myvholder.MainFileImageView);
            }
        }

        /// <summary>
        /// Same steps as BindToMainFileTemplate but on SubFileViewHolder's views, with the same
        /// null-cast and stale-thumbnail behaviour.
        /// </summary>
        async Task BindToSubFileTemplate(RecyclerView.ViewHolder holder, DuplicateItemModelForDocumentFileType item)
        {
            var myvholder = holder as SubFileViewHolder;

            myvholder.SubFileNameView.Text = item.File.Name;
            myvholder.SubFileSizeView.Text = "Size: " + item.File.Length() + " Bytes";
            myvholder.SubFilePathView.Text = item.OriginalFilePath;
            myvholder.SubFileCheckBox.Checked = item.CheckedState;

            if (CommonPageData.SelectedScanType == CommonPageData.ScanType.ImageScan)
            {
                Glide.With(Context)
                    .Load(item.OriginalFilePath)
                    .Into(myvholder.SubFileImageView);
            }
            else if (CommonPageData.SelectedScanType == CommonPageData.ScanType.AudioScan)
            {
                Glide.With(Context)
                    .Load(Resource.Mipmap.Symbol_AUDIO_Black)
                    .Into(myvholder.SubFileImageView);
            }
            else if (CommonPageData.SelectedScanType == CommonPageData.ScanType.VideoScan)
            {
                var mybitmap = await ThumbnailUtils.CreateVideoThumbnailAsync(item.OriginalFilePath, ThumbnailKind.MicroKind);
                if (myvholder.AdapterPosition == DupeItems.IndexOf(item))
                    myvholder.SubFileImageView.SetImageBitmap(mybitmap);
            }
            else if (CommonPageData.SelectedScanType == CommonPageData.ScanType.DocScan)
            {
                Glide.With(Context)
                    .Load(Resource.Mipmap.Symbol_DOCUMENT_Black)
                    .Into(myvholder.SubFileImageView);
            }
        }

        /// <summary>
        /// viewType comes from GetItemViewType, and any value other than 0 gets the duplicate
        /// layout. The callbacks raise the adapter's events at click time, so handlers subscribed
        /// after the holder was created still receive clicks.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            RecyclerView.ViewHolder vh;
            if (viewType == 0)
            {
                var itemlayout = LayoutInflater.From(parent.Context).
                    Inflate(Resource.Layout.Dupe_Main_File_Layout, parent, false);

                vh = new MainFileViewHolder(itemlayout,
                    (position) => ViewbuttClickevent(position),
                    (position) => CheckboxClickevent(position));
            }
            else
            {
                var itemlayout = LayoutInflater.From(parent.Context).
                    Inflate(Resource.Layout.Dupe_Sub_File_Layout, parent, false);

                vh = new SubFileViewHolder(itemlayout,
                    (position) => ViewbuttClickevent(position),
                    (position) => CheckboxClickevent(position));
            }

            return vh;
        }
    }
}
