using System;
using System.Collections.Generic;
using System.Linq;
using EvneRex;
using ZalreLia.IAPPlugin;

// The game's part: the products come from the command line as id:TYPE, for instance gold_100:CONSUMABLE vip_month:SUBSCRIPTION.
var products = args.Length == 0
    ? null
    : args.Select(arg => arg.Split(':')).ToDictionary(parts => parts[0], parts => Enum.Parse<RGPurchaseType>(parts[1]));
var purchased = new Dictionary<string, PurchaseDetails>();

RGBillingClient.onBillingSetupFinished = (response, message) => Console.WriteLine($"Setup: {response} ({message})");
RGBillingClient.onSKUQueryComplete = details => Console.WriteLine("Product details: " + (details == null
    ? "none"
    : string.Join(", ", details.Select(sku => $"{sku.productId} {sku.GetRGPurchaseType()}"))));
RGBillingClient.onPurchasesComplete = purchases =>
{
    Console.WriteLine("Purchases: " + Describe(purchases));
    foreach (var purchase in purchases.Values)
    {
        purchased[purchase.productId] = purchase;
    }
};
RGBillingClient.onAlreadyOwnedItemsDetailsResponse = owned => Console.WriteLine("Owned items: " + Describe(owned));

RGBillingClient.Initialize(products);
Console.WriteLine("IsInitialized: " + RGBillingClient.IsInitialized);

foreach (var product in products ?? new Dictionary<string, RGPurchaseType>())
{
    RGBillingClient.PurchaseItem(product.Key, product.Value, "");
    RGBillingClient.QueryAlreadyPurchasedItem(product.Value);
    RGBillingClient.ConsumeItem(product.Key, purchased.GetValueOrDefault(product.Key)?.purchaseToken,
        (details, consumed) => Console.WriteLine($"Consume {product.Key}: {consumed}"));
}

RGBillingClient.RestoreTransactions();

static string Describe(Dictionary<string, PurchaseDetails> purchases)
{
    return purchases == null ? "none" : $"{purchases.Count} [{string.Join(", ", purchases.Keys)}]";
}
