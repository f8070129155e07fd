/*
 * Holds the views of one About option row, each looked up once by resource ID. A tap anywhere on
 * the row becomes a call to the adapter's callback carrying the row view and its position.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using TelveZa.Adapters;
using System;

namespace TelveZa.ViewHolders
{
    class AboutOptionsViewHolder : RecyclerView.ViewHolder
    {
        public ImageView OptionImg { get; private set; }
        public ImageView ArrowImg { get; private set; }
        public TextView OptionText { get; private set; }
        public View MainView { get; }
        public AboutOptionsViewHolder(View itemView, Action<AboutOptionsAdapter.AboutOptionsAdapterClickEventArgs> clickListener) : base(itemView)
        {
            MainView = itemView;
            OptionImg = MainView.FindViewById<ImageView>(Resource.Id.AboutOptionImg);
            ArrowImg = MainView.FindViewById<ImageView>(Resource.Id.AboutOptionArrow);
            OptionText = MainView.FindViewById<TextView>(Resource.Id.itemOptionText);
            // BindingAdapterPosition is read at tap time, so it follows the item currently bound,
            // and it is -1 while the item is being removed.
            itemView.Click += (sender, e) => clickListener(new AboutOptionsAdapter.AboutOptionsAdapterClickEventArgs { View = itemView, Position = base.BindingAdapterPosition });
        }
    }
}
