/*
 * Declares a mapping from a billing library SkuDetails object to a string.
 */
using Android.BillingClient.Api;

namespace TelveZa.Contracts
{
    internal interface IGetSkuDetails
    {
        string GetSkuPriceFormatted(SkuDetails skuDetails);
    }
}
