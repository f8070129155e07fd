// Stands in for Google Play Billing (Android.BillingClient.Api): the listeners the store calls back.
using System.Collections.Generic;

namespace Android.BillingClient.Api
{
    public interface IBillingClientStateListener
    {
        void OnBillingSetupFinished(BillingResult billingResult);
    }

    public interface ISkuDetailsResponseListener
    {
        void OnSkuDetailsResponse(BillingResult billingResult, IList<SkuDetails> skuDetails);
    }

    public interface IPurchasesUpdatedListener
    {
        void OnPurchasesUpdated(BillingResult billingResult, IList<Purchase> purchases);
    }

    public interface IAcknowledgePurchaseResponseListener
    {
        void OnAcknowledgePurchaseResponse(BillingResult billingResult);
    }
}
