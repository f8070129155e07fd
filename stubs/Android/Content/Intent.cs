// Stands in for the Android host (Android.Content.Intent): what the app asks the device to open.
using System;
using System.Collections.Generic;

namespace Android.Content
{
    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionOpenDocumentTree = "android.intent.action.OPEN_DOCUMENT_TREE";
        public const string ActionCreateDocument = "android.intent.action.CREATE_DOCUMENT";
        public const string CategoryOpenable = "android.intent.category.OPENABLE";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        readonly Dictionary<string, object> extras = new();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { Component = type; }

        internal Type Component { get; }
        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; Type = null; return this; }
        public Intent SetType(string type) { Type = type; Data = null; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        /// <summary>
        /// Flags and categories are dropped in this stub, unlike Android, where the intent keeps
        /// them for the activity it starts.
        /// </summary>
        public Intent AddFlags(ActivityFlags flags) => this;
        public Intent SetFlags(ActivityFlags flags) => this;
        public Intent AddCategory(string category) => this;
        public Intent PutExtra(string name, string value) { extras[name] = value; return this; }
        public string GetStringExtra(string name) => extras.TryGetValue(name, out var v) ? v as string : null;
    }
}
