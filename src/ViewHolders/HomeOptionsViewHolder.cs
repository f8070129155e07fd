/*
 * Caches the image and text views of one home option row. A tap anywhere on the row goes to the
 * adapter's callback with the row view and its position.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using TelveZa.Adapters;
using System;

namespace TelveZa.ViewHolders
{
    class HomeOptionsViewHolder : RecyclerView.ViewHolder
    {
        public ImageView OptionMainImg { get; private set; }
        public ImageView ScanImg { get; private set; }
        public TextView OptionText { get; private set; }
        public View MainView { get; }
        public HomeOptionsViewHolder(View itemView, Action<HomeOptionsAdapterClickEventArgs> clickListener) : base(itemView)
        {
            MainView = itemView;
            OptionMainImg = MainView.FindViewById<ImageView>(Resource.Id.homeMainImg);
            ScanImg = MainView.FindViewById<ImageView>(Resource.Id.homeScanImg);
            OptionText = MainView.FindViewById<TextView>(Resource.Id.itemOptionText);
            // The position is read on each tap, so a reused holder reports the item it currently
            // shows.
            itemView.Click += (sender, e) => clickListener(new HomeOptionsAdapterClickEventArgs { View = itemView, Position = base.BindingAdapterPosition });
        }
    }
}
