// Stands in for the Android host (AndroidX.RecyclerView): the list creates and binds a view holder
// for every row through the app's adapter (no recycling) and binds again on the Notify* calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        internal const int NoPosition = -1;
        internal const long NoId = -1;
        Adapter adapter;
        internal readonly List<ViewHolder> Rows = new();

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public void SetLayoutManager(LayoutManager layout) { }

        public void SetAdapter(Adapter adapter)
        {
            this.adapter?.Lists.Remove(this);
            this.adapter = adapter;
            adapter?.Lists.Add(this);
            Rows.Clear();
            RequestLayout();
        }

        // As on a device, the rows are laid out on the next pass of the main thread, not at once.
        bool layoutPending;
        internal void RequestLayout()
        {
            Changing();
            if (layoutPending) return;
            layoutPending = true;
            if (AndroidHost.Host.Ui == null) LayoutRows();
            else AndroidHost.Host.Ui.Post(_ => LayoutRows(), null);
        }

        // Every row again: holders of the same view type are bound again, others made anew.
        void LayoutRows()
        {
            layoutPending = false;
            int count = adapter?.ItemCount ?? 0;
            foreach (var h in Rows.Skip(count)) h.Position = NoPosition;
            if (Rows.Count > count) Rows.RemoveRange(count, Rows.Count - count);
            for (int i = 0; i < count; i++)
            {
                int type = adapter.GetItemViewType(i);
                if (i >= Rows.Count || Rows[i].ItemViewType != type)
                {
                    var holder = adapter.OnCreateViewHolder(this, type);
                    holder.ItemViewType = type;
                    if (i < Rows.Count) Rows[i] = holder; else Rows.Add(holder);
                }
                Rows[i].Position = i;
                adapter.OnBindViewHolder(Rows[i], i);
            }
            foreach (var c in Children) c.ParentView = null;
            Children.Clear();
            foreach (var h in Rows) AddView(h.ItemView);
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> Lists = new();

            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual int GetItemViewType(int position) => 0;
            public virtual long GetItemId(int position) => NoId;

            void Changed() { foreach (var r in Lists.ToList()) r.RequestLayout(); }
            public void NotifyDataSetChanged() => Changed();
            public void NotifyItemChanged(int position) => Changed();
            public void NotifyItemRemoved(int position) => Changed();
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) { ItemView = itemView ?? throw new ArgumentException("itemView may not be null"); }

            public View ItemView { get; }
            internal int ItemViewType;
            internal int Position = NoPosition;
            public int BindingAdapterPosition => Position;
        }

        public abstract class LayoutManager : Java.Lang.Object { }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public LinearLayoutManager(Context context) { }
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : base(context) { }
    }
}
