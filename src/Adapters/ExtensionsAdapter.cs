/*
 * Shows a list of extension strings, one text row each, and raises ItemClick when a row's holder
 * reports a click. The list is held by reference, so its owner can change it and then call
 * NotifyDataSetChanged to redraw, as CustomExtensionDialogFragment does.
 */
using System;
using System.Collections.Generic;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using TelveZa.ViewHolders;

namespace TelveZa.Adapters
{
    public class ExtensionsAdapterClickEventArgs : EventArgs
    {
        public View View { get; set; }
        public int Position { get; set; }
    }

    internal class ExtensionsAdapter : RecyclerView.Adapter
    {
        //FIELD
        public event EventHandler<ExtensionsAdapterClickEventArgs> ItemClick;
        public List<string> ExtensionsList;

        //CONSTRUCTOR
        public ExtensionsAdapter(List<string> extensions)
        {
            // The caller's list is kept as it is, not copied.
            ExtensionsList = extensions;
        }

        //OVERRIDE METHODS
        public override int ItemCount => ExtensionsList?.Count ?? 0;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = LayoutInflater.From(parent.Context)?.Inflate(Resource.Layout.extension_row, parent, false);
            ExtensionsViewHolder extensionsViewHolder = new ExtensionsViewHolder(view, Click);

            return extensionsViewHolder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            if (viewHolder is ExtensionsViewHolder holder)
            {
                // The row text is the extension string exactly as stored in the list.
                holder.FeatureText.Text = ExtensionsList[position];
            }
        }

        //EVENTS
        private void Click(ExtensionsAdapterClickEventArgs args)
        {
            ItemClick?.Invoke(this, args);
        }
    }
}
