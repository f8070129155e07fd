// Stands in for the Android host (AndroidX.Fragment): fragments and dialog fragments, shown over
// their activity through its fragment manager; a dialog fragment is attached while its dialog shows.
using System;
using Android.App;
using Android.OS;
using Android.Views;

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : Activity
    {
        FragmentManager manager;
        public FragmentManager SupportFragmentManager => manager ??= new FragmentManager(this);
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal readonly FragmentActivity Activity;
        internal FragmentManager(FragmentActivity activity) { Activity = activity; }

        // After the activity has stopped its state is saved, until it starts again.
        public bool IsStateSaved => Activity.Lifecycle >= Android.App.Activity.State.Stopped;
    }

    public class Fragment : Java.Lang.Object
    {
        public FragmentActivity Activity { get; internal set; }
        public Android.Content.Res.Resources Resources => (Activity ?? throw new InvalidOperationException($"Fragment {this} not attached to a context.")).Resources;
        public string Tag { get; internal set; }
        public bool IsAdded => Activity != null;
        public View View { get; internal set; }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
    }

    public class DialogFragment : Fragment
    {
        internal Dialog Dialog;

        public void Show(FragmentManager manager, string tag)
        {
            if (IsAdded) throw new InvalidOperationException("Fragment already added: " + this);
            Activity = manager.Activity;
            Tag = tag;
            Dialog = new Dialog(Activity);
            View = OnCreateView(LayoutInflater.From(Activity), null, null);
            Dialog.SetContentView(View);
            Dialog.Dismissed = Removed;
            Dialog.Fragment = GetType().Name;
            Dialog.Show();
        }

        public void Dismiss()
        {
            if (Dialog?.IsShowing == true) Dialog.Dismiss();
        }

        void Removed()
        {
            Dialog.Dismissed = null;
            View = null; Activity = null; Dialog = null;
        }
    }
}
