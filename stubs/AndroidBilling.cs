// Stand-in for the Android billing plug-in (AndroidInAppPurchaseManager): answers through its events on a later frame.
// A purchase answers unpaid; only a test's own call sets paid.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GooglePurchaseTemplate
{
    public string SKU, OriginalJson;
}

public class GoogleProductTemplate
{
    public string SKU, Title, OriginalJson;
}

public class AndroidInventory
{
    public List<GooglePurchaseTemplate> Purchases = new List<GooglePurchaseTemplate>();
    public List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>();
}

public class BillingResult
{
    public bool IsSuccess;
    public int Response;
    public string Message;
    public GooglePurchaseTemplate Purchase;

    public BillingResult(bool success, string message, string sku = null)
    {
        IsSuccess = success;
        Response = success ? 0 : 1;
        Message = message;
        Purchase = new GooglePurchaseTemplate { SKU = sku, OriginalJson = "{\"productId\":\"" + sku + "\"}" };
    }
}

public class AndroidInAppPurchaseManager
{
    public static readonly AndroidInAppPurchaseManager Client = new AndroidInAppPurchaseManager();
    public static event Action<BillingResult> ActionProductPurchased, ActionProductConsumed, ActionBillingSetupFinished, ActionRetrieveProducsFinished;

    public bool paid;
    public AndroidInventory Inventory = new AndroidInventory();
    private readonly List<string> skus = new List<string>();

    public void AddProduct(string sku) { skus.Add(sku); }

    /// <summary>
    /// Ignores the key and always reports a successful setup; the plug-in uses the key to check
    /// purchases and can fail to connect.
    /// </summary>
    public void Connect(string base64Key)
    {
        Engine.Later(() => ActionBillingSetupFinished?.Invoke(new BillingResult(true, "Billing connected")));
    }

    public void RetrieveProducDetails()
    {
        Engine.Later(() =>
        {
            Inventory.Products = skus.Select(s => new GoogleProductTemplate { SKU = s, Title = s, OriginalJson = "{\"productId\":\"" + s + "\"}" }).ToList();
            ActionRetrieveProducsFinished?.Invoke(new BillingResult(true, "Products retrieved"));
        });
    }

    /// <summary>
    /// No purchase screen appears here; the plug-in opens Google Play's purchase flow.
    /// </summary>
    public void Purchase(string sku)
    {
        Engine.Later(() =>
        {
            if (paid) Inventory.Purchases.Add(new GooglePurchaseTemplate { SKU = sku });
            ActionProductPurchased?.Invoke(new BillingResult(paid, paid ? "Purchased" : "Unpaid", sku));
        });
    }

    public void Consume(string sku)
    {
        Engine.Later(() =>
        {
            bool owned = Inventory.Purchases.RemoveAll(p => p.SKU == sku) > 0;
            ActionProductConsumed?.Invoke(new BillingResult(owned, owned ? "Consumed" : "Not owned", sku));
        });
    }
}
