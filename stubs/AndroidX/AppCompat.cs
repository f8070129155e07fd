// Stands in for the Android host (AndroidX.AppCompat): the AppCompat activity with its action bar
// and fragment manager, and the AppCompat AlertDialog.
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

        public new class Builder : Android.App.AlertDialog.Builder
        {
            public Builder(Context context) : base(context) { }

            public new AlertDialog Create() => Fill(new AlertDialog(context));
            public new AlertDialog Show() { var d = Create(); d.Show(); return d; }
        }
    }
}
