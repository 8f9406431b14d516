using System;
using System.Collections.Generic;
using System.Linq;
using com.seldetro.plugins.iap;
using com.unity3d.player;
using EvneRex;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;
using ZalreLia.IAPPlugin;

namespace Tests
{
    // RGBillingClient keeps its state in statics for the whole run, so the tests run in the order of their names.
    [TestCaseOrderer("Tests.ByName", "Tests")]
    public class RGBillingClientTests
    {
        static readonly Dictionary<string, RGPurchaseType> products = new Dictionary<string, RGPurchaseType>
        {
            { "gold", RGPurchaseType.CONSUMABLE },
            { "vip", RGPurchaseType.SUBSCRIPTION },
        };

        [Fact]
        public void A_QuerySKUDetails_NullDictionary_AnswersNull()
        {
            var details = new List<SKUDetails>();
            RGBillingClient.onSKUQueryComplete = list => details = list;

            RGBillingClient.QuerySKUDetails(null);

            Assert.Null(details);
        }

        [Fact]
        public void B_BeforeInitialize_ConsumeAnswersFalse_OwnedQueryAnswersNull()
        {
            var owned = new Dictionary<string, PurchaseDetails>();
            RGBillingClient.onAlreadyOwnedItemsDetailsResponse = answer => owned = answer;

            RGBillingClient.QueryAlreadyPurchasedItem(RGPurchaseType.CONSUMABLE);

            Assert.Null(owned);
            Assert.False(Consume("gold", "token").consumed);
        }

        [Fact]
        public void C_InEditor_WithTheSceneComponent_NoCallReachesNativeSide()
        {
            var answers = 0;
            RGBillingClient.onBillingSetupFinished = (response, message) => answers++;
            RGBillingClient.onSKUQueryComplete = details => answers++;
            RGBillingClient.onPurchasesComplete = purchases => answers++;
            RGBillingClient.onAlreadyOwnedItemsDetailsResponse = owned => answers++;
            Application.isEditor = true;
            // As a scene holds it before the game calls Initialize.
            new GameObject("RGBillingClient").AddComponent<RGBillingClient>();

            RGBillingClient.Initialize(products);
            RGBillingClient.PurchaseItem("gold", RGPurchaseType.CONSUMABLE, "");
            RGBillingClient.QueryAlreadyPurchasedItem(RGPurchaseType.CONSUMABLE);
            var consumed = Consume("gold", "token").consumed;

            Application.isEditor = false;
            Assert.Equal(0, answers);
            Assert.Null(consumed);
        }

        [Fact]
        public void D_SetupAnswerNotOk_GivesErrorInInitialization()
        {
            var setup = BillingResponse.NONE;
            RGBillingClient.onBillingSetupFinished = (response, message) => setup = response;

            UnityPlayer.UnitySendMessage("RGBillingClient", "OnQuerySKUDetailsCompleteListener",
                "{\"responseCode\":\"BILLING_UNAVAILABLE\",\"responseMessage\":\"No store\"}");

            Assert.Equal(BillingResponse.ERROR_IN_INITIALIZATION, setup);
            Assert.False(RGBillingClient.IsInitialized);
        }

        // Initialize ran in the editor (C), so the setup is asked again as a game retries it, by QuerySKUDetails.
        [Fact]
        public void E_Setup_TwoProducts_AnswersOkWithBothDetails()
        {
            var setup = BillingResponse.NONE;
            List<SKUDetails> details = null;
            RGBillingClient.onBillingSetupFinished = (response, message) => setup = response;
            RGBillingClient.onSKUQueryComplete = answer => details = answer;

            RGBillingClient.QuerySKUDetails(products);

            Assert.Equal(BillingResponse.OK, setup);
            Assert.True(RGBillingClient.IsInitialized);
            Assert.Equal(products, details.ToDictionary(sku => sku.productId, sku => sku.GetRGPurchaseType()));
        }

        [Fact]
        public void F_QuerySKUDetails_OneProduct_AnswersItsDetails()
        {
            List<SKUDetails> details = null;
            RGBillingClient.onSKUQueryComplete = answer => details = answer;

            RGBillingClient.QuerySKUDetails("vip", RGPurchaseType.SUBSCRIPTION);

            var sku = Assert.Single(details);
            Assert.Equal("vip", sku.productId);
            Assert.Equal(RGPurchaseType.SUBSCRIPTION, sku.GetRGPurchaseType());
        }

        [Fact]
        public void G_PurchaseItem_UnpaidAnswersEmpty_PaidAnswersThePurchase()
        {
            Assert.Empty(Buy("gold", RGPurchaseType.CONSUMABLE, false));

            var purchase = Buy("gold", RGPurchaseType.CONSUMABLE, true)["gold"];

            Assert.True(purchase.isPurchased);
            Assert.False(string.IsNullOrEmpty(purchase.purchaseToken));
        }

        [Fact]
        public void H_QueryAlreadyPurchasedItem_NonConsumable_AnswersOwnedInAppItems()
        {
            Buy("sword", RGPurchaseType.NON_CONSUMABLE, true);
            Buy("season", RGPurchaseType.SUBSCRIPTION, true);

            var owned = OwnedIds(() => RGBillingClient.QueryAlreadyPurchasedItem(RGPurchaseType.NON_CONSUMABLE));

            Assert.Contains("sword", owned);
            Assert.DoesNotContain("season", owned);
        }

        [Fact]
        public void I_ConsumeItem_OwnedTokenConsumes_UnknownTokenDoesNot()
        {
            var token = Buy("gems", RGPurchaseType.CONSUMABLE, true)["gems"].purchaseToken;

            Assert.False(Consume("gems", "unknown").consumed);
            var consume = Consume("gems", token);

            Assert.True(consume.consumed);
            Assert.Equal("gems", consume.details.productId);
            Assert.DoesNotContain("gems",
                OwnedIds(() => RGBillingClient.QueryAlreadyPurchasedItem(RGPurchaseType.CONSUMABLE)));
        }

        [Fact]
        public void J_RestoreTransactions_BringsBackOwnedInAppItemsAndSubscriptions()
        {
            Buy("coins", RGPurchaseType.CONSUMABLE, true);
            Buy("pass", RGPurchaseType.SUBSCRIPTION, true);

            var owned = OwnedIds(RGBillingClient.RestoreTransactions);

            Assert.Contains("coins", owned);
            Assert.Contains("pass", owned);
        }

        static Dictionary<string, PurchaseDetails> Buy(string productId, RGPurchaseType purchaseType, bool paid)
        {
            Dictionary<string, PurchaseDetails> purchases = null;
            RGBillingClient.onPurchasesComplete = answer => purchases = answer;
            IAPManagerForUnity.paid = paid;
            RGBillingClient.PurchaseItem(productId, purchaseType, "");
            IAPManagerForUnity.paid = false;
            return purchases;
        }

        static (PurchaseDetails details, bool? consumed) Consume(string productId, string purchaseToken)
        {
            (PurchaseDetails details, bool? consumed) result = (null, null);
            RGBillingClient.ConsumeItem(productId, purchaseToken, (details, consumed) => result = (details, consumed));
            return result;
        }

        static List<string> OwnedIds(Action query)
        {
            var owned = new List<string>();
            RGBillingClient.onAlreadyOwnedItemsDetailsResponse = answer => owned.AddRange(answer.Keys);
            query();
            return owned;
        }
    }

    public class ByName : ITestCaseOrderer
    {
        public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases)
            where TTestCase : ITestCase
        {
            return testCases.OrderBy(testCase => testCase.TestMethod.Method.Name, StringComparer.Ordinal);
        }
    }
}
