/*
 * Supplies the settings screen with a fixed set of five option rows and forwards row taps to
 * subscribers of ItemClick. The constructor builds the rows from string and drawable resources.
 * Binding copies each model's two images and its title into the holder. Click passes the holder's
 * args on unchanged, so a subscriber resolves the tapped row with GetItem(args.Position).
 * ItemOptionsAdapter's Click handler also receives this event-args type.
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
    /// <summary>
    /// Both adapters' Click handlers read only Position, using it as an index into their lists.
    /// </summary>
    public class SettingsAdapterClickEventArgs : EventArgs
    {
        public View View { get; set; }
        public int Position { get; set; }
    }

    internal class SettingsOptionsAdapter : RecyclerView.Adapter
    {
        //FIELD
        public event EventHandler<SettingsAdapterClickEventArgs> ItemClick;
        public ObservableCollection<SettingsOptionsModel> SettingsOptionsList = new ObservableCollection<SettingsOptionsModel>();

        //CONSTRUCTOR
        public SettingsOptionsAdapter(Activity context)
        {
            // Ids 1 to 5 follow list order, so each Id equals its position plus one. The first two
            // rows pair a title from string resources with the toggle_on image.
            SettingsOptionsList.Add(new SettingsOptionsModel
            {
                Id = 1,
                OptionTitle = context.Resources.GetText(Resource.String.dupes_auto_selection),
                MainImage = Resource.Drawable.ic_auto_select,
                SettingImage = Resource.Drawable.toggle_on
            });
            SettingsOptionsList.Add(new SettingsOptionsModel
            {
                Id = 2,
                OptionTitle = context.Resources.GetText(Resource.String.files_deletion_prompt),
                MainImage = Resource.Drawable.ic_delete_prompt,
                SettingImage = Resource.Drawable.toggle_on
            });
            // Rows 3 to 5 set no OptionTitle and share the same icon and forward arrow.
            SettingsOptionsList.Add(new SettingsOptionsModel
            {
                Id = 3,
                MainImage = Resource.Drawable.ic_settings_option,
                SettingImage = Resource.Drawable.ic_arrow_forward
            });
            SettingsOptionsList.Add(new SettingsOptionsModel
            {
                Id = 4,
                MainImage = Resource.Drawable.ic_settings_option,
                SettingImage = Resource.Drawable.ic_arrow_forward
            });
            SettingsOptionsList.Add(new SettingsOptionsModel
            {
                Id = 5,
                MainImage = Resource.Drawable.ic_settings_option,
                SettingImage = Resource.Drawable.ic_arrow_forward
            });
        }

        //OVERRIDE METHODS
        public override int ItemCount => SettingsOptionsList?.Count ?? 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            if (viewHolder is SettingsOptionsViewHolder holder)
            {
                var item = SettingsOptionsList[position];
                // A null entry is skipped, so the holder's images and text are left as they were.
                if (item != null)
                {
                    holder.MainImg.SetImageResource(item.MainImage);
                    holder.SettingImg.SetImageResource(item.SettingImage);
                    holder.OptionText.Text = item.OptionTitle;
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = LayoutInflater.From(parent.Context)?.Inflate(Resource.Layout.settings_option_row, parent, false);
            SettingsOptionsViewHolder itemAdapterViewHolder = new SettingsOptionsViewHolder(view, Click);

            return itemAdapterViewHolder;
        }

        //METHODS
        public SettingsOptionsModel GetItem(int position)
        {
            return SettingsOptionsList[position];
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int GetItemViewType(int position)
        {
            // A distinct view type per position means a holder is only recycled into the same row
            // it was created for.
            return position;
        }

        //EVENTS
        private void Click(SettingsAdapterClickEventArgs args)
        {
            // The sender is this adapter, and the args are passed through exactly as the view
            // holder built them.
            ItemClick?.Invoke(this, args);
        }
    }
}
