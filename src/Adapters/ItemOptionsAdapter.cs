/*
 * Shows option models as single-text rows and reports the tapped row's model to a callback
 * supplied by the caller. The constructor copies the given list into its own collection and stores
 * the callback. Each view holder it creates gets the private Click handler. That handler maps the
 * clicked position back to a model before invoking the callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Android.App;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using TelveZa.Models;
using TelveZa.ViewHolders;

namespace TelveZa.Adapters
{
    internal class ItemOptionsAdapter : RecyclerView.Adapter
    {
        //FIELD
        public event Action<object> ItemClick;
        public ObservableCollection<SettingsOptionsModel> ItemOptionList = new ObservableCollection<SettingsOptionsModel>();

        //CONSTRUCTOR
        public ItemOptionsAdapter(Activity context, List<SettingsOptionsModel> items, Action<object> resultClicked)
        {
            // Copies the references into a new collection, so later adds or removes on the
            // caller's list don't change the rows shown.
            ItemOptionList = new ObservableCollection<SettingsOptionsModel>(items);
            // Assigning with = rather than += replaces any earlier subscribers with this single
            // callback.
            ItemClick = resultClicked;
        }

        //OVERRIDE METHODS
        public override int ItemCount => ItemOptionList?.Count ?? 0;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = LayoutInflater.From(parent.Context)?.Inflate(Resource.Layout.item_option_row, parent, false);
            ItemOptionAdapterViewHolder itemAdapterViewHolder = new ItemOptionAdapterViewHolder(view, Click);

            return itemAdapterViewHolder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            if (viewHolder is ItemOptionAdapterViewHolder holder)
            {
                var item = ItemOptionList[position];

                // A null entry returns early, so the holder's text is left as it was.
                if (item == null)
                    return;

                holder.ContentText.Text = item.OptionTitle;
            }
        }

        //METHODS
        public SettingsOptionsModel GetItem(int position)
        {
            return ItemOptionList[position];
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int GetItemViewType(int position)
        {
            // Each position gets its own view type, so RecyclerView only reuses a holder for the
            // position it was created for.
            return position;
        }

        //EVENTS
        private void Click(SettingsAdapterClickEventArgs args)
        {
            // The position comes from the view holder's args, and the model is looked up at click
            // time, so it reflects the collection's current contents.
            var item = ItemOptionList[args.Position];
            ItemClick?.Invoke(item);
        }
    }
}
