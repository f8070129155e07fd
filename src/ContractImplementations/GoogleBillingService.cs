/*
 * Runs the app's purchases over the Play Billing client: connects for the requested products, lists
 * them and keeps their prices, launches the purchase of the loaded product, acknowledges a completed
 * purchase and reports it, and answers from the queried purchases whether a licence was bought.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.BillingClient.Api;
using Android.Content;
using TelveZa.Contracts;
using TelveZa.DataLayer;
using TelveZa.Utilities;

namespace TelveZa.ContractImplementations
{
    /// <summary>
    /// The class extends Java.Lang.Object so that it can be handed to the billing library as a
    /// listener. It listens for purchase updates and for the main connection, receives product
    /// details responses in LoadAddOnProducts and acknowledgement responses in OnPurchasesUpdated.
    /// </summary>
    class GoogleBillingService : Java.Lang.Object, IGoogleBillingService
    {
        //FIELD
        public event EventHandler<IList<SkuDetails>?> SkuDetailsLoaded;
        public event EventHandler<(BillingClient sender, string skuType)>? BillingServiceConnnected;
        public event EventHandler<BillingResult> TransactionCompleted;

        /// <summary>
        /// StartBillingService creates this client. LoadAddOnProducts, PurchaseCurrentProduct and
        /// the acknowledgement in OnPurchasesUpdated use it, so StartBillingService must be called
        /// before them.
        /// </summary>
        private BillingClient billingClient;
        private IList<string> requestedSkus = new List<string>();
        private string requestedSkuType;
        /// <summary>
        /// This is set only by a successful OnSkuDetailsResponse, and PurchaseCurrentProduct buys
        /// its first entry.
        /// </summary>
        private IList<SkuDetails> loadedSkuDetails;

        //CONNECTION
        public void StartBillingService(Context context, IList<string> skuList, string skuTypeRequested)
        {
            requestedSkus = skuList;
            requestedSkuType = skuTypeRequested;
            // StartConnection returns at once, and OnBillingSetupFinished reports the outcome
            // later.
            billingClient = BillingClient.NewBuilder(context).SetListener(this).EnablePendingPurchases().Build();
            billingClient.StartConnection(this);
        }

        public void EndBillingService()
        {
            billingClient?.EndConnection();
        }

        public void OnBillingSetupFinished(BillingResult billingResult)
        {
            // Only a successful setup raises BillingServiceConnnected, passing the client and the
            // requested product type. A failed setup raises nothing.
            if (billingResult.ResponseCode == BillingResponseCode.Ok)
                BillingServiceConnnected?.Invoke(this, (billingClient, requestedSkuType));
        }

        public void OnBillingServiceDisconnected()
        {
        }

        //PRODUCTS
        public void LoadOneTimeAddOnProducts()
        {
            LoadAddOnProducts(BillingClient.SkuType.Inapp);
        }

        public void LoadSubscriptionAddOnProducts()
        {
            LoadAddOnProducts(BillingClient.SkuType.Subs);
        }

        private void LoadAddOnProducts(string skuType)
        {
            // The query uses the product ids given to StartBillingService, and the answer arrives
            // in OnSkuDetailsResponse.
            var skuDetailsParams = SkuDetailsParams.NewBuilder().SetSkusList(requestedSkus).SetType(skuType).Build();
            billingClient.QuerySkuDetails(skuDetailsParams, this);
        }

        public void OnSkuDetailsResponse(BillingResult billingResult, IList<SkuDetails> skuDetails)
        {
            // A failed, null or empty response leaves loadedSkuDetails unchanged and raises no
            // event.
            if (billingResult.ResponseCode != BillingResponseCode.Ok || skuDetails == null || skuDetails.Count == 0)
                return;

            loadedSkuDetails = skuDetails;
            // Each product's price is stored in CommonPageData before subscribers receive the
            // list.
            foreach (var details in skuDetails)
                GetSkuPriceFormatted(details);

            SkuDetailsLoaded?.Invoke(this, skuDetails);
        }

        public Task<QuerySkuDetailsResult> QueryOneTimeSKUDetails()
        {
            return QuerySKUDetails(DataStore.OneTimeStoreProductID, BillingClient.SkuType.Inapp);
        }

        public Task<QuerySkuDetailsResult> QuerySubscriptionSKUDetails()
        {
            return QuerySKUDetails(DataStore.SubscriptionStoreProductID, BillingClient.SkuType.Subs);
        }

        private async Task<QuerySkuDetailsResult> QuerySKUDetails(string productId, string skuType)
        {
            // Each query uses a short-lived client of its own, which is ended right after the
            // query; billingClient is not touched.
            var client = await ConnectAsync();
            var skuDetailsParams = SkuDetailsParams.NewBuilder().SetSkusList(new List<string> { productId }).SetType(skuType).Build();
            var result = await client.QuerySkuDetailsAsync(skuDetailsParams);
            client.EndConnection();

            // A null product list is replaced by an empty one, so no price is stored in that case.
            foreach (var details in result.SkuDetails ?? new List<SkuDetails>())
                GetSkuPriceFormatted(details);

            return result;
        }

        /// <summary>
        /// Returns the product's price as the store formats it and keeps it for the screens.
        /// </summary>
        public string GetSkuPriceFormatted(SkuDetails skuDetails)
        {
            // A subscription price goes to one field and any other type goes to the other. A later
            // product of the same type overwrites the earlier price.
            if (skuDetails.Type == BillingClient.SkuType.Subs)
                CommonPageData.SubscriptionPriceFormatted = skuDetails.Price;
            else
                CommonPageData.OneTimePriceFormatted = skuDetails.Price;

            return skuDetails.Price;
        }

        //PURCHASE
        public void PurchaseCurrentProduct(Context context)
        {
            // Only the first loaded product is offered. Nothing happens when no product is loaded
            // or when the context is not an Activity, because the purchase flow is launched from
            // an activity.
            var skuDetails = loadedSkuDetails?.FirstOrDefault();
            if (skuDetails == null || !(context is Activity activity))
                return;

            var billingFlowParams = BillingFlowParams.NewBuilder().SetSkuDetails(skuDetails).Build();
            // The outcome of the purchase comes back through OnPurchasesUpdated.
            billingClient.LaunchBillingFlow(activity, billingFlowParams);
        }

        public void OnPurchasesUpdated(BillingResult billingResult, IList<Purchase> purchases)
        {
            if (billingResult.ResponseCode != BillingResponseCode.Ok || purchases == null)
                return;

            // Only purchases in the Purchased state are handled here. Purchases already
            // acknowledged raise TransactionCompleted at once. The others are acknowledged first
            // and raise it from OnAcknowledgePurchaseResponse. So two unacknowledged purchases
            // send two acknowledgements, and the event fires once for each successful response.
            foreach (var purchase in purchases.Where(p => p.PurchaseState == PurchaseState.Purchased))
            {
                if (purchase.IsAcknowledged)
                {
                    TransactionCompleted?.Invoke(this, billingResult);
                }
                else
                {
                    var acknowledgePurchaseParams = AcknowledgePurchaseParams.NewBuilder().SetPurchaseToken(purchase.PurchaseToken).Build();
                    billingClient.AcknowledgePurchase(acknowledgePurchaseParams, this);
                }
            }
        }

        public void OnAcknowledgePurchaseResponse(BillingResult billingResult)
        {
            // A failed acknowledgement raises no event.
            if (billingResult.ResponseCode == BillingResponseCode.Ok)
                TransactionCompleted?.Invoke(this, billingResult);
        }

        //LICENSE
        public Task<bool> IsOneTimeLicensePurchased()
        {
            return IsLicensePurchased(DataStore.OneTimeStoreProductID, BillingClient.SkuType.Inapp);
        }

        public Task<bool> IsSubscriptionLicensePurchased()
        {
            return IsLicensePurchased(DataStore.SubscriptionStoreProductID, BillingClient.SkuType.Subs);
        }

        private async Task<bool> IsLicensePurchased(string productId, string skuType)
        {
            var client = await ConnectAsync();
            var result = await client.QueryPurchasesAsync(skuType);
            client.EndConnection();

            // The result is true only when the query succeeded and some purchase in the Purchased
            // state lists the product id. A pending purchase counts as not bought.
            return result.Result.ResponseCode == BillingResponseCode.Ok
                && result.Purchases.Any(p => p.PurchaseState == PurchaseState.Purchased && p.Skus.Contains(productId));
        }

        /// <summary>
        /// A client of its own for a query, so that connecting does not raise BillingServiceConnnected.
        /// </summary>
        private async Task<BillingClient> ConnectAsync()
        {
            var connection = new ConnectionListener();
            var client = BillingClient.NewBuilder(Application.Context).SetListener(this).EnablePendingPurchases().Build();
            client.StartConnection(connection);
            // The wait ends on either listener callback, but the setup result is not passed back;
            // the caller goes on to use the client either way.
            await connection.Finished.Task;
            return client;
        }

        private class ConnectionListener : Java.Lang.Object, IBillingClientStateListener
        {
            internal readonly TaskCompletionSource<BillingResult> Finished = new TaskCompletionSource<BillingResult>();

            public void OnBillingSetupFinished(BillingResult billingResult)
            {
                // TrySetResult keeps the first callback's outcome. A later call, such as a
                // disconnect after setup, is ignored instead of throwing as SetResult would.
                Finished.TrySetResult(billingResult);
            }

            public void OnBillingServiceDisconnected()
            {
                Finished.TrySetResult(null);
            }
        }
    }
}
