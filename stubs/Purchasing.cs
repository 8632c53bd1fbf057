// Stand-in for Unity IAP (UnityEngine.Purchasing), which no registry serves: a plain billing stand-in
// with only the members that IAPManager and StoreUI call. The store answers every purchase unpaid (a
// declined payment); only a test's own call may set another answer.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum PurchaseFailureReason
    {
        ProductUnavailable,
        PaymentDeclined,
        DuplicateTransaction
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public class ProductDefinition
    {
        public string id;
    }

    public class Product
    {
        public ProductDefinition definition;
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class ConfigurationBuilder
    {
        internal List<string> ids = new List<string>();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            ids.Add(id);
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// How the store answers: a failure reason, or null to pay. Only tests can set it.
        /// </summary>
        internal static PurchaseFailureReason? answer = PurchaseFailureReason.PaymentDeclined;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            listener.OnInitialized(new Store { listener = listener, ids = builder.ids });
        }

        private class Store : IStoreController
        {
            public IStoreListener listener;
            public List<string> ids;

            public void InitiatePurchase(string productId)
            {
                Product product = new Product { definition = new ProductDefinition { id = productId } };
                PurchaseFailureReason? reason = ids.Contains(productId) ? answer : PurchaseFailureReason.ProductUnavailable;
                if (reason == null)
                {
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                }
                else
                {
                    listener.OnPurchaseFailed(product, reason.Value);
                }
            }
        }
    }
}
