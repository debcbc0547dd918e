/*
 * Sells three consumable gold packs through Unity IAP and adds the gold to the player's save.
 * Start begins initialization once. UnityPurchasing then calls OnInitialized, which stores the
 * controller and extension provider in static fields that every instance shares. BuyConsumable
 * maps an amount to a product ID, and BuyProductID starts the purchase. The store answers later
 * through ProcessPurchase, which adds gold and saves, or through OnPurchaseFailed. Buying and
 * restoring both need initialization to have finished; until then they only log and return.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace CompleteProject
{
    // Store that sells gold.
    public class Purchaser : MonoBehaviour, IStoreListener
    {
        /// <summary>
        /// These IDs are used both when registering products in InitializePurchasing and when
        /// matching receipts in ProcessPurchase, so changing one string changes both and it must
        /// still match the store's product IDs.
        /// </summary>
        public static string kProductIDConsumable100  = "coins_100";
        public static string kProductIDConsumable500  = "coins_500";
        public static string kProductIDConsumable1000 = "coins_1000";

        /// <summary>
        /// Static, so a Purchaser created after initialization finds the controller already set and
        /// its Start skips initializing again.
        /// </summary>
        private static IStoreController          m_StoreController;          // The Unity Purchasing system.
        private static IExtensionProvider        m_StoreExtensionProvider;   // The store-specific Purchasing subsystems.

        void Start()
        {
            // Only the controller is checked here; InitializePurchasing repeats the stricter check
            // on both fields.
            if(m_StoreController == null) {
                InitializePurchasing();
            }
        }
        
        public void InitializePurchasing()
        {
            // The fields are set only in OnInitialized, so a call made while an earlier Initialize
            // is still pending passes this check and starts another initialization.
            if (IsInitialized()) {
                return;
            }

            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            builder.AddProduct(kProductIDConsumable100, ProductType.Consumable);
            builder.AddProduct(kProductIDConsumable500, ProductType.Consumable);
            builder.AddProduct(kProductIDConsumable1000, ProductType.Consumable);
            // Asynchronous: the result arrives later in OnInitialized or OnInitializeFailed on
            // this listener.
            UnityPurchasing.Initialize(this, builder);
        }

        private bool IsInitialized() {
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        /// <summary>
        /// Any amount other than 100, 500 or 1000 falls through every branch and does nothing,
        /// without logging.
        /// </summary>
        public void BuyConsumable(int amt) {
            // Buy the consumable product using its general identifier. Expect a response either 
            // through ProcessPurchase or OnPurchaseFailed asynchronously.
            if(amt == 100) {
                BuyProductID(kProductIDConsumable100);
            } else if(amt == 500) {
                BuyProductID(kProductIDConsumable500);
            } else if(amt == 1000) {
                BuyProductID(kProductIDConsumable1000);
            }
        }
        
        void BuyProductID(string productId)
        {
            // If Purchasing has been initialized ...
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);
                
                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase) {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // Returns at once; the outcome is delivered later to ProcessPurchase or
                    // OnPurchaseFailed.
                    m_StoreController.InitiatePurchase(product);
                }
                else {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            } else {
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
        
        // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
        // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
        public void RestorePurchases() {
            // If Purchasing has not yet been set up ...
            if (!IsInitialized()) {
                Debug.Log("RestorePurchases FAIL. Not initialized.");
                return;
            }
            
            // If we are running on an Apple device ... 
            if (Application.platform == RuntimePlatform.IPhonePlayer || 
                 Application.platform == RuntimePlatform.OSXPlayer) {
                Debug.Log("RestorePurchases started ...");

                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                
                // The callback only logs the boolean result it receives; this method grants no
                // gold itself.
                apple.RestoreTransactions((result) => {
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                });
            } else {
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }
        }

        /// <summary>
        /// After both fields are assigned, IsInitialized turns true and buying and restoring are
        /// allowed.
        /// </summary>
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
            Debug.Log("OnInitialized: PASS");
            m_StoreController = controller;
            m_StoreExtensionProvider = extensions;
        }

        /// <summary>
        /// Only logs; the static fields stay null, so later purchase attempts log "Not
        /// initialized".
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error) {
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        }

        /// <summary>
        /// Exact ordinal ID matching picks the gold amount, for example "coins_500" adds 500, and
        /// OnDoSave runs right after each grant. Complete is returned for every product,
        /// unrecognized ones included, which tells Unity IAP the transaction needs no further
        /// delivery.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
            if(string.Equals(args.purchasedProduct.definition.id, kProductIDConsumable100, StringComparison.Ordinal)) {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                PlayerData.Instance.Inventory.Gold += 100;
                PlayerData.Instance.OnDoSave();
            } else if(string.Equals(args.purchasedProduct.definition.id, kProductIDConsumable500, StringComparison.Ordinal)) {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                PlayerData.Instance.Inventory.Gold += 500;
                PlayerData.Instance.OnDoSave();
            } else if(string.Equals(args.purchasedProduct.definition.id, kProductIDConsumable1000, StringComparison.Ordinal)) {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                PlayerData.Instance.Inventory.Gold += 1000;
                PlayerData.Instance.OnDoSave();
            } else {
                Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
            }

            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
            // Logs the store-specific ID instead of definition.id, so the text can differ from the
            // IDs used elsewhere in this class.
            Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        }
    }
}
