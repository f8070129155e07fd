/*
 * Declares a class with only an empty constructor, so creating one allocates an object that holds
 * no state and does no work.
 */
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using TelveZa;
using TelveZa.CustomViews;
using TelveZa.ViewHolders;
using Java.IO;
using TelveZa.Utilities;
using TelveZa.DataLayer;
using TelveZa.Repositories;

namespace TelveZa.CodeDump
{
    class DumpYard
    {
        public DumpYard()
        {
        }
    }
}
