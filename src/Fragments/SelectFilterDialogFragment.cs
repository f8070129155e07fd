/*
 * Dialog that lists the select filter options in a RecyclerView through SelectFilterAdapter, which
 * keeps track of the marked option. The apply button closes the dialog and raises ItemClick with
 * whatever the adapter's GetSelectedItem returns.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using TelveZa.Adapters;
using TelveZa.Models;

namespace TelveZa.Fragments
{
    /// <summary>
    /// Lists the select filter options; a tap marks one, the apply button hands it on.
    /// </summary>
    public class SelectFilterDialogFragment : DialogFragment
    {
        #region Variables
        /// <summary>
        /// Raised only by the apply button, after the dialog has been dismissed.
        /// </summary>
        public event EventHandler<SelectFilterModel> ItemClick;

        /// <summary>
        /// The list passed to the constructor, held by reference and handed to a new adapter each
        /// time the view is created.
        /// </summary>
        List<SelectFilterModel> SelectFilterOptions;
        SelectFilterAdapter selectFilterAdapter;
        RecyclerView selectFilterRecyclerView;
        Button applyButton;
        #endregion

        public SelectFilterDialogFragment(List<SelectFilterModel> selectFilterOptions)
        {
            SelectFilterOptions = selectFilterOptions;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.select_filter_dialog, container, false);

            selectFilterRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.selectFilterRecyclerView);
            selectFilterRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            // A new adapter is built on every OnCreateView, so it is the adapter that holds the
            // selection for the view currently shown.
            selectFilterAdapter = new SelectFilterAdapter(SelectFilterOptions);
            selectFilterRecyclerView.SetAdapter(selectFilterAdapter);

            applyButton = view.FindViewById<Button>(Resource.Id.selectFilterApplyButton);
            applyButton.Click += ApplyButton_Click;

            return view;
        }

        private void ApplyButton_Click(object sender, EventArgs e)
        {
            // Dismissing first means the ItemClick handlers run with the dialog already closed.
            Dismiss();
            ItemClick?.Invoke(this, selectFilterAdapter.GetSelectedItem());
        }
    }
}
