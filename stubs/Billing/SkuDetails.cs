// Stands in for Google Play Billing (Android.BillingClient.Api): products as the store lists them.
using System.Collections.Generic;

namespace Android.BillingClient.Api
{
    public class SkuDetails
    {
        internal SkuDetails(string sku, string type, string price)
        {
            Sku = sku;
            Type = type;
            Price = price;
        }

        public string Sku { get; }
        public string Type { get; }
        public string Price { get; }
    }

    public class SkuDetailsParams
    {
        internal IList<string> Skus { get; private set; } = new List<string>();
        internal string Type { get; private set; }

        public static Builder NewBuilder() => new Builder();

        public class Builder
        {
            readonly SkuDetailsParams skuDetailsParams = new SkuDetailsParams();

            public Builder SetSkusList(IList<string> skusList) { skuDetailsParams.Skus = skusList; return this; }
            public Builder SetType(string type) { skuDetailsParams.Type = type; return this; }
            public SkuDetailsParams Build() => skuDetailsParams;
        }
    }

    public class QuerySkuDetailsResult
    {
        internal QuerySkuDetailsResult(BillingResult result, IList<SkuDetails> skuDetails)
        {
            Result = result;
            SkuDetails = skuDetails;
        }

        public BillingResult Result { get; }
        public IList<SkuDetails> SkuDetails { get; }
    }
}
