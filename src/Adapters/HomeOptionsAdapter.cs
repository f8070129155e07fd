/*
 * Builds the home screen's eight options: six scan types, then settings and about. Each option has
 * a title from string resources, a main icon and a trailing icon; the first six use the scan icon
 * and the last two use a forward arrow. Rows are bound from the list by position. Clicks reported
 * by a holder go through the private Click callback to ItemClick subscribers. Id equals the list
 * index, so GetItem(position) and the click position refer to the same option.
 */
using System;
using System.Collections.ObjectModel;
using Android.App;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using TelveZa.Models;
using TelveZa.ViewHolders;

namespace TelveZa.Adapters
{
    public class HomeOptionsAdapterClickEventArgs : EventArgs
    {
        public View View { get; set; }
        public int Position { get; set; }
    }

    internal class HomeOptionsAdapter : RecyclerView.Adapter
    {
        //FIELD
        public event EventHandler<HomeOptionsAdapterClickEventArgs> ItemClick;
        /// <summary>
        /// In the code shown, this list is filled only by the constructor.
        /// </summary>
        public ObservableCollection<SettingsOptionsModel> HomeOptionsList = new ObservableCollection<SettingsOptionsModel>();

        //CONSTRUCTOR
        public HomeOptionsAdapter(Activity context)
        {
            // In the order HomeScreenActivity's click switch reads them.
            AddOption(context, Resource.String.home_option_images, Resource.Drawable.ic_image, Resource.Drawable.ic_scan);
            AddOption(context, Resource.String.home_option_audio, Resource.Drawable.ic_audio, Resource.Drawable.ic_scan);
            AddOption(context, Resource.String.home_option_videos, Resource.Drawable.ic_video, Resource.Drawable.ic_scan);
            AddOption(context, Resource.String.home_option_documents, Resource.Drawable.ic_document, Resource.Drawable.ic_scan);
            AddOption(context, Resource.String.home_option_apk, Resource.Drawable.ic_apk, Resource.Drawable.ic_scan);
            AddOption(context, Resource.String.home_option_custom, Resource.Drawable.ic_custom, Resource.Drawable.ic_scan);
            AddOption(context, Resource.String.home_option_settings, Resource.Drawable.ic_settings, Resource.Drawable.ic_arrow_forward);
            AddOption(context, Resource.String.home_option_about, Resource.Drawable.ic_about, Resource.Drawable.ic_arrow_forward);
        }

        //OVERRIDE METHODS
        public override int ItemCount => HomeOptionsList?.Count ?? 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            if (viewHolder is HomeOptionsViewHolder holder)
            {
                var item = HomeOptionsList[position];
                if (item != null)
                {
                    holder.OptionMainImg.SetImageResource(item.MainImage);
                    // SettingImage holds the trailing icon that AddOption receives as scanImage.
                    holder.ScanImg.SetImageResource(item.SettingImage);
                    holder.OptionText.Text = item.OptionTitle;
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = LayoutInflater.From(parent.Context)?.Inflate(Resource.Layout.home_option_row, parent, false);
            HomeOptionsViewHolder homeOptionsViewHolder = new HomeOptionsViewHolder(view, Click);

            return homeOptionsViewHolder;
        }

        //METHODS
        public SettingsOptionsModel GetItem(int position)
        {
            // The collection's indexer throws for a position outside 0 to 7.
            return HomeOptionsList[position];
        }

        private void AddOption(Activity context, int titleId, int mainImage, int scanImage)
        {
            HomeOptionsList.Add(new SettingsOptionsModel
            {
                Id = HomeOptionsList.Count,
                OptionTitle = context.Resources.GetText(titleId),
                MainImage = mainImage,
                SettingImage = scanImage
            });
        }

        //EVENTS
        private void Click(HomeOptionsAdapterClickEventArgs args)
        {
            // When there is no subscriber, the click is dropped.
            ItemClick?.Invoke(this, args);
        }
    }
}
