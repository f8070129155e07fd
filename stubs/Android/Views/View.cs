// Stands in for the Android host (Android.Views): the view tree of a screen, its ids, visibility,
// enabled state and clicks. Nothing is drawn: the renderer is not rebuilt.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using AndroidHost;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public class View : Java.Lang.Object
    {
        internal const int NoId = -1;
        ViewStates visibility;
        bool enabled = true;
        IOnClickListener listener;
        ClickHandlers clickHandlers;
        internal ViewGroup ParentView;
        internal bool Attached;              // set on the root of a shown screen or dialog
        internal bool Clickable;
        internal string BackgroundName;

        public View(Context context) { Context = context; }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
            if (attrs is LayoutAttributes a) { Id = a.Id; visibility = a.Visibility; enabled = a.Enabled; BackgroundName = a.Background; }
        }

        public Context Context { get; }
        public int Id { get; set; } = NoId;
        /// <summary>
        /// Both sizes are always 0 in this stub, unlike Android, which gives the size from the last
        /// layout.
        /// </summary>
        public int Width => 0;
        public int Height => 0;

        public ViewStates Visibility
        {
            get => visibility;
            set { if (value != visibility) { Changing(); visibility = value; } }
        }

        public bool Enabled
        {
            get => enabled;
            set { if (value != enabled) { Changing(); enabled = value; } }
        }

        // As on a device, a view on screen is touched on the main thread only.
        protected internal void Changing()
        {
            var root = this;
            while (root.ParentView != null) root = root.ParentView;
            if (root.Attached && Host.Ui != null && !Host.Ui.IsCurrent)
                throw new InvalidOperationException("Only the original thread that created a view hierarchy can touch its views.");
        }

        public void Invalidate() { }
        protected virtual void OnDraw(Android.Graphics.Canvas canvas) { }

        public void SetBackgroundResource(int resid) { Changing(); BackgroundName = AppResources.CheckImage(resid); }

        public T FindViewById<T>(int id) where T : View => (T)Find(id);
        /// <summary>
        /// Asking for NoId finds a view that has no id here, while Android returns null for it.
        /// </summary>
        internal virtual View Find(int id) => Id == id ? this : null;

        public void SetOnClickListener(IOnClickListener l)
        {
            listener = l;
            if (l != null) Clickable = true;
        }

        public event EventHandler Click
        {
            add
            {
                if (clickHandlers == null) SetOnClickListener(clickHandlers = new ClickHandlers(this));
                clickHandlers.Handler += value;
            }
            remove
            {
                if (clickHandlers == null) return;
                clickHandlers.Handler -= value;
                if (clickHandlers.Handler == null) { if (listener == clickHandlers) SetOnClickListener(null); clickHandlers = null; }
            }
        }

        internal bool HasClickListener => listener != null;

        internal bool PerformClick()
        {
            if (listener == null) return false;
            listener.OnClick(this);
            return true;
        }

        sealed class ClickHandlers : IOnClickListener
        {
            readonly View view;
            internal EventHandler Handler;
            internal ClickHandlers(View view) { this.view = view; }
            public void OnClick(View v) => Handler?.Invoke(view, EventArgs.Empty);
        }

        public interface IOnClickListener
        {
            void OnClick(View v);
        }
    }

    public class ViewGroup : View
    {
        internal readonly List<View> Children = new();

        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public void AddView(View child)
        {
            Changing();
            // A child that already has a parent is moved here, while Android throws
            // IllegalStateException and asks for removeView on the old parent first.
            child.ParentView?.Children.Remove(child);
            Children.Add(child);
            child.ParentView = this;
        }

        internal override View Find(int id)
        {
            if (Id == id) return this;
            foreach (var c in Children)
                if (c.Find(id) is View v) return v;
            return null;
        }
    }
}
