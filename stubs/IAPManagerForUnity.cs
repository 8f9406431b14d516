// Stand-in for the Android store plug-in, the Java class com.seldetro.plugins.iap.IAPManagerForUnity, which does not run here.
// Each call answers at once with JSON sent by UnityPlayer.UnitySendMessage to the GameObject "RGBillingClient".
// A purchase is answered unpaid; only a test's own call may set paid.
using System;
using System.Collections.Generic;
using System.Linq;
using com.unity3d.player;
using Newtonsoft.Json;

namespace com.seldetro.plugins.iap
{
    public static class IAPManagerForUnity
    {
        class Purchase
        {
            public string productId;
            public string purchaseToken;
            public string type;
            public bool isPurchased = true;
        }

        public static bool paid;

        static readonly List<Purchase> owned = new List<Purchase>();

        public static void querySkuDetails(object context, string itemsJson)
        {
            var skuDetails = JsonConvert.DeserializeObject<Dictionary<string, string>>(itemsJson)
                .Select(item => new { productId = item.Key, type = item.Value.ToLower() });
            Send("OnQuerySKUDetailsCompleteListener",
                new { responseCode = "OK", responseMessage = "SKU details found", skuDetails });
        }

        public static void purchaseItem(object context, string productId, string skuType)
        {
            if (!paid)
            {
                Send("OnPurchaseCompleteNativeListener",
                    new { responseCode = "USER_CANCELED", responseMessage = "Not paid", purchaseList = new Purchase[0] });
                return;
            }

            var purchase = new Purchase
                { productId = productId, purchaseToken = Guid.NewGuid().ToString(), type = skuType.ToLower() };
            owned.Add(purchase);
            Send("OnPurchaseCompleteNativeListener",
                new { responseCode = "OK", responseMessage = "Purchased", purchaseList = new[] { purchase } });
        }

        public static void getAlreadyPurchasedItems(object context, string skuType)
        {
            Send("OnQueryAlreadyPurchasedItemNativeListener", owned.Where(purchase => purchase.type == skuType.ToLower()));
        }

        public static void consumeProduct(object context, string productId, string purchaseToken)
        {
            var purchase = owned.Find(found => found.productId == productId && found.purchaseToken == purchaseToken);
            owned.Remove(purchase);
            Send("OnConsumeCompleteNativeListener", new
            {
                responseCode = purchase != null ? "OK" : "ITEM_NOT_OWNED",
                isConsumed = purchase != null,
                purchaseDetails = purchase,
            });
        }

        static void Send(string methodName, object answer)
        {
            UnityPlayer.UnitySendMessage("RGBillingClient", methodName, JsonConvert.SerializeObject(answer));
        }
    }
}
