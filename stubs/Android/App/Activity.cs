// Stands in for the Android host (Android.App): activities with a device's lifecycle, the
// application context, and the [Activity] attribute the host reads to find the launcher.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidHost;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Application : Context
    {
        public static Context Context { get; internal set; }
    }

    public class Activity : Context
    {
        internal enum State { New, Created, Started, Resumed, Paused, Stopped, Destroyed }
        internal State Lifecycle;
        internal View ContentView;

        public Intent Intent { get; internal set; }
        public ScreenOrientation RequestedOrientation { get; set; }
        public bool IsFinishing { get; internal set; }
        public bool IsDestroyed => Lifecycle == State.Destroyed;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }

        /// <summary>
        /// Always passes a null bundle to OnCreate in this stub, while Android passes the saved
        /// state when it recreates an activity.
        /// </summary>
        internal void Create() { OnCreate(null); Lifecycle = State.Created; }
        internal void Start() { OnStart(); Lifecycle = State.Started; }
        internal void Resume() => Lifecycle = State.Resumed;
        internal void Pause() { if (Lifecycle == State.Resumed) Lifecycle = State.Paused; }
        internal void Stop() { Pause(); if (Lifecycle != State.Paused && Lifecycle != State.Started) return; OnStop(); Lifecycle = State.Stopped; }
        internal void Destroy()
        {
            Stop(); OnDestroy(); Lifecycle = State.Destroyed;
            if (ContentView != null) ContentView.Attached = false;
            Host.DropDialogs(this);
        }
        internal void Result(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
        internal void PermissionsResult(int requestCode, string[] permissions, Permission[] results) => OnRequestPermissionsResult(requestCode, permissions, results);

        public void SetContentView(int layoutResID)
        {
            var view = LayoutInflater.From(this).Inflate(layoutResID, null, false);
            if (ContentView != null) ContentView.Attached = false;
            ContentView = view;
            view.Attached = true;
        }

        public T FindViewById<T>(int id) where T : View => ContentView?.FindViewById<T>(id);

        /// <summary>
        /// With no UI host this stub drops the action, whereas Android's RunOnUiThread always runs
        /// or posts it.
        /// </summary>
        public void RunOnUiThread(Action action)
        {
            if (Host.Ui == null) return;
            if (Host.Ui.IsCurrent) action();
            else Host.Ui.Post(_ => action(), null);
        }

        public void StartActivityForResult(Intent intent, int requestCode) => Activities.Start(this, intent, requestCode);

        public void RequestPermissions(string[] permissions, int requestCode) => Activities.RequestPermissions(this, permissions, requestCode);

        public void Finish()
        {
            IsFinishing = true;
            Activities.Finish(this);
        }
    }
}
