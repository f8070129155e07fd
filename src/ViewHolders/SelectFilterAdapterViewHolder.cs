/*
 * Caches a filter row's layout and text views. A tap on the whole row goes to the callback with
 * the row view and its position at tap time.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using TelveZa.Adapters;
using System;

namespace TelveZa.ViewHolders
{
    class SelectFilterAdapterViewHolder : RecyclerView.ViewHolder
    {
        public FrameLayout ContentLayout { get; set; }
        public TextView ContentText { get; set; }

        public SelectFilterAdapterViewHolder(View itemView, Action<SelectFilterAdapterClickEventArgs> clickListener) : base(itemView)
        {
            // This uses the same resource ID as the benefit rows, but expects a FrameLayout here
            // rather than a LinearLayout.
            ContentLayout = itemView.FindViewById<FrameLayout>(Resource.Id.benefitContentLayout);
            ContentText = itemView.FindViewById<TextView>(Resource.Id.benefitContentText);
            itemView.Click += (sender, e) => clickListener(new SelectFilterAdapterClickEventArgs { View = itemView, Position = base.BindingAdapterPosition });
        }
    }
}
