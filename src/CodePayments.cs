/*
 * Wraps in-app purchasing behind static methods and two static callbacks, with one init overload
 * per store: the products-only overload registers SKUs with the iOS StoreKit manager, and the
 * overload taking a base64 key registers SKUs with the Android billing client. Store events reach
 * private static handlers, which log them and then pass the SKU and a success flag to
 * ProductPurchased or ProductConsumed when a subscriber is set. The iOS path and the Android path
 * share the isInited flag. The iOS path sets it as soon as store loading starts, while the Android
 * path sets it only after both the connection and the product details succeed. Purchase and
 * consume call only the Android client.
 */
using UnityEngine;

public class CodePayments : MonoBehaviour
{
    /// <summary>
    /// Google Play's reserved test SKUs, which the Android init registers alongside the real
    /// products.
    /// </summary>
    public const string ANDROID_TEST_PURCHASED = "android.test.Purchased";
    public const string ANDROID_TEST_CANCELED = "android.test.canceled";
    public const string ANDROID_TEST_REFUNDED = "android.test.refunded";
    public const string ANDROID_TEST_ITEM_UNAVAILABLE = "android.test.item_unavailable";

    /// <summary>
    /// Both callbacks receive the store SKU and a success flag; the Android handlers invoke them
    /// only on success, so the flag is always true on that path.
    /// </summary>
    public delegate void ProductPurchaseCallback(string sku, bool result);
    public delegate void ProductConsumedCallback(string sku, bool result);

    public static ProductPurchaseCallback ProductPurchased = null;
    public static ProductConsumedCallback ProductConsumed;

    /// <summary>
    /// Set by the iOS init just before LoadStore, and on Android only by OnRetrieveProductsFinised
    /// when product retrieval succeeds.
    /// </summary>
    private static bool _isInited = false;
    // Use this for initialization
    public static void init(params string[] products_sku)
    {
        // Product IDs are added before LoadStore so the store request includes them, and handlers
        // are subscribed before loading so no completion event is missed. Calling init twice adds
        // every handler a second time, so each event would then be handled twice.
        foreach (string s in products_sku)
        {
            IOSInAppPurchaseManager.Instance.AddProductId(s);
        }

        IOSInAppPurchaseManager.OnVerificationComplete += HandleOnVerificationComplete;
        IOSInAppPurchaseManager.OnStoreKitInitComplete += OnStoreKitInitComplete;
        IOSInAppPurchaseManager.OnTransactionComplete += OnTransactionComplete;
        IOSInAppPurchaseManager.OnRestoreComplete += OnRestoreComplete;
        _isInited = true;
        IOSInAppPurchaseManager.Instance.LoadStore(false);
    }

    public static void init(string base64Key, params string[] products_sku)
    {
        // Connect is the last step; its setup-finished event drives OnBillingConnected, which then
        // requests product details.
        AndroidInAppPurchaseManager.Client.AddProduct(ANDROID_TEST_PURCHASED);
        AndroidInAppPurchaseManager.Client.AddProduct(ANDROID_TEST_CANCELED);
        AndroidInAppPurchaseManager.Client.AddProduct(ANDROID_TEST_REFUNDED);
        AndroidInAppPurchaseManager.Client.AddProduct(ANDROID_TEST_ITEM_UNAVAILABLE);

        foreach (string s in products_sku)
        {
            AndroidInAppPurchaseManager.Client.AddProduct(s);
        }
        AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
        AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
        AndroidInAppPurchaseManager.Client.Connect(base64Key);
    }

    public static bool isInited
    {
        get
        {
            return _isInited;
        }
    }

    /// <summary>
    /// Android only; the outcome arrives later through OnProductPurchased.
    /// </summary>
    public static void Purchase(string SKU)
    {
        AndroidInAppPurchaseManager.Client.Purchase(SKU);
    }

    /// <summary>
    /// Android only; the outcome arrives later through OnProductConsumed.
    /// </summary>
    public static void consume(string SKU)
    {
        AndroidInAppPurchaseManager.Client.Consume(SKU);
    }

