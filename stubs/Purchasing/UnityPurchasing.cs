// Stand-in for Unity IAP's store (UnityEngine.Purchasing.UnityPurchasing and the listener, controller and product types): no billing here, so every purchase is declined.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown,
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown,
    }

    public enum PurchaseProcessingResult
    {
        Complete,
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public class ProductDefinition
    {
        public string id { get; }
        public string storeSpecificId { get; }

        internal ProductDefinition(string id, string storeSpecificId)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public bool availableToPurchase { get; internal set; }
        // Null until the store reports a purchase.
        public string receipt { get; internal set; }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }
    }

    public class ProductCollection
    {
        private readonly List<Product> all;

        internal ProductCollection(List<Product> products)
        {
            all = products;
        }

        // Null for an id that was never added.
        public Product WithID(string id)
        {
            foreach (Product product in all)
                if (product.definition.id == id) return product;
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public static class UnityPurchasing
    {
        // Test switch: the next InitiatePurchase is reported as bought (ProcessPurchase with an unsigned
        // receipt) instead of declined, then it clears itself. Its receipt check still refuses it.
        public static bool ReportNextPurchase;

        // Answers at once: OnInitialized with every added product on sale, or NoProductsAvailable.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            foreach (Product product in builder.products) product.availableToPurchase = true;
            listener.OnInitialized(new StoreController(listener, builder.products), new ExtensionProvider());
        }

        private class StoreController : IStoreController
        {
            private readonly IStoreListener listener;

            public ProductCollection products { get; }

            public StoreController(IStoreListener listener, List<Product> products)
            {
                this.listener = listener;
                this.products = new ProductCollection(products);
            }

            // Nobody pays here, so the purchase is declined unless a test set ReportNextPurchase.
            public void InitiatePurchase(Product product)
            {
                if (!ReportNextPurchase)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                ReportNextPurchase = false;
                // No store signed this receipt: it carries no payload.
                product.receipt = "{\"TransactionID\":\"" + Guid.NewGuid().ToString("N") + "\",\"Payload\":\"\"}";
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
        }

        private class ExtensionProvider : IExtensionProvider
        {
            private readonly AppleExtensions apple = new AppleExtensions();

            public T GetExtension<T>() where T : IStoreExtension
            {
                return apple is T extension ? extension : default(T);
            }
        }

        private class AppleExtensions : IAppleExtensions
        {
            // No App Store here to restore from.
            public void RestoreTransactions(Action<bool> callback)
            {
                callback(false);
            }
        }
    }
}
