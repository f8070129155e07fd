/*
 * Shows a list of options in a dialog. When one is chosen, it closes the dialog and passes the
 * chosen option to ItemClick subscribers. ItemOptionsAdapter receives the options together with
 * the Option_Click callback, and the fragment keeps no selection of its own.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using TelveZa.Adapters;
using TelveZa.Models;

namespace TelveZa.Fragments
{
    internal class SelectDialogFragment : DialogFragment
    {
        //FIELD
        public event EventHandler<object> ItemClick;
        private readonly List<SettingsOptionsModel> optionsList;

        //CONSTRUCTOR
        public SelectDialogFragment(List<SettingsOptionsModel> options)
        {
            // The caller's list is held by reference, not copied.
            optionsList = options;
        }

        //OVERRIDE METHODS
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.select_dialog_layout, container, false);

            RecyclerView optionsRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.selectOptionsRecyclerView);
            optionsRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            optionsRecyclerView.SetAdapter(new ItemOptionsAdapter(Activity, optionsList, Option_Click));

            return view;
        }

        //EVENTS
        private void Option_Click(object option)
        {
            // Dismiss runs before the event is raised, so handlers run while the dialog is already
            // closing.
            Dismiss();
            ItemClick?.Invoke(this, option);
        }
    }
}