    /// <summary>
    /// A failed result is only logged and ProductPurchased is not called, so subscribers hear only
    /// of successful Android purchases.
    /// </summary>
    static void OnProductPurchased(BillingResult result)
    {
        if (result.IsSuccess)
        {
            Debug.Log("Product Purchased " + result.Purchase.SKU + ". " + result.Purchase.OriginalJson);

            if (ProductPurchased != null)
            {
                ProductPurchased(result.Purchase.SKU, result.IsSuccess);
            }
        }
        else
        {
            Debug.Log("Product Purchased Failed " + result.Purchase.SKU + ". " + result.Purchase.OriginalJson);
        }
    }

    static void OnProductConsumed(BillingResult result)
    {
        if (result.IsSuccess)
        {
            Debug.Log("Product Consumed " + result.Purchase.SKU + ". " + result.Purchase.OriginalJson);

            if (ProductConsumed != null)
            {
                ProductConsumed(result.Purchase.SKU, result.IsSuccess);
            }
        }
        else
        {
            Debug.Log("Product Consume Failed " + result.Purchase.SKU + ". " + result.Purchase.OriginalJson);
        }
    }

    static void OnBillingConnected(BillingResult result)
    {
        // Unsubscribes first so this handler acts on a single setup result; on success it requests
        // product details and listens for their completion, which finishes Android initialization.
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
        if (result.IsSuccess)
        {
            AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
        }
        Debug.Log("Connection Responce: " + result.Response.ToString() + " " + result.Message);
    }

    static void OnRetrieveProductsFinised(BillingResult result)
    {
        // Also unsubscribes itself, so only the first retrieval result can set _isInited.
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
        if (result.IsSuccess)
        {
            _isInited = true;
            // The number logged is the count of owned purchases in the inventory, while the loop
            // below logs the product details.
            Debug.Log("Success, Billing init complete inventory contains: " + AndroidInAppPurchaseManager.Client.Inventory.Purchases.Count + " products");
            foreach (GoogleProductTemplate p in AndroidInAppPurchaseManager.Client.Inventory.Products)
            {
                Debug.Log(p.Title);
                Debug.Log(p.OriginalJson);

            }
        }
        else
        {
            Debug.Log("Connection Response: " + result.Response.ToString() + " " + result.Message);
        }
    }


	static void OnTransactionComplete (IOSStoreKitResult result) {


		Debug.Log ("OnTransactionComplete: " + result.ProductIdentifier);
		Debug.Log ("OnTransactionComplete: state: " + result.State);

		// Purchased and Restored both report true, Failed logs the error and then reports false,
		// and Deferred raises no callback.
		switch (result.State) {
		case InAppPurchaseState.Purchased:
			if (ProductPurchased != null) {
				ProductPurchased (result.ProductIdentifier, true);
			}
			break;
		case InAppPurchaseState.Failed:
			Debug.Log ("Transaction failed with error, code: " + result.Error.Code);
			Debug.Log ("Transaction failed with error, description: " + result.Error.Message);
			if (ProductPurchased != null) {
				ProductPurchased (result.ProductIdentifier, false);
			}
			break;
		case InAppPurchaseState.Deferred:
			break;
		case InAppPurchaseState.Restored:
            if (ProductPurchased != null) {
                ProductPurchased(result.ProductIdentifier, true);
            }
            break;
		}


	}

	static void OnRestoreComplete (IOSStoreKitRestoreResult res) {
		if(res.IsSucceeded) {
			Debug.Log("Restore Completed");
		} else {
			Debug.Log("Restore Error: " + res.Error.Code + " -  Msg: " + res.Error.Message);
		}
	}
		
	static void HandleOnVerificationComplete (IOSStoreKitVerificationResponse response) {
		Debug.Log("Verification Transaction verification status: " + response.status.ToString());
	}

	static void OnStoreKitInitComplete (SA.Common.Models.Result result) {
		if(result.IsSucceeded) {
			int avaliableProductsCount = 0;

			// Counts only the products the store marks as available; the total is only logged.
			foreach(IOSProductTemplate p in IOSInAppPurchaseManager.instance.Products) {
				if(p.IsAvaliable) {
					avaliableProductsCount++;
				}
			}
			Debug.Log("StoreKit Init Succeeded Available products count: " + avaliableProductsCount);

		} else {
			Debug.Log("StoreKit Init Failed Error code: " + result.Error.Code + "\n" + "Error description:" + result.Error.Message);
		}
	}


}
