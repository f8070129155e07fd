// Stands in for the Android host (Android.App dialogs): a dialog window over its activity, and the
// AlertDialog with its title, message, view and buttons, which the person presses through the host.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using AndroidHost;

namespace Android.App
{
    public class Dialog : Java.Lang.Object
    {
        internal string Title;
        internal View ContentView;
        internal bool Cancelable = true;
        internal Action Dismissed;
        internal string Fragment;

        public Dialog(Context context) { Context = context; }

        public Context Context { get; }
        internal bool IsShowing => Host.IsShowing(this);
        public void SetTitle(string title) => Title = title;
        public void SetCancelable(bool flag) => Cancelable = flag;
        /// <summary>
        /// Internal in this stub, while Android's Dialog.SetContentView(View) is public, so app
        /// code here cannot set a dialog's view.
        /// </summary>
        internal void SetContentView(View view) => ContentView = view;
        public void Show() => Host.ShowDialog(this);
        public void Dismiss() { if (Host.DismissDialog(this)) Dismissed?.Invoke(); }
    }

    public class AlertDialog : Dialog
    {
        internal const int Positive = -1, Negative = -2, Neutral = -3;
        internal string Message;
        internal readonly SortedDictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)> Buttons = new();

        protected internal AlertDialog(Context context) : base(context) { }

        public void SetMessage(string message) => Message = message;
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => Buttons[Positive] = (text, handler);

        public class Builder : Java.Lang.Object
        {
            internal readonly Context context;
            string title, message;
            bool cancelable = true;
            readonly SortedDictionary<int, (string, EventHandler<DialogClickEventArgs>)> buttons = new();

            public Builder(Context context) { this.context = context; }

            public Builder SetTitle(string title) { this.title = title; return this; }
            public Builder SetMessage(string message) { this.message = message; return this; }
            public Builder SetCancelable(bool cancelable) { this.cancelable = cancelable; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { buttons[Positive] = (text, handler); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { buttons[Negative] = (text, handler); return this; }
            public AlertDialog Create() => Fill(new AlertDialog(context));
            public AlertDialog Show() { var d = Create(); d.Show(); return d; }

            internal T Fill<T>(T d) where T : AlertDialog
            {
                d.Title = title; d.Message = message; d.Cancelable = cancelable;
                foreach (var b in buttons) d.Buttons[b.Key] = b.Value;
                return d;
            }
        }
    }
}
