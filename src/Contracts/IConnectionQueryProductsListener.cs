/*
 * Declares a billing listener combining the billing client's connection-state and product-details
 * callbacks with events for a ready connection (with its product type) and loaded products, plus
 * start, end and product-loading calls.
 */
using Android.BillingClient.Api;
using Android.Content;
using System;
using System.Collections.Generic;

namespace TelveZa.Contracts
{

    internal interface IConnectionQueryProductsListener : IBillingClientStateListener, ISkuDetailsResponseListener
    {
        public event EventHandler< IList<SkuDetails> ?> SkuDetailsLoaded;
        public event EventHandler<(BillingClient sender, string skuType)>? BillingServiceConnnected;

        public void StartBillingService(Context context, IList<string> skuList, string skuTypeRequested);
        public void EndBillingService();
        public void LoadOneTimeAddOnProducts();
        public void LoadSubscriptionAddOnProducts();
    }
}
