// Stands in for the Android host: the activity manager. It starts the activity an Intent names,
// keeps the back stack and runs the lifecycle in a device's order; it answers activities started for
// a result (folder and new-document pickers, the all-files-access settings page), permission
// requests, and shows what a view Intent would open.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace AndroidHost
{
    internal static class Activities
    {
        internal static readonly List<Activity> Stack = new();
        internal static Activity Top => Stack.LastOrDefault();
        internal static Picker OpenPicker;

        internal sealed class Picker
        {
            internal Activity Activity;
            internal int RequestCode;
            internal Intent Intent;
            internal bool Tree => Intent.Action == Intent.ActionOpenDocumentTree;
        }

        static void Post(Action a) => Host.Ui?.Post(_ => a(), null);

        internal static void Start(Context from, Intent intent, int? requestCode)
        {
            if (intent.Component != null) { Post(() => Launch(intent)); return; }
            switch (intent.Action)
            {
                case Intent.ActionOpenDocumentTree:
                case Intent.ActionCreateDocument:
                    var requester = from as Activity ?? throw new ActivityNotFoundException("A picker is started from an activity");
                    Post(() =>
                    {
                        OpenPicker = new Picker { Activity = requester, RequestCode = requestCode ?? -1, Intent = intent };
                        requester.Stop();
                    });
                    return;
                case Android.Provider.Settings.ActionManageAppAllFilesAccessPermission:
                    // The settings page opens over the app; the person allows access and comes back.
                    var caller = from as Activity;
                    Post(() =>
                    {
                        caller?.Stop();
                        Device.SetSetting("all_files_access", "granted");
                        Host.Open("settings: all files access allowed for " + intent.Data);
                        if (caller == null || caller.IsDestroyed) return;
                        caller.Start();
                        if (requestCode != null) caller.Result(requestCode.Value, Result.Canceled, null);
                        caller.Resume();
                    });
                    return;
                case Intent.ActionView when intent.Data != null:
                    if (intent.Data.Scheme == "file" && intent.Type == null)
                        throw new ActivityNotFoundException($"No Activity found to handle Intent {{ act={intent.Action} dat={intent.Data} }}");
                    Host.Open("opened: " + intent.Data + (intent.Type == null ? "" : " (" + intent.Type + ")"));
                    return;
            }
            throw new ActivityNotFoundException($"No Activity found to handle Intent {{ act={intent.Action} dat={intent.Data} typ={intent.Type} }}");
        }

        internal static void Launch(Intent intent)
        {
            var previous = Top;
            previous?.Pause();
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            Stack.Add(activity);
            try
            {
                activity.Create();
                activity.Start();
                activity.Resume();
            }
            catch
            {
                Stack.Remove(activity);
                previous?.Resume();
                throw;
            }
            previous?.Stop();
        }

        internal static void Finish(Activity activity) => Post(() =>
        {
            if (!Stack.Contains(activity)) return;
            bool top = activity == Top;
            Stack.Remove(activity);
            if (top)
            {
                activity.Pause();
                var next = Top;
                if (next != null) { next.Start(); next.Resume(); }
            }
            activity.Destroy();
        });

        // The person picks a place (an Android path): a folder for a tree, the new file for a document.
        internal static void Answer(string androidPath)
        {
            var p = OpenPicker ?? throw new InvalidOperationException("No picker is open");
            Intent data = null;
            if (androidPath != null)
            {
                var real = Device.ToReal(androidPath);
                if (p.Tree)
                {
                    if (real == null || !System.IO.Directory.Exists(real)) throw new ArgumentException("No such folder on the device: " + androidPath);
                    data = new Intent().SetData(Documents.TreeUri(Device.ToDocumentId(androidPath)));
                }
                else
                {
                    if (real != null && System.IO.Directory.Exists(real)) androidPath += "/" + (p.Intent.GetStringExtra(Intent.ExtraTitle) ?? "untitled");
                    real = Device.ToReal(androidPath);
                    if (real == null || !System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(real))) throw new ArgumentException("No such folder on the device for " + androidPath);
                    System.IO.File.Create(real).Dispose();
                    data = new Intent().SetDataAndType(Documents.DocumentUri(Device.ToDocumentId(androidPath)), p.Intent.Type);
                }
            }
            OpenPicker = null;
            if (p.Activity.IsDestroyed) return;
            p.Activity.Start();
            p.Activity.Result(p.RequestCode, data == null ? Result.Canceled : Result.Ok, data);
            p.Activity.Resume();
        }

        // The person allows what the app declares in its manifest.
        internal static void RequestPermissions(Activity activity, string[] permissions, int requestCode) => Post(() =>
        {
            var results = permissions.Select(p => AppResources.Permissions == null || AppResources.Permissions.Contains(p) ? Permission.Granted : Permission.Denied).ToArray();
            for (int i = 0; i < permissions.Length; i++)
                if (results[i] == Permission.Granted) Device.SetSetting("permission " + permissions[i], "granted");
            if (!activity.IsDestroyed) activity.PermissionsResult(requestCode, permissions, results);
        });

        internal static bool IsGranted(string permission) => Device.GetSetting("permission " + permission) == "granted";
    }
}
