/*
 * Caches a row's layout and text views and reports a tap on the whole row through
 * SettingsAdapterClickEventArgs, the same args type that SettingsOptionsViewHolder uses.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using TelveZa.Adapters;
using System;

namespace TelveZa.ViewHolders
{
    class ItemOptionAdapterViewHolder : RecyclerView.ViewHolder
    {
        public View MainView { get; }
        public LinearLayout ContentLayout { get; set; }
        public TextView ContentText { get; set; }

        public ItemOptionAdapterViewHolder(View itemView, Action<SettingsAdapterClickEventArgs> clickListener) : base(itemView)
        {
            MainView = itemView;
            // This reuses the benefit row IDs; ContentLayout is null if the inflated layout lacks
            // that ID.
            ContentLayout = itemView.FindViewById<LinearLayout>(Resource.Id.benefitContentLayout);
            ContentText = itemView.FindViewById<TextView>(Resource.Id.benefitContentText);
            itemView.Click += (sender, e) => clickListener(new SettingsAdapterClickEventArgs { View = itemView, Position = base.BindingAdapterPosition });
        }
    }
}
