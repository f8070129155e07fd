/*
 * Renders filter choices as toggle-style rows and keeps at most one of them selected. A tap goes
 * from the view holder to Click, which rewrites the IsSelected flags on the models and rebinds
 * every row. GetSelectedItem then reads the result of that selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using TelveZa.Models;
using TelveZa.ViewHolders;
using EventArgs = System.EventArgs;

namespace TelveZa.Adapters
{
    internal class SelectFilterAdapter : RecyclerView.Adapter
    {
        //FIELD
        public List<SelectFilterModel> ItemOptionList = new List<SelectFilterModel>();

        //CONSTRUCTOR
        public SelectFilterAdapter(List<SelectFilterModel> items)
        {
            // Only the list is copied. The models are shared with the caller, so selection changes
            // also show up on the caller's objects.
            ItemOptionList = new List<SelectFilterModel>(items);
        }

        //OVERRIDE METHODS
        public override int ItemCount => ItemOptionList?.Count ?? 0;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = LayoutInflater.From(parent.Context)?.Inflate(Resource.Layout.select_filter_row, parent, false);
            SelectFilterAdapterViewHolder selectFilterAdapterViewHolder = new SelectFilterAdapterViewHolder(view, Click);
            return selectFilterAdapterViewHolder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            if (viewHolder is SelectFilterAdapterViewHolder holder)
            {
                var item = ItemOptionList[position];
                if (item == null)
                    return;
                holder.ContentText.Text = item.Title;
                // Selected rows get white text on btn_shape_bg, and the others get black text on
                // the deselected shape.
                holder.ContentText.SetTextColor(item.IsSelected ? Color.White : Color.Black);
                holder.ContentLayout.SetBackgroundResource(item.IsSelected ? Resource.Drawable.btn_shape_bg : Resource.Drawable.btn_shape_bg_deselect);
            }
        }

        //EVENTS
        private void Click(SelectFilterAdapterClickEventArgs args)
        {
            ItemOptionList.ForEach(i => i.IsSelected = false);
            var item = ItemOptionList[args.Position];
            // Every flag was just cleared, so this always ends up true, and tapping the selected
            // row keeps it selected. For example, with A selected, tapping A sets A to false and
            // then toggles it back to true.
            item.IsSelected = !item.IsSelected;
            // A full refresh is needed so the previously selected row is rebound with the
            // deselected colours.
            NotifyDataSetChanged();
        }

        //METHODS
        public SelectFilterModel GetSelectedItem()
        {
            // Returns null when no model is flagged, for example before any tap if none arrived
            // selected.
            return ItemOptionList.FirstOrDefault(x => x.IsSelected);
        }
    }

    public class SelectFilterAdapterClickEventArgs : EventArgs
    {
        public View View { get; set; }
        public int Position { get; set; }
    }
}
