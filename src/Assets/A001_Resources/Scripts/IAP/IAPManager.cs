/*
 * Wraps Unity IAP for seven consumable ruby products. It registers each product under one shared
 * ID plus Apple and Google store-specific IDs, then passes itself to UnityPurchasing as the store
 * listener. When the store reports back, the controller and extension provider go into static
 * fields and the product list is cached for price lookups. A purchase needs setSelectInappItemInfo
 * before SelectBuyIAP, which picks the ID for the device's store type. ProcessPurchase later reads
 * that same selected item to report the receipt to the game server through MessageManager.
 */
using CYNOVIA.Common.Utils;
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager: CYNOVIA.Common.Utils.DontDestroySingleton<IAPManager>, IStoreListener
{
    /// <summary>
    /// Both stay null until OnInitialized runs, and IsInitialized needs both set; being static,
    /// they are shared by every instance.
    /// </summary>
    static IStoreController storeController;          // The Unity Purchasing system.
    static IExtensionProvider extensionProvider;      // The store-specific Purchasing subsystems.

    /// <summary>
    /// These IDs are also the product definition IDs passed to AddProduct. From productId4 on, the
    /// constant's number and the string's suffix differ (productId4 is cash_ruby_06), so match them
    /// by value.
    /// </summary>
    public const string m_Google_productId1 = "cash_ruby_01";
    public const string m_Google_productId2 = "cash_ruby_02";
    public const string m_Google_productId3 = "cash_ruby_03";
    public const string m_Google_productId4 = "cash_ruby_06";
    public const string m_Google_productId5 = "cash_ruby_07";
    public const string m_Google_productId6 = "cash_ruby_04";
    public const string m_Google_productId7 = "cash_ruby_05";

    /// <summary>
    /// Each Apple constant pairs with the Google constant of the same number in the AddProduct
    /// calls.
    /// </summary>
    public const string m_Apple_productId1 = "cash_ruby_001";
    public const string m_Apple_productId2 = "cash_ruby_002";
    public const string m_Apple_productId3 = "cash_ruby_003";
    public const string m_Apple_productId4 = "cash_ruby_004";
    public const string m_Apple_productId5 = "cash_ruby_005";
    public const string m_Apple_productId6 = "cash_ruby_006";
    public const string m_Apple_productId7 = "cash_ruby_007";

    private string m_SelectProductID = string.Empty;

    private InappStoreType m_StoreType;

    /// <summary>
    /// Read again in ProcessPurchase for the server request, so it must still hold the item being
    /// bought when the store's callback arrives.
    /// </summary>
    private table_InappItem_Info m_SelectInappInfo;

    /// <summary>
    /// Null until SetProductItems runs after a successful initialization; GetPriceLocalStr treats
    /// null as no price known.
    /// </summary>
    private Product[] m_ProductArr;

    protected override void _Awake()
    {
        InitializePurchasing();
    }

    bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return storeController != null && extensionProvider != null;
    }

    /// <summary>
    /// Initialization is asynchronous: IsInitialized stays false until OnInitialized fires, so a
    /// second call before then starts another initialization rather than returning early.
    /// </summary>
    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are already initialized and we can return early.
            return;
        }

        // Kept for later, because SelectBuyIAP and ProcessPurchase both branch on it.
        m_StoreType = GallgUtility.GetDeviceInappType();

        // Create a builder, first passing in a suite of Unity provided stores.
        var purchasingModule = StandardPurchasingModule.Instance();
        var builder = ConfigurationBuilder.Instance(purchasingModule);


        // The first argument is the cross-store definition ID. The IDs map gives the ID each store
        // uses, so on Apple cash_ruby_01 is requested as cash_ruby_001, while on Google the two
        // IDs are the same.
        builder.AddProduct(m_Google_productId1, ProductType.Consumable, new IDs()
        {
            { m_Apple_productId1, AppleAppStore.Name } ,
            { m_Google_productId1, GooglePlay.Name },
        });

        builder.AddProduct(m_Google_productId2, ProductType.Consumable, new IDs()
        {
            { m_Apple_productId2, AppleAppStore.Name } ,
            { m_Google_productId2, GooglePlay.Name },
        });

        builder.AddProduct(m_Google_productId3, ProductType.Consumable, new IDs()
        {
            { m_Apple_productId3, AppleAppStore.Name } ,
            { m_Google_productId3, GooglePlay.Name },
        });

        builder.AddProduct(m_Google_productId4, ProductType.Consumable, new IDs()
        {
            { m_Apple_productId4, AppleAppStore.Name } ,
            { m_Google_productId4, GooglePlay.Name },
        });

        builder.AddProduct(m_Google_productId5, ProductType.Consumable, new IDs()
        {
            { m_Apple_productId5, AppleAppStore.Name } ,
            { m_Google_productId5, GooglePlay.Name },
        });

        builder.AddProduct(m_Google_productId6, ProductType.Consumable, new IDs()
        {
            { m_Apple_productId6, AppleAppStore.Name } ,
            { m_Google_productId6, GooglePlay.Name },
        });

        builder.AddProduct(m_Google_productId7, ProductType.Consumable, new IDs()
        {
            { m_Apple_productId7, AppleAppStore.Name } ,
            { m_Google_productId7, GooglePlay.Name },
        });

        // Results come back only through this object's IStoreListener methods, either
        // OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    public void setSelectInappItemInfo(table_InappItem_Info p_Info)
    {
        m_SelectInappInfo = p_Info;
    }

    public void SelectBuyIAP()
    {
        // If the store type is neither google nor apple, m_SelectProductID keeps its previous
        // value, which is empty on the first call.
        switch (m_StoreType)
        {
            case InappStoreType.google:
                m_SelectProductID = m_SelectInappInfo.GoogleID;
                break;
            case InappStoreType.apple:
                m_SelectProductID = m_SelectInappInfo.AppleID;
                break;
        }

        BuyProductID(m_SelectProductID);
        
    }
	
	/// <summary>
	/// Three outcomes are only logged here: not initialized, product missing or not purchasable,
	/// and an exception, which is caught so it never reaches the caller. A started purchase ends
	/// later in ProcessPurchase or OnPurchaseFailed.
	/// </summary>
	void BuyProductID(string productId)
    {
        try
        {
            if (IsInitialized())
            {
                Product product = storeController.products.WithID(productId);
                if (product != null && product.availableToPurchase)
                {
                    storeController.InitiatePurchase(product);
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
        catch (Exception e)
        {
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }

    /// <summary>
    /// Only iOS and macOS players are handled. The callback reports only that the restore ran, and
    /// any restored transactions come back through ProcessPurchase.
    /// </summary>
    public void RestorePurchase()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = extensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController sc, IExtensionProvider ep)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.

        // Overall Purchasing system, configured with products for this application.
        storeController = sc;
        // Store specific subsystem, for accessing device-specific store features.
        extensionProvider = ep;

        // Must follow the assignment above, because SetProductItems reads
        // storeController.products.
        SetProductItems();
    }

    public void OnInitializeFailed(InitializationFailureReason reason)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + reason);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // The receipt is JSON whose Payload is store-specific. For Google the payload is itself
        // JSON holding the purchase data and signature, so it is parsed a second time. For Apple
        // the payload string is sent unchanged.
        PurchaseReceipt m_Data = JsonUtility.FromJson<PurchaseReceipt>(args.purchasedProduct.receipt);

              

        switch (m_StoreType)
        {
            case InappStoreType.google:

                GooglePayload m_GooglePayload = JsonUtility.FromJson<GooglePayload>(m_Data.Payload);
                // User serial, auth code and nonce come from data_manager's login and in-app
                // server data. The item is identified by m_SelectInappInfo.Index, not by the
                // product in args.
                MessageManager.instance.SendMsg(e_message_manager.e_message_inside_game_inapp_payment_google_complete_send, new InappPaymentCompleteGoogleRequestData(CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN,
                                                                                                                                       CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode,
                                                                                                                                       CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_InappServerResultData.data.Nonce,
                                                                                                                                       m_SelectInappInfo.Index,
                                                                                                                                       m_GooglePayload.json,
                                                                                                                                       m_GooglePayload.signature));
                break;
            case InappStoreType.apple:
                MessageManager.instance.SendMsg(e_message_manager.e_message_inside_game_inapp_payment_apple_complete_send, new InappPaymentCompleteAppleRequestData(CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN,
                                                                                                                                      CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode,
                                                                                                                                      CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_InappServerResultData.data.Nonce,
                                                                                                                                      m_SelectInappInfo.Index,
                                                                                                                                      m_Data.Payload));
                break;
        }

        


        // Complete is returned right after the message is queued, without waiting for the server's
        // reply, so Unity IAP treats the consumable as finished.
        return PurchaseProcessingResult.Complete;
    }

    public void SetProductItems()
    {
        ProductCollection m_ProductsCollection = storeController.products;

        m_ProductArr = m_ProductsCollection.all;
    }

    /// <summary>
    /// Linear search on the definition ID. It returns an empty string both before initialization
    /// and when nothing matches; for example, "cash_ruby_06" gives the localized price of the
    /// product registered with m_Google_productId4.
    /// </summary>
    public string GetPriceLocalStr(string p_ProductID)
    {
        if (m_ProductArr == null)
        {
            return string.Empty;
        }

        for(int i = 0; i < m_ProductArr.Length; i++)
        {
            if(string.Equals(m_ProductArr[i].definition.id, p_ProductID))
            {
                return m_ProductArr[i].metadata.localizedPriceString;
            }
        }

        return string.Empty;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Logs the store-specific ID, which on Apple differs from the definition ID (cash_ruby_001
        // rather than cash_ruby_01).
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
