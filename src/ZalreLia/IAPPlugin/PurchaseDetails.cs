/*
 * Carries one purchase as a serializable record: order and product identifiers, purchase token,
 * signature and raw JSON, status flags, an error message and code, the purchase type and the
 * product's SKUDetails. Both string methods return the same JsonHelper serialization.
 */
using System;
using EvneRex;

namespace ZalreLia.IAPPlugin
{
    [Serializable]
    public class PurchaseDetails
    {
        public string orderId;
        public string packageName;
        public string productId;
        public string purchaseToken;
        public string signature;
        public string originalJson;
        public string developerPayload;
        public long purchaseTime;
        public bool isAutoRenewing;
        public bool isPurchased;
        public bool isNewPurchase;
        public string errorMsg;
        public RGIAPErrorCodes errCode;
        public RGPurchaseType purchaseType;

        public SKUDetails skuDetails;

        public string convertToJSONString()
        {
            return JsonHelper.SerializeObject(this);
        }

        /// <summary>
        /// Returning JSON here means logging or interpolating a PurchaseDetails prints its full
        /// serialized form.
        /// </summary>
        public override string ToString()
        {
            return JsonHelper.SerializeObject(this);  
        }
    }
}
