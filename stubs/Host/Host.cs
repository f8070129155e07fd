// Stands in for the Android host: the device's screen and touch. Launches the app's launcher
// activity, lets a person (or a test) tap, press, type, pick, go back and wait, and renders what the
// screen shows. Every call runs on the app's main thread and returns when that thread is idle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace AndroidHost
{
    public static class Host
    {
        internal static UiThread Ui;
        static readonly List<Dialog> dialogs = new();
        static readonly List<string> toasts = new();
        static readonly List<string> opened = new();

        public static void Launch(Assembly app)
        {
            if (Device.Folder == null) throw new InvalidOperationException("Set AndroidHost.Device.Folder first");
            Quit();
            Directory.CreateDirectory(Path.Combine(Device.Folder, "internal"));
            Directory.CreateDirectory(Device.DataFolder);
            AppResources.Load(app);
            Android.Content.SharedPreferences.Reset();
            var launcher = app.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
                ?? throw new InvalidOperationException("No [Activity(MainLauncher = true)] in " + app.GetName().Name);
            Ui = new UiThread();
            Ui.Invoke(() =>
            {
                Application.Context = new Application();
                Activities.Launch(new Android.Content.Intent(Application.Context, launcher));
            });
        }

        // The app's process ends: no more callbacks, its screens and dialogs are gone.
        public static void Quit()
        {
            var ui = Ui;
            Ui = null;
            ui?.Stop();
            Activities.Stack.Clear();
            Activities.OpenPicker = null;
            lock (dialogs) dialogs.Clear();
            lock (toasts) toasts.Clear();
            lock (opened) opened.Clear();
        }

        static UiThread Running => Ui ?? throw new InvalidOperationException("The app is not running (Launch first)");

        public static void Tap(string idName, int n = 0) => Running.Invoke(() =>
        {
            var found = Find(idName);
            if (found.Count == 0) throw new ArgumentException($"No visible view '{idName}' on the screen");
            if (found[0] is RecyclerView list)
            {
                if (n < 0 || n >= list.Rows.Count) throw new ArgumentException($"'{idName}' has {list.Rows.Count} rows, no row {n}");
                Touch(list.Rows[n].ItemView);
            }
            else if (n < 0 || n >= found.Count) throw new ArgumentException($"Only {found.Count} visible '{idName}' views, no number {n}");
            else Touch(found[n]);
        });

        public static void Press(string text) => Running.Invoke(() =>
        {
            if (TopDialog() is AlertDialog alert && alert.Buttons.FirstOrDefault(b => b.Value.Text == text) is var b && b.Value.Text != null)
            {
                b.Value.Handler?.Invoke(alert, new Android.Content.DialogClickEventArgs());
                alert.Dismiss();
                return;
            }
            var view = Screens().SelectMany(Visible).OfType<TextView>().FirstOrDefault(v => v.Text == text)
                ?? throw new ArgumentException($"No button or text '{text}' on the screen");
            Touch(view);
        });

        public static void Type(string idName, string text) => Running.Invoke(() =>
        {
            var field = Find(idName).OfType<EditText>().FirstOrDefault() ?? throw new ArgumentException($"No visible text field '{idName}'");
            if (!field.Enabled) throw new InvalidOperationException($"Text field '{idName}' is disabled");
            field.Text = text;
        });

        public static void Pick(string androidPath) => Running.Invoke(() => Activities.Answer(androidPath ?? throw new ArgumentNullException(nameof(androidPath))));

        public static void CancelPicker() => Running.Invoke(() => Activities.Answer(null));

        public static void Back() => Running.Invoke(() =>
        {
            if (Activities.OpenPicker != null) { Activities.Answer(null); return; }
            var top = TopDialog();
            if (top != null) { if (top.Cancelable) top.Dismiss(); return; }
            Activities.Top?.Finish();
        });

        public static void WaitFor(string idName, double seconds = 20)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (!Running.Invoke(() => Find(idName).Count > 0))
            {
                if (DateTime.UtcNow > end) throw new TimeoutException($"'{idName}' did not show within {seconds} s");
                Thread.Sleep(50);
            }
        }

        // A touch lands on the view; if it does not take clicks it goes to its parent, as on a device.
        static void Touch(View view)
        {
            for (var v = view; v != null; v = v.ParentView)
                if (v.Clickable || v.HasClickListener)
                {
                    if (v.Enabled) v.PerformClick();
                    return;
                }
        }

        static bool Shown(View v) => v.Visibility == ViewStates.Visible;

        static IEnumerable<View> Visible(View v)
        {
            if (v == null || !Shown(v)) yield break;
            yield return v;
            if (v is ViewGroup g)
                foreach (var c in g.Children.ToList())
                    foreach (var d in Visible(c)) yield return d;
        }

        static List<Dialog> ScreenDialogs() { lock (dialogs) return dialogs.Where(d => d.Context == Activities.Top).ToList(); }
        static Dialog TopDialog() => ScreenDialogs().LastOrDefault();

        // The roots that take touches: dialogs from the top one down, then the activity.
        static IEnumerable<View> Screens()
        {
            if (Activities.OpenPicker != null) return Enumerable.Empty<View>();
            var roots = ScreenDialogs().AsEnumerable().Reverse().Select(d => d.ContentView).ToList();
            roots.Add(Activities.Top?.ContentView);
            return roots.Where(r => r != null);
        }

        static List<View> Find(string idName)
        {
            int id = AppResources.Id("Id", idName);
            return Screens().SelectMany(Visible).Where(v => v.Id == id).ToList();
        }

        internal static void ShowDialog(Dialog d)
        {
            if (Ui == null || !Ui.IsCurrent) throw new InvalidOperationException("Can't show a dialog outside the main thread");
            // Android throws WindowManager.BadTokenException when a dialog is shown for an
            // activity that is gone; this stub throws InvalidOperationException with the same
            // wording instead.
            if (d.Context is not Activity a || a.IsDestroyed)
                throw new InvalidOperationException("Unable to add window -- token is not valid; is your activity running?");
            lock (dialogs) if (!dialogs.Contains(d)) dialogs.Add(d);
            if (d.ContentView != null) d.ContentView.Attached = true;
        }

        internal static bool DismissDialog(Dialog d)
        {
            lock (dialogs) if (!dialogs.Remove(d)) return false;
            if (d.ContentView != null) d.ContentView.Attached = false;
            return true;
        }

        internal static bool IsShowing(Dialog d) { lock (dialogs) return dialogs.Contains(d); }
        internal static void DropDialogs(Activity a)
        {
            List<Dialog> gone;
            lock (dialogs) gone = dialogs.Where(d => d.Context == a).ToList();
            foreach (var d in gone) d.Dismiss();
        }
        internal static void ShowToast(string text) { lock (toasts) toasts.Add(text); }
        internal static void Open(string what) { lock (opened) opened.Add(what); }

        // The screen: the top activity's views, its dialogs over it, toasts, an open picker, and what
        // was opened outside the app since the last render.
        public static string Render() => Running.Invoke(() =>
        {
            var sb = new StringBuilder();
            var top = Activities.Top;
            if (top == null) sb.AppendLine("(no screen: the app has closed)");
            else
            {
                sb.AppendLine(top.GetType().Name + (Activities.OpenPicker != null ? " (covered by the picker)" : ""));
                if (Activities.OpenPicker == null) Describe(top.ContentView, 1, sb);
                foreach (var d in Activities.OpenPicker == null ? ScreenDialogs() : new List<Dialog>())
                {
                    sb.AppendLine("  == dialog" + (d.Fragment == null ? "" : ": " + d.Fragment) + " ==");
                    if (!string.IsNullOrEmpty(d.Title)) sb.AppendLine("    " + d.Title);
                    if (d is AlertDialog m && !string.IsNullOrEmpty(m.Message)) sb.AppendLine("    " + m.Message);
                    Describe(d.ContentView, 2, sb);
                    if (d is AlertDialog a && a.Buttons.Count > 0)
                        sb.AppendLine("    buttons: " + string.Join(" ", new[] { AlertDialog.Neutral, AlertDialog.Negative, AlertDialog.Positive }
                            .Where(a.Buttons.ContainsKey).Select(k => "[" + a.Buttons[k].Text + "]")));
                }
            }
            // On a device a toast stays on screen for a set time; here each toast shows up in
            // exactly one Render, however long ago it was shown, and is then dropped.
            lock (toasts) { foreach (var t in toasts) sb.AppendLine("toast: " + t); toasts.Clear(); }
            if (Activities.OpenPicker is { } p)
                sb.AppendLine(p.Tree ? "picker: choose a folder (pick <android path> | cancel)"
                    : $"picker: save \"{p.Intent.GetStringExtra(Android.Content.Intent.ExtraTitle)}\" ({p.Intent.Type}) (pick <android path> | cancel)");
            lock (opened) { foreach (var o in opened) sb.AppendLine(o); opened.Clear(); }
            return sb.ToString();
        });

        static string Name(View v) => v.Id == View.NoId ? null : AppResources.NameOrNull(v.Id);

        // One line for each view that shows something, indented by depth; a list's rows numbered, each on one line.
        static void Describe(View v, int depth, StringBuilder sb)
        {
            if (v == null || !Shown(v)) return;
            string pad = new(' ', depth * 2), text = Own(v);
            if (v is RecyclerView list)
            {
                sb.AppendLine($"{pad}{Name(v) ?? "list"}: {list.Rows.Count} rows");
                for (int i = 0; i < list.Rows.Count; i++)
                    sb.AppendLine($"{pad}  {i}: " + string.Join(" | ", Visible(list.Rows[i].ItemView).Select(Own).Where(s => s != null)));
                return;
            }
            if (text != null) { sb.AppendLine(pad + text); depth++; }
            if (v is ViewGroup g)
                foreach (var c in g.Children.ToList()) Describe(c, depth, sb);
        }

        // What a single view shows: "id: text", "id: [image]"; a clickable layout shows its id.
        static string Own(View v)
        {
            string id = Name(v), off = v.Enabled ? "" : " (disabled)";
            string Label(string s) => (id == null ? s : id + ": " + s) + off;
            return v switch
            {
                EditText e => Label("[" + (e.Text.Length > 0 ? e.Text : e.Hint ?? "") + "]" + (e.Text.Length == 0 && e.Hint != null ? " (hint)" : "")),
                TextView t => t.Text.Length > 0 || id != null ? Label(t.Text) : null,
                ImageView i => Label("[" + (i.ImageName ?? "no image") + "]"),
                ViewGroup g when id != null && (g.HasClickListener || g.BackgroundName != null) => Label(g.HasClickListener ? "(tap)" : "[" + g.BackgroundName + "]"),
                ViewGroup => null,
                _ => id == null ? null : Label("(" + v.GetType().Name + ")"),
            };
        }
    }
}
