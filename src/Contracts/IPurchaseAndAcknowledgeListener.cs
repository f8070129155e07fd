/*
 * Merges billing purchase-update and acknowledgement callbacks with a purchase call taking an
 * Android Context and a BillingResult event.
 */
using Android.BillingClient.Api;
using Android.Content;
using System;

namespace TelveZa.Contracts
{
    internal interface IPurchaseAndAcknowledgeListener :
        IPurchasesUpdatedListener, 
        IAcknowledgePurchaseResponseListener
    {
        void PurchaseCurrentProduct(Context context);
        event EventHandler<BillingResult> TransactionCompleted;
    }
}
