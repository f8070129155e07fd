// Stands in for the Android host: the app's compiled resources. Ids and names come from the app's
// generated Resource class; texts from Resources/values, screens from Resources/layout, images need
// a file in Resources/drawable (or mipmap); package name and version from Properties/AndroidManifest.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using NotFound = Android.Content.Res.Resources.NotFoundException;

namespace AndroidHost
{
    internal static class AppResources
    {
        internal static Assembly App;
        static string dir;
        static readonly Dictionary<(string Kind, string Name), int> ids = new();
        static readonly Dictionary<int, (string Kind, string Name)> names = new();
        static readonly Dictionary<string, string> strings = new();
        static readonly Dictionary<string, string[]> arrays = new();
        internal static string PackageName = "com.telveza.app", VersionName = "1.0", VersionCode = "1";
        internal static HashSet<string> Permissions;
        internal static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        internal static void Load(Assembly app)
        {
            App = app;
            ids.Clear(); names.Clear(); strings.Clear(); arrays.Clear();
            var resource = app.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedTypes().Any());
            foreach (var kind in resource?.GetNestedTypes() ?? Type.EmptyTypes)
                foreach (var f in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    int value = (int)f.GetValue(null);
                    ids[(kind.Name, f.Name)] = value;
                    names[value] = (kind.Name, f.Name);
                }
            dir = Path.GetDirectoryName(app.Location);
            var values = Path.Combine(dir, "Resources", "values");
            if (Directory.Exists(values))
                foreach (var file in Directory.GetFiles(values, "*.xml"))
                    foreach (var e in XDocument.Load(file).Root.Elements())
                    {
                        string name = (string)e.Attribute("name");
                        if (e.Name.LocalName == "string") strings[name] = Unescape(e.Value);
                        else if (e.Name.LocalName == "string-array") arrays[name] = e.Elements("item").Select(i => Unescape(i.Value)).ToArray();
                    }
            var manifest = Path.Combine(dir, "Properties", "AndroidManifest.xml");
            Permissions = null;
            if (File.Exists(manifest))
            {
                var root = XDocument.Load(manifest).Root;
                PackageName = (string)root.Attribute("package") ?? PackageName;
                VersionName = (string)root.Attribute(AndroidNs + "versionName") ?? VersionName;
                VersionCode = (string)root.Attribute(AndroidNs + "versionCode") ?? VersionCode;
                Permissions = root.Elements("uses-permission").Select(p => (string)p.Attribute(AndroidNs + "name")).ToHashSet();
            }
        }

        // Android's string rules: quoted text is kept as is, otherwise white space collapses; \n \t \' \" \\ \@ escapes.
        static string Unescape(string s)
        {
            s = s.Trim();
            if (s.Length >= 2 && s[0] == '"' && s[^1] == '"') s = s[1..^1];
            else s = Regex.Replace(s, @"\s+", " ");
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length) { char c = s[++i]; sb.Append(c == 'n' ? '\n' : c == 't' ? '\t' : c); }
                else if (s[i] != '"') sb.Append(s[i]);
            }
            return sb.ToString();
        }

        internal static string Name(int id, string kind)
        {
            if (names.TryGetValue(id, out var n) && (kind == null || n.Kind == kind)) return n.Name;
            throw new NotFound($"{kind ?? "Resource"} resource ID #0x{id:x}");
        }

        internal static string NameOrNull(int id) => names.TryGetValue(id, out var n) ? n.Name : null;

        internal static int Id(string kind, string name) =>
            ids.TryGetValue((kind, name), out var id) ? id : throw new NotFound($"No {kind.ToLowerInvariant()} resource named '{name}' in Resource.{kind}");

        internal static string GetString(int id)
        {
            var name = Name(id, "String");
            return strings.TryGetValue(name, out var s) ? Reference(s) : throw new NotFound($"String resource '{name}' (#0x{id:x}) is not in Resources/values");
        }

        internal static string[] GetStringArray(int id)
        {
            var name = Name(id, "Array");
            return arrays.TryGetValue(name, out var a) ? a.Select(Reference).ToArray() : throw new NotFound($"Array resource '{name}' (#0x{id:x}) is not in Resources/values");
        }

        internal static string Reference(string value) =>
            value != null && value.StartsWith("@string/") ? GetString(Id("String", value.Substring(8))) : value;

        internal static int Image(string value)
        {
            var m = Regex.Match(value ?? "", @"^@(drawable|mipmap)/(\w+)$");
            if (!m.Success) throw new NotFound("Not an image resource: " + value);
            int id = Id(char.ToUpperInvariant(m.Groups[1].Value[0]) + m.Groups[1].Value.Substring(1), m.Groups[2].Value);
            CheckImage(id);
            return id;
        }

        internal static string CheckImage(int id)
        {
            var n = names.TryGetValue(id, out var x) ? x : throw new NotFound($"Drawable resource ID #0x{id:x}");
            if (n.Kind != "Drawable" && n.Kind != "Mipmap") throw new NotFound($"Resource ID #0x{id:x} ({n.Kind}.{n.Name}) is no image");
            var res = Path.Combine(dir, "Resources");
            bool found = Directory.Exists(res) && Directory.GetDirectories(res, n.Kind.ToLowerInvariant() + "*")
                .Any(d => Directory.GetFiles(d, n.Name + ".*").Length > 0);
            return found ? n.Name : throw new NotFound($"Image '{n.Name}' has no file in Resources/{n.Kind.ToLowerInvariant()}");
        }

        internal static XElement Layout(int id)
        {
            var name = Name(id, "Layout");
            var file = Path.Combine(dir, "Resources", "layout", name + ".xml");
            return File.Exists(file) ? XDocument.Load(file).Root : throw new NotFound($"Layout '{name}' (#0x{id:x}) has no file Resources/layout/{name}.xml");
        }
    }
}
