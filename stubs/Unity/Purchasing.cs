// Stand-in of the in-app billing service: the store holds the products it is given and every purchase
// answers unpaid. Only a test's own call reaches a listener's ProcessPurchase. No prices are known.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing {
    public enum ProductType { Consumable, NonConsumable }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason { PaymentDeclined }

    public enum InitializationFailureReason { PurchasingUnavailable }

    public interface IPurchasingModule { }

    public interface IExtensionProvider { }

    public interface IStoreController {
        ProductCollection products { get; }

        void InitiatePurchase(string productId);
    }

    public interface IStoreListener {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class StandardPurchasingModule : IPurchasingModule {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ProductDefinition {
        public string id { get; }
        public ProductType type { get; }

        public ProductDefinition(string id, ProductType type) {
            this.id = id;
            this.type = type;
        }
    }

    public class ProductMetadata {
        public string localizedPriceString { get { return string.Empty; } }
    }

    public class Product {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; } = new ProductMetadata();

        public Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class ProductCollection {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs {
        public Product purchasedProduct { get; }

        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
    }

    public class ConfigurationBuilder {
        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type) {
            products.all.Add(new Product(new ProductDefinition(id, type)));
            return this;
        }
    }

    public static class UnityPurchasing {
        /// <summary>
        /// Calls OnInitialized at once and never OnInitializeFailed, unlike Unity IAP, which
        /// initializes asynchronously and may report failure.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
            listener.OnInitialized(new StoreController(listener, builder.products), new Extensions());
        }

        class Extensions : IExtensionProvider { }

        class StoreController : IStoreController {
            readonly IStoreListener listener;

            public ProductCollection products { get; }

            public StoreController(IStoreListener listener, ProductCollection products) {
                this.listener = listener;
                this.products = products;
            }

            /// <summary>
            /// No store is contacted and the failure reaches the listener before this call returns,
            /// unlike Unity IAP, which hands the purchase to the store and calls ProcessPurchase on
            /// success.
            /// </summary>
            public void InitiatePurchase(string productId) {
                Debug.Log("store: " + productId + " not paid");
                listener.OnPurchaseFailed(products.WithID(productId), PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
