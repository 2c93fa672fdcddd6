// Stand-in for the iOS StoreKit plug-in (IOSInAppPurchaseManager): loading the store answers on a later frame with
// every added product available.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SA.Common.Models
{
    public class Error
    {
        public int Code;
        public string Message;
    }

    public class Result
    {
        public bool IsSucceeded;
        public Error Error;
    }
}

public enum InAppPurchaseState { Purchased, Restored, Deferred, Failed }

public class IOSStoreKitResult
{
    public string ProductIdentifier;
    public InAppPurchaseState State;
    public SA.Common.Models.Error Error;
}

public class IOSStoreKitRestoreResult : SA.Common.Models.Result { }

public class IOSStoreKitVerificationResponse
{
    public int status;
}

public class IOSProductTemplate
{
    public string Id;
    public bool IsAvaliable;
}

public class IOSInAppPurchaseManager
{
    public static readonly IOSInAppPurchaseManager Instance = new IOSInAppPurchaseManager();
    public static IOSInAppPurchaseManager instance { get { return Instance; } }

    public static event Action<IOSStoreKitVerificationResponse> OnVerificationComplete;
    public static event Action<SA.Common.Models.Result> OnStoreKitInitComplete;
    public static event Action<IOSStoreKitResult> OnTransactionComplete;
    public static event Action<IOSStoreKitRestoreResult> OnRestoreComplete;

    public List<IOSProductTemplate> Products = new List<IOSProductTemplate>();

    public void AddProductId(string productId) { Products.Add(new IOSProductTemplate { Id = productId }); }

    public void LoadStore(bool forceLoad)
    {
        // Unlike StoreKit, which reports only the products that the store knows, every added
        // product is marked available here and init always succeeds, one frame later.
        Engine.Later(() =>
        {
            Products.ForEach(p => p.IsAvaliable = true);
            OnStoreKitInitComplete?.Invoke(new SA.Common.Models.Result { IsSucceeded = true });
        });
    }
}
