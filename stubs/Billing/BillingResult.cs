// Stands in for Google Play Billing (Android.BillingClient.Api): the result of a store call.
namespace Android.BillingClient.Api
{
    public enum BillingResponseCode
    {
        ServiceDisconnected = -1,
        Ok = 0,
        UserCancelled = 1,
        ItemNotOwned = 8
    }

    public class BillingResult
    {
        internal BillingResult(BillingResponseCode responseCode)
        {
            ResponseCode = responseCode;
        }

        public BillingResponseCode ResponseCode { get; }
    }
}
