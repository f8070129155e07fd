using System;
using System.Collections.ObjectModel;
using Android.App;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using TelveZa.Models;
using TelveZa.ViewHolders;

namespace TelveZa.Adapters
{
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
            SettingsOptionsList.Add(new SettingsOptionsModel
            {
                Id = 1,
                OptionTitle = context.Resources.GetText(2131820592),
                MainImage = 2131231109,
                SettingImage = 2131231117
            });
            SettingsOptionsList.Add(new SettingsOptionsModel
            {
                Id = 2,
                OptionTitle = context.Resources.GetText(2131820730),
                MainImage = 2131230903,
                SettingImage = 2131231117
            });
            SettingsOptionsList.Add(new SettingsOptionsModel
            {
                Id = 3,
                MainImage = 2131231112,
                SettingImage = 2131230890
            });
            SettingsOptionsList.Add(new SettingsOptionsModel
            {
                Id = 4,
                MainImage = 2131231112,
                SettingImage = 2131230890
            });
            SettingsOptionsList.Add(new SettingsOptionsModel
            {
                Id = 5,
                MainImage = 2131231112,
                SettingImage = 2131230890
            });
        }

        //OVERRIDE METHODS
        public override int ItemCount => SettingsOptionsList?.Count ?? 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            if (viewHolder is SettingsOptionsViewHolder holder)
            {
                var item = SettingsOptionsList[position];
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
            View view = LayoutInflater.From(parent.Context)?.Inflate(2131558554, parent, false);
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
            return position;
        }

        //EVENTS
        private void Click(SettingsAdapterClickEventArgs args)
        {
            ItemClick?.Invoke(this, args);
        }
    }
}
