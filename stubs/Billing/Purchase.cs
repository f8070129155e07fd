// Stands in for Google Play Billing (Android.BillingClient.Api): purchases and the purchase flow.
// A Purchase can only be made by test code (internal constructor), to hand to BillingClient.Checkout.
using System.Collections.Generic;

namespace Android.BillingClient.Api
{
    public enum PurchaseState
    {
        Purchased = 1
    }

    public class Purchase
    {
        internal Purchase()
        {
        }

        public IList<string> Skus { get; internal set; } = new List<string>();
        public string PurchaseToken { get; internal set; }
        public PurchaseState PurchaseState { get; internal set; }
        public bool IsAcknowledged { get; internal set; }
    }

    public class QueryPurchasesResult
    {
        internal QueryPurchasesResult(BillingResult result, IList<Purchase> purchases)
        {
            Result = result;
            Purchases = purchases;
        }

        public BillingResult Result { get; }
        public IList<Purchase> Purchases { get; }
    }

    public class BillingFlowParams
    {
        internal SkuDetails SkuDetails { get; private set; }

        public static Builder NewBuilder() => new Builder();

        public class Builder
        {
            readonly BillingFlowParams billingFlowParams = new BillingFlowParams();

            public Builder SetSkuDetails(SkuDetails skuDetails) { billingFlowParams.SkuDetails = skuDetails; return this; }
            public BillingFlowParams Build() => billingFlowParams;
        }
    }

    public class AcknowledgePurchaseParams
    {
        internal string PurchaseToken { get; private set; }

        public static Builder NewBuilder() => new Builder();

        public class Builder
        {
            readonly AcknowledgePurchaseParams acknowledgePurchaseParams = new AcknowledgePurchaseParams();

            public Builder SetPurchaseToken(string purchaseToken) { acknowledgePurchaseParams.PurchaseToken = purchaseToken; return this; }
            public AcknowledgePurchaseParams Build() => acknowledgePurchaseParams;
        }
    }
}
