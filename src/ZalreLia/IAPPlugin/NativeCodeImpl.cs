/*
 * Forwards in-app purchase requests from Unity to native store code. Each of the four entry points
 * first returns with a log in the Editor. Otherwise it reads the platform from DeviceInfoManager
 * and then either calls a static Java method on the Android plugin class, passing the Android
 * context first, or calls an extern iOS function. Product queries and purchases reach both
 * platforms, while owned-item queries and consumption reach Android only. Every other platform
 * just logs, and no method returns a result.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using ZalreLia.Utilities;

namespace ZalreLia.IAPPlugin
{
    // -- Java main call class - com.seldetro.plugins.iap.IAPManagerForUnity.java
    // -- Object name to which callback should be returned - RGBillingClient
    // -- Callback name - OnQuerySKUDetailsCompleteListener
    internal class NativeCodeImpl
    {
        /// <summary>
        /// Fully qualified Java class whose static methods every Android branch below invokes by
        /// name.
        /// </summary>
        const string ANDROID_CLASS_NAME = "com.seldetro.plugins.iap.IAPManagerForUnity";
        const string GAME_OBJECT_NAME = "RGBillingClient";
        const string FUNCTION_NAME_SKU_QUERY_CALLBACK = "OnQuerySKUDetailsCompleteListener";
        const string FUNCTION_NAME_PURCHASE_COMPLETE = "OnPurchaseCompleteNativeListener";

        #region -- iOS External Code

        /// <summary>
        /// "__Internal" binds these to symbols linked into the iOS app itself, so they are only
        /// reachable in device builds. The Editor guards keep play mode from calling them.
        /// </summary>
        [DllImport("__Internal")]
        public static extern void _QuerySkuDetails(string productIdJsonString);
        
        [DllImport("__Internal")]
        public static extern void _PurchaseProduct(string productId);

        #endregion

        #region -- Public Function

        /// <summary>
        /// Receives the product ids already serialized as a single JSON string and passes it
        /// unchanged to either platform.
        /// </summary>
        internal static void QueryIAPItems(string itemsJson)
        {
            // Checked before the platform lookup, so Editor play mode never reaches native code or
            // the extern functions.
            if (Application.isEditor)
            {
                ZalreLiaLogs.Log($"Platform Not Supported");
                return;
            }

            var platform = DeviceInfoManager._instance.GetPlatform();
            switch (platform)
            {
                case Plateform.Android:
                    AndroidNativeManager.CallStatic(ANDROID_CLASS_NAME, "querySkuDetails", AndroidNativeManager.GetContextForAndroid(), itemsJson);
                    break;

                case Plateform.iOS:
                    _QuerySkuDetails(itemsJson);
                    break;

                default:
                    ZalreLiaLogs.Log($"Platform Not Supported");
                    break;
            }
        }

        /// <summary>
        /// Asks the Android plugin for items already bought of the given type. The type is
        /// lower-cased first, so "INAPP" is sent as "inapp". A null skuType throws at ToLower
        /// before any native call.
        /// </summary>
        internal static void QueryAlreadyOwnedItems(string skuType)
        {
            if (Application.isEditor)
            {
                ZalreLiaLogs.Log($"Platform Not Supported");
                return;
            }

            var platform = DeviceInfoManager._instance.GetPlatform();
            switch (platform)
            {
                case Plateform.Android:
                    AndroidNativeManager.CallStatic(ANDROID_CLASS_NAME, "getAlreadyPurchasedItems", AndroidNativeManager.GetContextForAndroid(), skuType.ToLower());
                    break;
                    
                // iOS deliberately shares the unsupported branch with unknown platforms, so it
                // only logs.
                case Plateform.iOS:
                default:
                    ZalreLiaLogs.Log($"Platform Not Supported");
                    break;
            }
        }
        
        /// <summary>
        /// Android gets both productId and skuType, while iOS gets productId alone. Unlike
        /// QueryAlreadyOwnedItems, skuType is passed here as given, without lower-casing.
        /// </summary>
        internal static void PurchaseItem(string productId, string skuType)
        {
            if (Application.isEditor)
            {
                ZalreLiaLogs.Log($"Platform Not Supported");
                return;
            }
            var platform = DeviceInfoManager._instance.GetPlatform();

            switch (platform)
            {
                case Plateform.Android:
                    AndroidNativeManager.CallStatic(ANDROID_CLASS_NAME, "purchaseItem", AndroidNativeManager.GetContextForAndroid(), productId, skuType);
                    break;

                case Plateform.iOS:
                    _PurchaseProduct(productId);
                    break;

                default:
                    ZalreLiaLogs.Log($"Platform Not Supported");
                    break;
            }
        }
        
        /// <summary>
        /// Consuming needs the purchase token of an earlier completed purchase along with its
        /// product id. Only the Android branch acts on it.
        /// </summary>
        internal static void ConsumeItem(string productId, string purchaseToken)
        {
            if (Application.isEditor)
            {
                ZalreLiaLogs.Log($"ConsumeItem()->>Platform Not Supported");
                return;
            }

            var platform = DeviceInfoManager._instance.GetPlatform();
            switch (platform)
            {
                case Plateform.Android:
                    AndroidNativeManager.CallStatic(ANDROID_CLASS_NAME, "consumeProduct", AndroidNativeManager.GetContextForAndroid(), productId, purchaseToken);
                    break;
                    
                case Plateform.iOS:
                default:
                    ZalreLiaLogs.Log($"ConsumeItem()->>Platform Not Supported");
                    break;
            }
        }
        #endregion
    }
}
