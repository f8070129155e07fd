// Stands in for the Android host (SharedPreferences): each named store is an XML file under the
// device's data folder (shared_prefs/<name>.xml, as on a device), so a restart keeps it.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using AndroidHost;

namespace Android.Content
{
    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        bool GetBoolean(string key, bool defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        void Apply();
        bool Commit();
    }

    internal sealed class SharedPreferences : ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> open = new();
        static int generation;
        readonly string name;
        readonly Dictionary<string, object> values = new();
        int loaded = -1;

        // A new start of the app reads every store from its file again, as a new process does.
        internal static void Reset() => System.Threading.Interlocked.Increment(ref generation);

        internal static SharedPreferences Open(string name)
        {
            lock (open)
            {
                if (!open.TryGetValue(name, out var p)) open[name] = p = new SharedPreferences(name);
                return p;
            }
        }

        SharedPreferences(string name) { this.name = name; }

        string File => Path.Combine(Device.DataFolder, "shared_prefs", name + ".xml");

        Dictionary<string, object> Values
        {
            get
            {
                if (loaded == generation) return values;
                loaded = generation;
                values.Clear();
                if (System.IO.File.Exists(File))
                    foreach (var e in XDocument.Load(File).Root.Elements())
                    {
                        string key = (string)e.Attribute("name"), v = (string)e.Attribute("value");
                        values[key] = e.Name.LocalName switch
                        {
                            "boolean" => bool.Parse(v), "int" => int.Parse(v), "long" => long.Parse(v), _ => e.Value,
                        };
                    }
                return values;
            }
        }

        /// <summary>
        /// A stored value of another type gives defValue in this stub, unlike Android, whose
        /// getters throw ClassCastException.
        /// </summary>
        T Get<T>(string key, T defValue) { lock (values) return Values.TryGetValue(key, out var v) && v is T t ? t : defValue; }
        public string GetString(string key, string defValue) => Get(key, defValue);
        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
        public ISharedPreferencesEditor Edit() => new Editor(this);

        void Save(Dictionary<string, object> changes, HashSet<string> removed)
        {
            lock (values)
            {
                foreach (var k in removed) Values.Remove(k);
                foreach (var c in changes) Values[c.Key] = c.Value;
                var map = new XElement("map", Values.Select(v => v.Value switch
                {
                    string s => new XElement("string", new XAttribute("name", v.Key), s),
                    bool b => new XElement("boolean", new XAttribute("name", v.Key), new XAttribute("value", b ? "true" : "false")),
                    _ => new XElement(v.Value is int ? "int" : "long", new XAttribute("name", v.Key), new XAttribute("value", v.Value)),
                }));
                Directory.CreateDirectory(Path.GetDirectoryName(File));
                new XDocument(map).Save(File);
            }
        }

        sealed class Editor : ISharedPreferencesEditor
        {
            readonly SharedPreferences prefs;
            readonly Dictionary<string, object> changes = new();
            readonly HashSet<string> removed = new();
            internal Editor(SharedPreferences prefs) { this.prefs = prefs; }

            ISharedPreferencesEditor Put(string key, object value)
            {
                if (value == null) removed.Add(key); else changes[key] = value;
                return this;
            }
            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            /// <summary>
            /// Apply writes the file before it returns in this stub, unlike Android, which updates
            /// memory at once and writes to disk in the background.
            /// </summary>
            public void Apply() => prefs.Save(changes, removed);
            /// <summary>
            /// Commit returns true or throws here, while Android returns false when the write
            /// fails.
            /// </summary>
            public bool Commit() { prefs.Save(changes, removed); return true; }
        }
    }
}
