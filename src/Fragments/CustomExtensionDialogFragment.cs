/*
 * Lets the user edit the custom file extensions in a dialog. Typed input is checked against a
 * pattern, split on commas and appended without duplicates, and tapping a listed extension removes
 * it. The list starts from CommonPageData.CustomExtensionsData as parsed by
 * FileUtility.GetExtensions, and the adapter shares that same list instance. After each change,
 * StoreExtensions writes the list back joined with commas, has DataStore reload the custom file
 * types and redraws the rows.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using TelveZa.Adapters;
using TelveZa.DataLayer;
using TelveZa.Utilities;

namespace TelveZa.Fragments
{
    internal class CustomExtensionDialogFragment : DialogFragment
    {
        //FIELD
        private EditText extensionInput;
        private ExtensionsAdapter extensionsAdapter;
        private List<string> extensionsList;

        //OVERRIDE METHODS
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.custom_extension_dialog_layout, container, false);

            extensionInput = view.FindViewById<EditText>(Resource.Id.customExtensionInput);
            view.FindViewById<Button>(Resource.Id.addExtensionButton).Click += AddExtensionButton_Click;

            // An empty list is used when GetExtensions returns null, so Add and RemoveAt always
            // have a list to work on.
            extensionsList = FileUtility.GetExtensions(CommonPageData.CustomExtensionsData) ?? new List<string>();
            extensionsAdapter = new ExtensionsAdapter(extensionsList);
            extensionsAdapter.ItemClick += ExtensionsAdapter_ItemClick;

            RecyclerView extensionsRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.extensionsRecyclerView);
            extensionsRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            extensionsRecyclerView.SetAdapter(extensionsAdapter);

            return view;
        }

        //METHODS
        private void StoreExtensions()
        {
            // For example, ["log", "tmp"] is stored as "log,tmp". The stored value is written
            // first, then the file types are reloaded, then the rows are redrawn.
            CommonPageData.CustomExtensionsData = string.Join(",", extensionsList);
            DataStore.LoadCustomFileTypes();
            extensionsAdapter.NotifyDataSetChanged();
        }

        //EVENTS
        private void AddExtensionButton_Click(object sender, EventArgs e)
        {
            string input = extensionInput.Text?.Trim() ?? "";
            // Input that does not match the pattern shows a toast and changes nothing.
            if (!Regex.IsMatch(input, Constants.CustomExtensionsPattern))
            {
                Toast.MakeText(Activity, Resources.GetText(Resource.String.custom_extension_invalid), ToastLength.Long).Show();
                return;
            }

            // Blank pieces are dropped and names already in the list are skipped: with "log"
            // already listed, "log,tmp" adds only "tmp". Contains compares case-sensitively.
            foreach (string extension in input.Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                if (!extensionsList.Contains(extension))
                    extensionsList.Add(extension);
            }

            extensionInput.Text = "";
            StoreExtensions();
        }

        private void ExtensionsAdapter_ItemClick(object sender, ExtensionsAdapterClickEventArgs e)
        {
            // The click position is the row's index in the shared list, so the tapped extension is
            // the one removed.
            extensionsList.RemoveAt(e.Position);
            StoreExtensions();
        }
    }
}
