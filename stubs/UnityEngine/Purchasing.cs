// Plain stand-in for Unity IAP (UnityEngine.Purchasing): there is no store here. Initializing hands the listener a store
// controller holding the configured products; a purchase is never paid, so it fails as PaymentDeclined. Only a test may make
// the next purchase succeed, with UnityPurchasing.PayNextPurchaseForTest.
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable
    }

    public enum InitializationFailureReason
    {
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    public interface IPurchasingModule
    {
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> p_Callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product p_Product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController p_Controller, IExtensionProvider p_Extensions);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs p_Args);
        void OnPurchaseFailed(Product p_Product, PurchaseFailureReason p_Reason);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    // A product's id in each store: { storeSpecificId, storeName }.
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> m_IdByStore = new Dictionary<string, string>();

        public void Add(string p_Id, params string[] p_Stores)
        {
            foreach (string v_Store in p_Stores)
            {
                m_IdByStore[v_Store] = p_Id;
            }
        }

        internal string IdIn(string p_Store, string p_Default)
        {
            string v_Id;
            return m_IdByStore.TryGetValue(p_Store, out v_Id) ? v_Id : p_Default;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return m_IdByStore.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> m_Products = new List<Product>();

        public static ConfigurationBuilder Instance(IPurchasingModule p_Module, params IPurchasingModule[] p_Modules)
        {
            return new ConfigurationBuilder();
        }

        // The store here answers as Google Play, the store of the Android build.
        public ConfigurationBuilder AddProduct(string p_Id, ProductType p_Type, IDs p_StoreIds)
        {
            m_Products.Add(new Product(new ProductDefinition(p_Id, p_StoreIds.IdIn(GooglePlay.Name, p_Id))));
            return this;
        }
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string p_Id, string p_StoreSpecificId)
        {
            id = p_Id;
            storeSpecificId = p_StoreSpecificId;
        }

        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
    }

    // No store gives prices here, so the price is empty.
    public class ProductMetadata
    {
        public string localizedPriceString
        {
            get { return string.Empty; }
        }
    }

    public class Product
    {
        internal Product(ProductDefinition p_Definition)
        {
            definition = p_Definition;
            metadata = new ProductMetadata();
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get { return true; } }

        // The receipt of the product's last paid purchase (null until one is paid).
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        private readonly Product[] m_Products;

        internal ProductCollection(Product[] p_Products)
        {
            m_Products = p_Products;
        }

        public Product[] all
        {
            get { return m_Products; }
        }

        public Product WithID(string p_Id)
        {
            return Array.Find(m_Products, p => p.definition.id == p_Id || p.definition.storeSpecificId == p_Id);
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product p_Product)
        {
            purchasedProduct = p_Product;
        }

        public Product purchasedProduct { get; private set; }
    }

    public static class UnityPurchasing
    {
        // Set by a test: the next purchase is paid, with m_NextReceipt (or a made-up receipt when that is null).
        private static bool m_PayNext;
        private static string m_NextReceipt;

        public static void Initialize(IStoreListener p_Listener, ConfigurationBuilder p_Builder)
        {
            Store v_Store = new Store(p_Listener, new ProductCollection(p_Builder.m_Products.ToArray()));
            p_Listener.OnInitialized(v_Store, v_Store);
        }

        // For tests only: the next purchase is paid and its receipt is p_Receipt, or, when it is null, a Google Play
        // receipt in Unity IAP's shape ({Store, TransactionID, Payload}, the payload holding {json, signature}).
        public static void PayNextPurchaseForTest(string p_Receipt = null)
        {
            m_PayNext = true;
            m_NextReceipt = p_Receipt;
        }

        // A fresh engine forgets a paid purchase a test asked for and did not make.
        internal static void Reset()
        {
            m_PayNext = false;
            m_NextReceipt = null;
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            private readonly IStoreListener m_Listener;

            public Store(IStoreListener p_Listener, ProductCollection p_Products)
            {
                m_Listener = p_Listener;
                products = p_Products;
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(Product p_Product)
            {
                if (!m_PayNext)
                {
                    m_Listener.OnPurchaseFailed(p_Product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }

                p_Product.receipt = m_NextReceipt ?? GooglePlayReceipt(p_Product);
                Reset();
                m_Listener.ProcessPurchase(new PurchaseEventArgs(p_Product));
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                return (T)(object)this;
            }

            // Nothing was ever paid, so there is nothing to restore.
            public void RestoreTransactions(Action<bool> p_Callback)
            {
                p_Callback(true);
            }

            static string GooglePlayReceipt(Product p_Product)
            {
                string v_TransactionId = Guid.NewGuid().ToString("N");
                string v_Purchase = JsonConvert.SerializeObject(new { orderId = v_TransactionId, productId = p_Product.definition.storeSpecificId, purchaseToken = v_TransactionId });
                // No store key exists here: the signature is a digest of the purchase data, in the store's base64 form.
                string v_Signature = Convert.ToBase64String(System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(v_Purchase)));
                string v_Payload = JsonConvert.SerializeObject(new { json = v_Purchase, signature = v_Signature });
                return JsonConvert.SerializeObject(new { Store = GooglePlay.Name, TransactionID = v_TransactionId, Payload = v_Payload });
            }
        }
    }
}
