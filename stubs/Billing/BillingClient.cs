// Stands in for Google Play Billing (Android.BillingClient.Api): the store answers as it does for an
// account that has not paid. Only test code can make a purchase paid, through the internal Checkout.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;

namespace Android.BillingClient.Api
{
    public class BillingClient
    {
        internal const string ListedPrice = "$4.99";

        /// <summary>Test seam: the purchase the store hands over for a sku, or null when the person cancels (the default).</summary>
        internal static Func<string, Purchase> Checkout = sku => null;

        /// <summary>The account's purchases with their sku type; only a purchase from Checkout lands here.</summary>
        internal static readonly List<(string SkuType, Purchase Purchase)> Owned = new List<(string, Purchase)>();

        public static class SkuType
        {
            public const string Inapp = "inapp";
            public const string Subs = "subs";
        }

        public class Builder
        {
            IPurchasesUpdatedListener listener;

            public Builder SetListener(IPurchasesUpdatedListener purchasesUpdatedListener) { listener = purchasesUpdatedListener; return this; }
            public Builder EnablePendingPurchases() => this;
            public BillingClient Build() => new BillingClient(listener);
        }

        readonly IPurchasesUpdatedListener purchasesListener;
        // Like the real client, listeners are called on the main thread of the one who built the client.
        readonly SynchronizationContext mainThread = SynchronizationContext.Current;

        BillingClient(IPurchasesUpdatedListener listener) { purchasesListener = listener; }

        public static Builder NewBuilder(Context context) => new Builder();

        public bool IsReady { get; private set; }

        public void StartConnection(IBillingClientStateListener listener)
        {
            IsReady = true;
            Post(() => listener.OnBillingSetupFinished(new BillingResult(BillingResponseCode.Ok)));
        }

        public void EndConnection() => IsReady = false;

        public void QuerySkuDetails(SkuDetailsParams skuDetailsParams, ISkuDetailsResponseListener listener)
        {
            var result = Query(skuDetailsParams);
            Post(() => listener.OnSkuDetailsResponse(result.Result, result.SkuDetails));
        }

        public Task<QuerySkuDetailsResult> QuerySkuDetailsAsync(SkuDetailsParams skuDetailsParams) => Task.FromResult(Query(skuDetailsParams));

        public BillingResult LaunchBillingFlow(Activity activity, BillingFlowParams billingFlowParams)
        {
            if (!IsReady)
                return new BillingResult(BillingResponseCode.ServiceDisconnected);
            var purchase = Checkout(billingFlowParams.SkuDetails.Sku);
            if (purchase == null)
            {
                Post(() => purchasesListener?.OnPurchasesUpdated(new BillingResult(BillingResponseCode.UserCancelled), null));
            }
            else
            {
                lock (Owned) Owned.Add((billingFlowParams.SkuDetails.Type, purchase));
                Post(() => purchasesListener?.OnPurchasesUpdated(new BillingResult(BillingResponseCode.Ok), new List<Purchase> { purchase }));
            }
            return new BillingResult(BillingResponseCode.Ok);
        }

        public void AcknowledgePurchase(AcknowledgePurchaseParams acknowledgePurchaseParams, IAcknowledgePurchaseResponseListener listener)
        {
            Purchase purchase;
            lock (Owned) purchase = Owned.Select(o => o.Purchase).FirstOrDefault(p => p.PurchaseToken == acknowledgePurchaseParams.PurchaseToken);
            if (purchase != null)
                purchase.IsAcknowledged = true;
            var code = !IsReady ? BillingResponseCode.ServiceDisconnected : purchase == null ? BillingResponseCode.ItemNotOwned : BillingResponseCode.Ok;
            Post(() => listener.OnAcknowledgePurchaseResponse(new BillingResult(code)));
        }

        public Task<QueryPurchasesResult> QueryPurchasesAsync(string skuType)
        {
            if (!IsReady)
                return Task.FromResult(new QueryPurchasesResult(new BillingResult(BillingResponseCode.ServiceDisconnected), new List<Purchase>()));
            lock (Owned)
                return Task.FromResult(new QueryPurchasesResult(new BillingResult(BillingResponseCode.Ok),
                    Owned.Where(o => o.SkuType == skuType).Select(o => o.Purchase).ToList()));
        }

        QuerySkuDetailsResult Query(SkuDetailsParams skuDetailsParams)
        {
            if (!IsReady)
                return new QuerySkuDetailsResult(new BillingResult(BillingResponseCode.ServiceDisconnected), null);
            var skuDetails = skuDetailsParams.Skus.Select(sku => new SkuDetails(sku, skuDetailsParams.Type, ListedPrice)).ToList();
            return new QuerySkuDetailsResult(new BillingResult(BillingResponseCode.Ok), skuDetails);
        }

        void Post(Action callback)
        {
            if (mainThread != null)
                mainThread.Post(_ => callback(), null);
            else
                Task.Run(callback);
        }
    }
}
