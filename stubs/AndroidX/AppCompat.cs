// Stands in for the Android host (AndroidX.AppCompat): the AppCompat activity with its action bar
// and fragment manager, and the AppCompat AlertDialog.
using System;
using System.Collections.Generic;
using Android.Content;

namespace AndroidX.AppCompat.App
{
    public class ActionBar : Java.Lang.Object
    {
        // The host shows no action bar; hidden it stays so.
        public void Hide() { }
    }

    public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        public ActionBar SupportActionBar { get; } = new();
    }

    public class AlertDialog : Android.App.AlertDialog
    {
        protected internal AlertDialog(Context context) : base(context) { }

        public new class Builder : Java.Lang.Object
        {
            readonly Context context;
            string title, message;
            bool cancelable = true;
            readonly SortedDictionary<int, (string, EventHandler<DialogClickEventArgs>)> buttons = new();

            public Builder(Context context) { this.context = context; }

            public Builder SetTitle(string title) { this.title = title; return this; }
            public Builder SetMessage(string message) { this.message = message; return this; }
            public Builder SetCancelable(bool cancelable) { this.cancelable = cancelable; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { buttons[Positive] = (text, handler); return this; }
            public AlertDialog Create() => Build(new AlertDialog(context), title, message, cancelable, buttons);
            public AlertDialog Show() { var d = Create(); d.Show(); return d; }
        }
    }
}
