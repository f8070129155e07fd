/*
 * Caches the icon, arrow and text views of one settings option row. A tap anywhere on the row goes
 * to the callback with the row view and its position.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using TelveZa.Adapters;
using System;

namespace TelveZa.ViewHolders
{
    class SettingsOptionsViewHolder : RecyclerView.ViewHolder
    {
        public ImageView MainImg { get; private set; }
        public ImageView SettingImg { get; private set; }
        public TextView OptionText { get; private set; }
        public View MainView { get; }
        public SettingsOptionsViewHolder(View itemView, Action<SettingsAdapterClickEventArgs> clickListener) : base(itemView)
        {
            MainView = itemView;
            MainImg = MainView.FindViewById<ImageView>(Resource.Id.settingMainImg);
            SettingImg = MainView.FindViewById<ImageView>(Resource.Id.settingArrow);
            OptionText = MainView.FindViewById<TextView>(Resource.Id.itemOptionText);
            // The position is read when the row is tapped, so it follows the item currently bound,
            // and it is -1 while that item is being removed.
            itemView.Click += (sender, e) => clickListener(new SettingsAdapterClickEventArgs { View = itemView, Position = base.BindingAdapterPosition });
        }
    }
}
