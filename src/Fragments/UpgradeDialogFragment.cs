/*
 * Upgrade dialog that lists benefits through BenefitsAdapter and shows the one-time price cached
 * in CommonPageData. It raises OnUpgradeButtClicked after dismissing when the upgrade button is
 * pressed. If no price is cached yet, it asks the billing service to query the price and redraws
 * the text when that finishes, provided the fragment is still added.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using TelveZa.Adapters;
using TelveZa.DataLayer;
using TelveZa.Models;

namespace TelveZa.Fragments
{
    internal class UpgradeDialogFragment : DialogFragment
    {
        //FIELD
        public event UpgradeDialogControl_OkButtClick OnUpgradeButtClicked;
        private readonly List<BenefitsModel> benefitsList;
        private TextView priceTextView;

        //CONSTRUCTOR
        public UpgradeDialogFragment(List<BenefitsModel> benefits)
        {
            benefitsList = benefits;
        }

        //OVERRIDE METHODS
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.upgrade_dialog_layout, container, false);

            RecyclerView benefitsRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.upgradeBenefitsRecyclerView);
            benefitsRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            benefitsRecyclerView.SetAdapter(new BenefitsAdapter(benefitsList));

            priceTextView = view.FindViewById<TextView>(Resource.Id.upgradePriceText);
            view.FindViewById<Button>(Resource.Id.upgradeButton).Click += UpgradeButton_Click;

            // Drawn once at once; with no cached price the text is hidden until LoadPrice
            // finishes.
            ShowPrice();
            if (CommonPageData.OneTimePriceFormatted == null)
                LoadPrice();

            return view;
        }

        //METHODS
        private async void LoadPrice()
        {
            await ServicesContainer.GoogleBillingService.QueryOneTimeSKUDetails();
            // The dialog may have closed during the await; ShowPrice reads Resources, which needs
            // the fragment to still be attached.
            if (IsAdded)
                ShowPrice();
        }

        private void ShowPrice()
        {
            string price = CommonPageData.OneTimePriceFormatted;
            // A null price hides the text. The text is still set, to the label followed by a
            // space.
            priceTextView.Visibility = price == null ? ViewStates.Gone : ViewStates.Visible;
            priceTextView.Text = $"{Resources.GetText(Resource.String.upgrade_dialog_price)} {price}";
        }

        //EVENTS
        private void UpgradeButton_Click(object sender, System.EventArgs e)
        {
            // Dismissing first means the handler runs with the dialog already closed.
            Dismiss();
            OnUpgradeButtClicked?.Invoke();
        }
    }
}
