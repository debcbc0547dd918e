// Stand-in for Unity's in-app purchasing (a billing service that is not here). Every purchase
// answers unpaid; only a test's own call (SimulatePaidPurchase) completes one.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum PurchaseProcessingResult { Complete }
    public enum InitializationFailureReason { }
    public enum PurchaseFailureReason { PaymentDeclined }

    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IPurchasingModule { }

    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        /// <summary>
        /// This is always true here, while Unity reports what the store allows.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
    }

    public class ProductCollection
    {
        internal readonly List<Product> m_Products = new List<Product>();
        public Product WithID(string id) { return m_Products.Find(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> m_Products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            m_Products.Add(new ProductDefinition { id = id, storeSpecificId = id });
            return this;
        }
    }

    class StoreController : IStoreController, IExtensionProvider, IAppleExtensions
    {
        internal IStoreListener m_Listener;
        readonly ProductCollection m_Collection = new ProductCollection();

        public ProductCollection products { get { return m_Collection; } }

        /// <summary>No payment can be made here: every purchase fails as unpaid.</summary>
        public void InitiatePurchase(Product product)
        {
            m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

        /// <summary>
        /// This always reports failure, while a real store restores earlier purchases.
        /// </summary>
        public void RestoreTransactions(Action<bool> callback) { callback(false); }
    }

    public static class UnityPurchasing
    {
        static StoreController s_Controller;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            s_Controller = new StoreController { m_Listener = listener };
            foreach (ProductDefinition d in builder.m_Products)
                s_Controller.products.m_Products.Add(new Product { definition = d });
            // This is called synchronously here, while Unity initializes asynchronously and can
            // call OnInitializeFailed.
            listener.OnInitialized(s_Controller, s_Controller);
        }

        /// <summary>For tests only: completes a paid purchase of the product, as the store would
        /// after a real payment, by calling the listener's ProcessPurchase.</summary>
        public static PurchaseProcessingResult SimulatePaidPurchase(string productId)
        {
            Product product = s_Controller.products.WithID(productId) ?? new Product { definition = new ProductDefinition { id = productId, storeSpecificId = productId } };
            return s_Controller.m_Listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
        }
    }
}
