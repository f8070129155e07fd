/*
 * Caches the views of one extension row. Only the delete icon is clickable, and it reports the row
 * view and the position read at tap time to the adapter's callback.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using TelveZa.Adapters;
using System;

namespace TelveZa.ViewHolders
{
    class ExtensionsViewHolder : RecyclerView.ViewHolder
    {
        public ImageView btnDelete { get; private set; }
        public TextView FeatureText { get; private set; }
        public ExtensionsViewHolder(View itemView, Action<ExtensionsAdapterClickEventArgs> clickListener) : base(itemView)
        {
            btnDelete = itemView.FindViewById<ImageView>(Resource.Id.btnDelete);
            FeatureText = itemView.FindViewById<TextView>(Resource.Id.itemOptionText);
            btnDelete.Click += (sender, e) => clickListener(new ExtensionsAdapterClickEventArgs { View = itemView, Position = base.BindingAdapterPosition });
        }
    }
}
