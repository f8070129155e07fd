// Stands in for the Android host (Android.Net.Uri): parses and builds Uris as Android does;
// path segments come back decoded.
using System;
using System.Linq;
using System.Text;

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;
        Uri(string text) { this.text = text; }

        public static Uri Parse(string uriString) => new(uriString ?? throw new ArgumentNullException(nameof(uriString)));
        public static Uri FromFile(Java.IO.File file) => new("file://" + Encode(file.AbsolutePath, "/"));
        public static Uri FromParts(string scheme, string ssp, string fragment) =>
            new(scheme + ":" + Encode(ssp) + (fragment == null ? "" : "#" + Encode(fragment)));

        /// <summary>
        /// A scheme here needs at least one character before the first colon and no slash in it.
        /// Android's Uri takes whatever precedes the first colon, so "a/b:c" gives "a/b" and ":x"
        /// gives "" there, but null in this stub.
        /// </summary>
        internal string Scheme { get { int i = text.IndexOf(':'); return i > 0 && !text.Substring(0, i).Contains('/') ? text.Substring(0, i) : null; } }

        string Rest => Scheme == null ? text : text.Substring(Scheme.Length + 1);
        internal string Authority => Rest.StartsWith("//") ? Rest.Substring(2).Split('/', '?', '#')[0] : null;
        internal string EncodedPath
        {
            get
            {
                string r = Rest;
                if (r.StartsWith("//")) { int s = r.IndexOf('/', 2); r = s < 0 ? "" : r.Substring(s); }
                else if (!r.StartsWith("/")) return null;
                return r.Split('?', '#')[0];
            }
        }
        public string Path => EncodedPath == null ? null : Decode(EncodedPath);
        internal System.Collections.Generic.IList<string> PathSegments =>
            (EncodedPath ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries).Select(Decode).ToList();
        public string LastPathSegment => PathSegments.LastOrDefault();

        public override string ToString() => text;

        // android.net.Uri.encode: letters, digits and _-!.~'()* stay, and the allowed characters.
        internal static string Encode(string s, string allow = "")
        {
            var sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s))
            {
                char c = (char)b;
                if (b < 128 && (char.IsAsciiLetterOrDigit(c) || "_-!.~'()*".Contains(c) || allow.Contains(c))) sb.Append(c);
                else sb.Append('%').Append(b.ToString("X2"));
            }
            return sb.ToString();
        }

        internal static string Decode(string s) => System.Uri.UnescapeDataString(s);
    }
}
