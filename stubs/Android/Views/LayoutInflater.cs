// Stands in for the Android host (LayoutInflater): builds views from the app's layout XML. Element
// names map to framework, AndroidX and Material views, and to the app's own controls by C# or
// [Register] name; custom views are built with (Context, IAttributeSet) as on a device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Util;
using AndroidHost;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        static readonly Dictionary<string, Type> types = new();
        readonly Context context;
        LayoutInflater(Context context) { this.context = context; }

        public static LayoutInflater From(Context context) => new(context);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var xml = AppResources.Layout(resource);
            if (xml.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot) throw new InvalidOperationException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                foreach (var child in xml.Elements()) root.AddView(Create(child));
                return root;
            }
            var view = Create(xml);
            if (root != null && attachToRoot) { root.AddView(view); return root; }
            return view;
        }

        View Create(XElement e)
        {
            if (e.Name.LocalName == "include")
            {
                var included = Inflate(AppResources.Id("Layout", ((string)e.Attribute("layout")).Replace("@layout/", "")), null, false);
                // Only the id on the include tag is carried over in this stub, while Android also
                // applies its visibility and layout parameters to the included view.
                var id = new LayoutAttributes(e).Id;
                if (id != View.NoId) included.Id = id;
                return included;
            }
            var type = ViewType(e.Name.LocalName);
            View view;
            try
            {
                view = (View)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                    new object[] { context, new LayoutAttributes(e) }, null);
            }
            catch (TargetInvocationException t) when (t.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(t.InnerException).Throw();
                throw;
            }
            catch (MissingMethodException)
            {
                throw new InvalidOperationException($"Error inflating class {e.Name.LocalName}: no constructor (Context, IAttributeSet)");
            }
            if (view is ViewGroup group)
                foreach (var child in e.Elements()) group.AddView(Create(child));
            return view;
        }

        static Type ViewType(string name)
        {
            lock (types)
            {
                if (types.TryGetValue(name, out var t)) return t;
                var assemblies = new[] { typeof(View).Assembly, AppResources.App };
                t = name.Contains('.') ? null : typeof(View).Assembly.GetType("Android.Widget." + name) ?? typeof(View).Assembly.GetType("Android.Views." + name);
                t ??= assemblies.Where(a => a != null).SelectMany(a => a.GetTypes()).FirstOrDefault(x => typeof(View).IsAssignableFrom(x) &&
                    (x.GetCustomAttribute<Android.Runtime.RegisterAttribute>()?.Name == name
                     || string.Equals(x.FullName, name, StringComparison.OrdinalIgnoreCase)
                     || string.Equals("com." + x.FullName, name, StringComparison.OrdinalIgnoreCase)));
                return types[name] = t ?? throw new InvalidOperationException($"Binary XML file: Error inflating class {name}");
            }
        }
    }

    internal sealed class LayoutAttributes : IAttributeSet
    {
        readonly XElement e;
        internal LayoutAttributes(XElement e) { this.e = e; }

        internal string Get(string name) =>
            (string)e.Attributes().FirstOrDefault(a => a.Name.LocalName == name && (a.Name.Namespace == AppResources.AndroidNs || name == "srcCompat"));

        internal int Id => Get("id") is string id ? AppResources.Id("Id", id.Substring(id.IndexOf('/') + 1)) : View.NoId;
        internal ViewStates Visibility => Get("visibility") switch { "invisible" => ViewStates.Invisible, "gone" => ViewStates.Gone, _ => ViewStates.Visible };
        internal bool Enabled => Get("enabled") != "false";
        internal string Text => AppResources.Reference(Get("text"));
        internal string Hint => AppResources.Reference(Get("hint"));
        internal int Image => (Get("src") ?? Get("srcCompat")) is string s ? AppResources.Image(s) : 0;
        /// <summary>
        /// A color or any other value that is not a drawable or mipmap reference is dropped here,
        /// while Android also turns a color into a background.
        /// </summary>
        internal string Background => Get("background") is string b && (b.StartsWith("@drawable/") || b.StartsWith("@mipmap/")) ? AppResources.CheckImage(AppResources.Image(b)) : null;
    }
}

namespace Android.Util
{
    public interface IAttributeSet { }
}
