/*
 * Sets up Unity IAP with a fixed list of six consumable coin products, handles the store
 * callbacks, and credits coins when a purchase is delivered. Awake registers the products and
 * starts asynchronous initialization; OnInitialized stores the controller and fills the global
 * price strings. BuyConsumable records the requested index and asks the controller to buy, after
 * which the store answers through ProcessPurchase or OnPurchaseFailed. ProcessPurchase validates
 * the receipt on Google Play and Apple platforms, maps the product back to its index in itemList
 * and adds the matching coin amount to the global balance.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

namespace ELNOVO.Platform
{
    public class IapManager : MonoBehaviour, IStoreListener
    {
        public static IapManager Inst = null;
        IStoreController m_Controller;
        IAppleExtensions m_AppleExtensions;
        bool m_IsGooglePlayStoreSelected;
        int m_SelectedItemIndex = -1;

        string m_LastTransationID;
        string m_LastReceipt;
        string m_CloudMoolahUserName;
        bool m_IsLoggedIn;
        bool m_PurchaseInProgress;

        CrossPlatformValidator validator;

        /// <summary>
        /// Order matters: an entry's position is the index BuyConsumable takes and the index
        /// ProcessPurchase uses into the coin amount table.
        /// </summary>
        private static string[] itemList = new string[] {
        "com.valvobex.p3.coin1",
        "com.valvobex.p3.coin2",
        "com.valvobex.p3.coin3",
        "com.valvobex.p3.coin4",
        "com.valvobex.p3.coin5",
        "com.valvobex.p3.coin6" };

        public void Awake()
        {
            Debug.Log("IapManager Awake");

            Inst = this;

            var module = StandardPurchasingModule.Instance();
            module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;
            var builder = ConfigurationBuilder.Instance(module);

            builder.Configure<IGooglePlayConfiguration>().SetPublicKey("GOOGLE_PLAY_PUBLIC_KEY");
            // Only the Google Play store on Android counts here; ProcessPurchase uses this flag to
            // decide whether to validate receipts.
            m_IsGooglePlayStoreSelected = Application.platform == RuntimePlatform.Android && module.androidStore == AndroidStore.GooglePlay;

            // Each ID is registered as a consumable under the same identifier for both Google Play
            // and the Apple App Store.
            for (int i = 0; i < itemList.Length; i++)
            builder.AddProduct(itemList[i], ProductType.Consumable, new IDs{
                {itemList[i], GooglePlay.Name },
                {itemList[i], AppleAppStore.Name }});

            // The validator checks receipts against the Google Play and Apple tangle data and this
            // app's identifier.
            validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);

            // Initialization is asynchronous; the store later calls OnInitialized or
            // OnInitializeFailed on this object.
            UnityPurchasing.Initialize(this, builder);
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            Debug.Log("IapManager OnInitialized");

            m_Controller = controller;
            m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
            m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);

            // The price array always has one slot per itemList entry, but slots are filled in the
            // order of available products only, so skipped products leave trailing slots null. The
            // idx here is a local that hides the field of the same name.
            BO.Global.GLOBAL.sPrice = new string[itemList.Length];
            int idx = 0;
            Debug.Log("Available items:");
            foreach (var item in controller.products.all)
            {
                if (item.availableToPurchase)
                {
                    BO.Global.GLOBAL.sPrice[idx] = item.metadata.localizedPriceString;
                    idx++;
                    Debug.Log(string.Join(" - ",
                        new[]
                        {
                            item.metadata.localizedTitle,
                            item.metadata.localizedDescription,
                            item.metadata.isoCurrencyCode,
                            item.metadata.localizedPrice.ToString(),
                            item.metadata.localizedPriceString,
                            item.transactionID
                        }));
                }
            }

            // Restore automatically for AppleAppStore.
            m_AppleExtensions.RestoreTransactions((result) => { });

            // With at least one product the selected index becomes 0; otherwise it stays -1.
            if (m_Controller.products.all.Length > 0)
            {
                m_SelectedItemIndex = 0;
            }

            LogProductDefinitions();
        }

        /// <summary>
        /// Both the controller and the Apple extensions must be set, which happens only in
        /// OnInitialized.
        /// </summary>
        private bool IsInitialized()
        {
            return m_Controller != null && m_AppleExtensions != null;
        }

        /// <summary>
        /// Holds the last index passed to BuyConsumable, read later by OnPurchaseFailed for
        /// analytics.
        /// </summary>
        int idx;
        /// <summary>
        /// The index must lie in 0 to 5; an index outside itemList throws here, before the try
        /// block in BuyProductID.
        /// </summary>
        public void BuyConsumable(int _idx)
        {
            idx = _idx;
            // Buy the consumable product using its general identifier. Expect a response either 
            // through ProcessPurchase or OnPurchaseFailed asynchronously.
            BuyProductID(itemList[idx]);
        }

        /// <summary>
        /// When the store is not initialized or the product is unavailable, nothing happens and no
        /// purchase callback follows, so a caller waiting on a callback gets none.
        /// </summary>
        void BuyProductID(string productId)
        {
            // If Purchasing has been initialized ...
            try
            {
                if (IsInitialized())
                {
                    // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
                    Product product = m_Controller.products.WithID(productId);

                    // If the look up found a product for this device's store and that product is ready to be sold ... 
                    if (product != null && product.availableToPurchase)
                    {
                        Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                        // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                        m_Controller.InitiatePurchase(product);
                    }
                }
            }
            // Complete the unexpected exception handling ...
            catch (Exception e)
            {
                // ... by reporting any unexpected exception for later diagnosis.
                Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
            }
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            m_LastTransationID = e.purchasedProduct.transactionID;
            m_LastReceipt = e.purchasedProduct.receipt;

            // The purchase is marked finished before validation, so every return path below leaves
            // the flag cleared.
            m_PurchaseInProgress = false;
            // Check Receipt
            if ((m_IsGooglePlayStoreSelected || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.tvOS))
            {
                try
                {
                    // On Google Play, result has a single product ID.
                    // On Apple stores, receipts contain multiple products.
                    IPurchaseReceipt[] result = validator.Validate(e.purchasedProduct.receipt);
                    bool productFound = false;

                    // For informational purposes, we list the receipt(s)
                    Debug.Log("Receipt is valid. Contents:");
                    foreach (IPurchaseReceipt productReceipt in result)
                    {
                        Debug.Log(productReceipt.productID);
                        Debug.Log(productReceipt.purchaseDate);
                        Debug.Log(productReceipt.transactionID);

                        // The receipt counts only if one entry matches the store-specific ID of
                        // the delivered product.
                        if (productReceipt.productID == e.purchasedProduct.definition.storeSpecificId)
                        {
                            productFound = true;
                        }

                        GooglePlayReceipt google = productReceipt as GooglePlayReceipt;
                        if (null != google)
                        {
                            Debug.Log(google.purchaseState);
                        }

                        AppleInAppPurchaseReceipt apple = productReceipt as AppleInAppPurchaseReceipt;
                        if (null != apple)
                        {
                            Debug.Log(apple.originalTransactionIdentifier);
                            Debug.Log(apple.subscriptionExpirationDate);
                            Debug.Log(apple.cancellationDate);
                            Debug.Log(apple.quantity);
                        }
                    }

                    if (!productFound)
                    {
                        Debug.Log("Invalid receipt, not unlocking content");
                        // Returning Complete here consumes the transaction without granting coins,
                        // so the store will not deliver it again.
                        return PurchaseProcessingResult.Complete;
                    }
                }
                catch (IAPSecurityException)
                {
                    Debug.Log("Invalid receipt, not unlocking content");
                    return PurchaseProcessingResult.Complete;
                }
            }
            // Maps the product back to its slot; for example the third itemList entry gives 2, so
            // SHOP_COIN[2] coins are added.
            int productIdx = Array.IndexOf(itemList, e.purchasedProduct.definition.id);
            if (productIdx < 0)
            {
                Debug.Log("Unknown product, not unlocking content: " + e.purchasedProduct.definition.id);
                return PurchaseProcessingResult.Complete;
            }
            BO.Global.GLOBAL.iCoin += BO.Global.DEFINE.SHOP_COIN[productIdx];
            // The lobby display is refreshed and its coin effect played right after the balance
            // changes.
            Common.Lobby.LobbyMgr.Inst.SetCoin();
            Common.Lobby.LobbyMgr.Inst.CoinEff();
            // Only this crediting path and OnPurchaseFailed set bTouch back to true; the early
            // returns above leave it unchanged.
            BO.Global.GLOBAL.bTouch = true;
            
            return PurchaseProcessingResult.Complete;
        }

        /// <summary>
        /// Reports the index stored by the last BuyConsumable call rather than one derived from
        /// item.
        /// </summary>
        public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
        {
            Debug.Log("Purchase failed: " + item.definition.id);
            Debug.Log(r);

            BO.Global.GLOBAL.bTouch = true;
            m_PurchaseInProgress = false;

            Analytics.Inst.OnPurchaseFailed(idx);
        }

        /// <summary>
        /// Called when Unity IAP encounters an unrecoverable initialization error.
        ///
        /// Note that this will not be called if Internet is unavailable; Unity IAP
        /// will attempt initialization until it becomes available.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("Billing failed to initialize!");
            // Any other failure reason only gets the first log line.
            switch (error)
            {
                case InitializationFailureReason.AppNotKnown:
                    Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
                    break;
                case InitializationFailureReason.PurchasingUnavailable:
                    Debug.Log("Billing disabled!");
                    break;
                case InitializationFailureReason.NoProductsAvailable:
                    Debug.Log("No products available for purchase!");
                    break;
            }
        }

        void OnTransactionsRestored(bool success)
        {
            Debug.Log("Transactions restored.");
        }

        void OnDeferred(Product item)
        {
            Debug.Log("Purchase deferred: " + item.definition.id);
        }

        /// <summary>
        /// Any state other than LoginSucceed clears the logged-in flag.
        /// </summary>
        public void LoginResult(LoginResultState state, string errorMsg)
        {
            if (state == LoginResultState.LoginSucceed)
                m_IsLoggedIn = true;
            else
                m_IsLoggedIn = false;
            Debug.Log("LoginResult: state: " + state.ToString() + " errorMsg: " + errorMsg);
        }

        public void RegisterSucceeded(string cmUserName)
        {
            Debug.Log("RegisterSucceeded: cmUserName = " + cmUserName);
            m_CloudMoolahUserName = cmUserName;
        }

        public void RegisterFailed(FastRegisterError error, string errorMessage)
        {
            Debug.Log("RegisterFailed: error = " + error.ToString() + ", errorMessage = " + errorMessage);
        }

        void LogProductDefinitions()
        {
            var products = m_Controller.products.all;
            foreach (var product in products)
            {
            }
        }
    }
}
