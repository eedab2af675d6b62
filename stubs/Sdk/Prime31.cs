// Stand-in for the Prime31 Google In-App Billing plugin (Prime31): the billing service answers and the store lists the
// products it is asked about (with no price: the store's price list is not here), but every purchase answers failed and
// nothing is owned, unless a test has called SetPaidAnswerForTest. Answers arrive in the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Prime31
{
    public class GooglePurchase
    {
        public enum GooglePurchaseState { Purchased, Canceled, Refunded }
        public string orderId, productId, developerPayload, originalJson, signature;
        public GooglePurchaseState purchaseState;
        public override string ToString() => "<GooglePurchase> ID: " + productId + ", orderId: " + orderId + ", state: " + purchaseState;
    }

    public class GoogleSkuInfo
    {
        public string productId, price;
        public GoogleSkuInfo(Dictionary<string, object> dict)
        {
            if (dict.TryGetValue("productId", out var id)) productId = id as string;
            if (dict.TryGetValue("price", out var p)) price = p as string;
        }
    }

    public static class GoogleIABManager
    {
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
        public static event Action<GooglePurchase> purchaseSucceededEvent;
        public static event Action<string, int> purchaseFailedEvent;
        public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;

        internal static void BillingSupported() => SdkDispatcher.Post(() => billingSupportedEvent?.Invoke());
        internal static void InventoryQueried(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) => SdkDispatcher.Post(() => queryInventorySucceededEvent?.Invoke(purchases, skus));
        internal static void PurchaseSucceeded(GooglePurchase p) => SdkDispatcher.Post(() => purchaseSucceededEvent?.Invoke(p));
        internal static void PurchaseFailed(string error, int response) => SdkDispatcher.Post(() => purchaseFailedEvent?.Invoke(error, response));
        internal static void ConsumeSucceeded(GooglePurchase p) => SdkDispatcher.Post(() => consumePurchaseSucceededEvent?.Invoke(p));
        internal static void ConsumeFailed(string error) => SdkDispatcher.Post(() => consumePurchaseFailedEvent?.Invoke(error));
    }

    public static class GoogleIAB
    {
        static bool paidAnswer;
        static int orderCount;
        static readonly List<GooglePurchase> owned = new List<GooglePurchase>();

        // For tests only: while set, purchaseProduct answers a paid purchase (owned until consumed).
        public static void SetPaidAnswerForTest(bool paid) => paidAnswer = paid;

        /// <summary>
        /// publicKey is ignored and billing is always reported supported; the plugin uses the key
        /// to check purchase signatures, which are left empty here.
        /// </summary>
        public static void init(string publicKey) => GoogleIABManager.BillingSupported();

        // The store lists each product asked about; owned holds only purchases a test made paid and that are not consumed yet.
        public static void queryInventory(string[] skus) => GoogleIABManager.InventoryQueried(owned.FindAll(p => Array.IndexOf(skus, p.productId) >= 0),
            Array.ConvertAll(skus, id => new GoogleSkuInfo(new Dictionary<string, object> { { "productId", id }, { "price", "" } })).ToList());

        public static void purchaseProduct(string sku, string developerPayload)
        {
            if (!paidAnswer) { GoogleIABManager.PurchaseFailed("Purchase failed: billing is not available", 6); return; }
            // Order ids are made here as TEST. followed by a counter that starts at 1 each run
            // (TEST.1, TEST.2, ...), not issued by Google Play as with the plugin.
            var p = new GooglePurchase { productId = sku, developerPayload = developerPayload, orderId = "TEST." + (++orderCount), purchaseState = GooglePurchase.GooglePurchaseState.Purchased, signature = "" };
            p.originalJson = System.Text.Json.JsonSerializer.Serialize(new { p.orderId, productId = sku, purchaseState = 0, developerPayload });
            owned.Add(p);
            GoogleIABManager.PurchaseSucceeded(p);
        }

        public static void consumeProduct(string sku)
        {
            var p = owned.Find(o => o.productId == sku);
            if (p == null) { GoogleIABManager.ConsumeFailed("Item not owned: " + sku); return; }
            owned.Remove(p);
            GoogleIABManager.ConsumeSucceeded(p);
        }
    }

    public static class Utils
    {
        public static void logObject(object obj)
        {
            var parts = new List<string>();
            foreach (var f in obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) parts.Add(f.Name + ": " + f.GetValue(obj));
            Debug.Log(obj.GetType().Name + " { " + string.Join(", ", parts) + " }");
        }
    }
}
