/*
 * Sort dialog with two single-choice groups: five sort-field items and two direction items, each a
 * SelectableItemView mapped to its enum value in a dictionary. A tap looks up the tapped view's
 * value, stores it, and redraws every item from the two stored values through ShowSelection. The
 * apply button always dismisses the dialog. It raises ItemClick with a SortFilterModel only when a
 * field has been chosen.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using TelveZa.CustomControls;
using TelveZa.Models;

namespace TelveZa.Fragments
{
    /// <summary>
    /// One sort field and one direction, each shown as a selectable item; the apply button hands
    /// the choice on (nothing when no field is chosen).
    /// </summary>
    public class SortFilterDialogFragment : DialogFragment
    {
        #region Variables
        public event EventHandler<SortFilterModel> ItemClick;

        /// <summary>
        /// The keys are the view instances themselves, so a click handler finds its value by
        /// looking up the sender; each registered view is in exactly one of the two maps.
        /// </summary>
        Dictionary<SelectableItemView, SortFieldType> sortFields;
        Dictionary<SelectableItemView, SortByType> sortDirections;
        /// <summary>
        /// Stays None until a field is tapped, and apply then raises nothing. The direction starts
        /// as Ascending, so choosing a field alone is enough to apply.
        /// </summary>
        SortFieldType selectedField = SortFieldType.None;
        SortByType selectedDirection = SortByType.Ascending;
        Button applyButton;
        #endregion

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.sort_filter_dialog, container, false);

            sortFields = new Dictionary<SelectableItemView, SortFieldType>
            {
                { RegisterItem(view, Resource.Id.sortBySize, Resource.String.sort_by_size, SortFieldItem_Click), SortFieldType.Size },
                { RegisterItem(view, Resource.Id.sortByNameLength, Resource.String.sort_by_name_length, SortFieldItem_Click), SortFieldType.NameLength },
                { RegisterItem(view, Resource.Id.sortByName, Resource.String.sort_by_name, SortFieldItem_Click), SortFieldType.NameAlphabetical },
                { RegisterItem(view, Resource.Id.sortByPath, Resource.String.sort_by_path, SortFieldItem_Click), SortFieldType.Path },
                { RegisterItem(view, Resource.Id.sortByDateCreated, Resource.String.sort_by_date_created, SortFieldItem_Click), SortFieldType.DateCreated }
            };

            sortDirections = new Dictionary<SelectableItemView, SortByType>
            {
                { RegisterItem(view, Resource.Id.sortAscending, Resource.String.sort_ascending, SortDirectionItem_Click), SortByType.Ascending },
                { RegisterItem(view, Resource.Id.sortDescending, Resource.String.sort_descending, SortDirectionItem_Click), SortByType.Descending }
            };

            applyButton = view.FindViewById<Button>(Resource.Id.sortFilterApplyButton);
            applyButton.Click += ApplyButton_Click;

            // Called after both maps are built. On first show no field is marked and Ascending is
            // marked. A choice kept in this fragment instance is shown again if the view is
            // recreated.
            ShowSelection();

            return view;
        }

        /// <summary>
        /// Finds the item in the inflated layout, sets its label from the string resource, attaches
        /// the click handler and returns the view for use as a dictionary key. The id must exist in
        /// the layout, otherwise SetText is called on null.
        /// </summary>
        private SelectableItemView RegisterItem(View view, int id, int textId, EventHandler click)
        {
            var item = view.FindViewById<SelectableItemView>(id);
            item.SetText(Resources.GetText(textId));
            item.Click += click;
            return item;
        }

        /// <summary>
        /// Selection is recomputed for every item from the stored values. This keeps one direction
        /// marked and at most one field marked, and none while the field is None.
        /// </summary>
        private void ShowSelection()
        {
            foreach (var field in sortFields)
                field.Key.SetSelect(field.Value == selectedField);

            foreach (var direction in sortDirections)
                direction.Key.SetSelect(direction.Value == selectedDirection);
        }

        private void SortFieldItem_Click(object sender, EventArgs e)
        {
            // The cast and lookup succeed because this handler is attached only to field items.
            // Tapping the already marked item leaves the choice unchanged.
            selectedField = sortFields[(SelectableItemView)sender];
            ShowSelection();
        }

        private void SortDirectionItem_Click(object sender, EventArgs e)
        {
            selectedDirection = sortDirections[(SelectableItemView)sender];
            ShowSelection();
        }

        private void ApplyButton_Click(object sender, EventArgs e)
        {
            // The dialog closes even when no field was chosen and nothing is raised.
            Dismiss();
            if (selectedField != SortFieldType.None)
                ItemClick?.Invoke(this, new SortFilterModel { FieldType = selectedField, Type = selectedDirection });
        }
    }
}
