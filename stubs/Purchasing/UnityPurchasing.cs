// Stands in for Unity IAP's store (UnityEngine.Purchasing.UnityPurchasing): an unpaid store that declines every purchase a test has not approved.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        static bool approveNextPurchase;

        /// <summary>
        /// Answers at once: every product of the builder, available, with no price.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            UnpaidStore store = new UnpaidStore(listener, new List<Product>(builder.Products));
            listener.OnInitialized(store, store);
        }

        /// <summary>
        /// Stand-in only, for tests alone: the next InitiatePurchase is paid (ProcessPurchase)
        /// instead of declined. Nothing else approves a purchase.
        /// </summary>
        public static void ApproveNextPurchaseForTests()
        {
            approveNextPurchase = true;
        }

        /// <summary>
        /// Stand-in hook for a fresh start of the player: no approval is left over.
        /// </summary>
        internal static void Clear()
        {
            approveNextPurchase = false;
        }

        class UnpaidStore : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;

            public UnpaidStore(IStoreListener listener, List<Product> products)
            {
                this.listener = listener;
                this.products = new ProductCollection(products);
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(Product product)
            {
                if (approveNextPurchase)
                {
                    approveNextPurchase = false;
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                else
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }

            public T GetExtension<T>()
            {
                object extension = this;
                return extension is T ? (T)extension : default(T);
            }

            public void RestoreTransactions(Action<bool> callback)
            {
                callback(false);
            }
        }
    }
}
