/*
 * Registers two non-consumable products with Unity IAP and starts their purchase through UnlockAll
 * and RemoveAds. ProcessPurchase records ownership as the PlayerPrefs flags UnlockAll and
 * RemoveAds; GamePlayManager reads RemoveAds before requesting videos. The store controller is
 * kept in static fields, so initialization happens once per app run however many instances start.
 */
using System;
using UnityEngine.Purchasing;
using UnityEngine;

public class IAPManager : MonoBehaviour, IStoreListener
{
    public static string PRODUCT_UNLOCK_ALL = "com.example.racing.unlockall";
    public static string PRODUCT_REMOVE_ADS = "com.example.racing.removeads";

    /// <summary>
    /// These fields are static, so the controller outlives scene loads and is shared by every
    /// instance. Start skips initialization once it is set.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    // Use this for initialization
    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }

    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
            return;

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(PRODUCT_UNLOCK_ALL, ProductType.NonConsumable);
        builder.AddProduct(PRODUCT_REMOVE_ADS, ProductType.NonConsumable);

        // Initialization is asynchronous. Until OnInitialized stores the controller and
        // extensions, IsInitialized stays false and purchase requests only write a log line.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;

    }

    public void UnlockAll()
    {
        BuyProductID(PRODUCT_UNLOCK_ALL);
    }

    public void RemoveAds()
    {
        BuyProductID(PRODUCT_REMOVE_ADS);
    }

    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            // A purchase starts only when the store returned the product and marks it available;
            // otherwise only a log line results.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }

            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }

        else
        {

            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

    }


    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// The ordinal comparison matches the product id exactly. Each known product sets its
    /// PlayerPrefs flag to 1. Returning Complete, even for an unrecognized id, tells the store that
    /// nothing is left pending for this purchase.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
     {
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_UNLOCK_ALL, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("UnlockAll", 1);
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_REMOVE_ADS, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("RemoveAds", 1);
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
        return PurchaseProcessingResult.Complete;
    }


    ////This is called on every failure.//
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {

        // Logs the store-specific id rather than the generic product id.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
