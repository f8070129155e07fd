using Android.BillingClient.Api;
using System.Threading.Tasks;

namespace TelveZa.Contracts
{
    internal interface IGoogleBillingService :
        IConnectionQueryProductsListener,
        IPurchaseAndAcknowledgeListener,
        ILicenseCheckService,
        IGetSkuDetails,
        IBillingClientStateListener,
        ISkuDetailsResponseListener
    {
        /// <summary>
        /// This is get the otp SKUs from google bilking API.
        /// </summary>
        Task<QuerySkuDetailsResult> QueryOneTimeSKUDetails();

        /// <summary>
        /// This is get the Subscription SKUs from google bilking API.
        /// </summary>
        Task<QuerySkuDetailsResult> QuerySubscriptionSKUDetails();
    }
}
