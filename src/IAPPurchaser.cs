/*
 * Connects to the app store through Unity IAP, sells coin packs, a no-ads unlock and a
 * subscription, and gives out coins and rewards when the store reports a purchase. Start calls
 * InitializePurchasing only if the static store controller is still unset. That method registers
 * the product ids set in the Inspector, and the store answers through OnInitialized or
 * OnInitializeFailed. Once OnInitialized has stored the controller and extension provider, the Buy
 * methods and RestorePurchases can run. Before then they only log. ProcessPurchase matches the
 * bought id against the same id arrays, grants the reward, refreshes any coin labels in the scene
 * and always reports the transaction as complete.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;//in order to use IStoreListener, script assign Unity.Purchasing namespace ... in this namespace , there is IStore listener
//IStoreListener has the OnPurchaseFailed and ProcessPurchase methods that we need to communicate with the IAP API....also have OnInitialize & OnInitializeFailed
//an easy way to interact with the IAP is to inherit IStoreListener
//with the script interacting with the store, we can define our products to sell...
public class IAPPurchaser : MonoBehaviour, IStoreListener
{
    public static bool AdsEnabled;
    public Text[] IAP;
    public Text[] IAPDiscription;
    public Text Coin;
    // These are the Unity IAP objects that manage the purchasing process.
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    /// <summary>
    /// Used only by RestorePurchases to get the Apple extensions, and set together with the
    /// controller in OnInitialized.
    /// </summary>
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
                                                                // Product identifiers for all products capable of being purchased:
                                                                // "convenience" general identifiers for use with Purchasing, and their store-specific identifier
                                                                // counterparts for use with and outside of Unity Purchasing. Define store-specific identifiers
                                                                // also on each platform's publisher dashboard (iTunes Connect, Google Play Developer Console, etc.)
    public string[] ProductIDConsumable;

    /// <summary>
    /// Registered with the builder in InitializePurchasing and bought by index through
    /// BuyNonConsumable.
    /// </summary>
    public string[] ProductIDNonConsumable;

    // General product identifiers for the consumable, non-consumable, and subscription products.
    public static string kProductIDConsumable = "consumable";
    /// <summary>
    /// ProcessPurchase treats only this exact id (ordinal compare) as the no-ads purchase, not the
    /// entries of ProductIDNonConsumable.
    /// </summary>
    public static string kProductIDNonConsumable = "nonconsumable";
    /// <summary>
    /// General id that callers buy with; InitializePurchasing maps it to the Apple and Google store
    /// ids below.
    /// </summary>
    public static string kProductIDSubscription = "subscription";
    // Apple App Store-specific product identifier for the subscription product.
    private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";

    // Google Play Store-specific product identifier subscription product.
    private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";
    private static string kProductNameAppleConsumable = "com.unity3d.test.services.purchasing.consumable";
    private static string kProductNameAppleNonConsumable = "com.unity3d.test.services.purchasing.nonconsumable";

    private static string kProductNameGooglePlayConsumable = "com.unity3d.test.services.purchasing.consumable";
    private static string kProductNameGooglePlayNonConsumable = "com.unity3d.test.services.purchasing.nonconsumable";

    /// <summary>
    /// Set to true only by BuyProductID when it is called with b equal to 1, which OnInitialized
    /// does once.
    /// </summary>
    public static bool IAPINIT;
    public static string IAP1;
    public static string IAP2;
    public static string IAP3;
    public static string IAP1Description1;
    public static string IAP2Description2;
    public static string IAP3Description3;
    /// <summary>
    /// Counts OnInitialized callbacks on this instance; it is not static, so each instance counts
    /// from zero.
    /// </summary>
    private int initializeCount;


    void Start()

    {
        // The controller is static, so after any instance has initialized, later instances skip
        // InitializePurchasing.
        if (m_StoreController == null)
        {
            // Call InitializePurchasing to set up the connection to the store
            InitializePurchasing();
        }
    }
    /// <summary>
    /// Builds the store configuration from the Inspector arrays plus the subscription and starts
    /// asynchronous initialization; the result arrives later in OnInitialized or
    /// OnInitializeFailed, not on return.
    /// </summary>
    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }



        // Create a builder, first passing in a suite of Unity provided stores.

        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // Add a product to sell / restore by way of its identifier, associating the general identifier with its store-specific identifiers.

        for (int i = 0; i < ProductIDConsumable.Length; i++)
        {
            builder.AddProduct(ProductIDConsumable[i], ProductType.Consumable);
            // Initialize is called once per loop pass here, each time with the products added so
            // far, and once more after the subscription is added.
            UnityPurchasing.Initialize(this, builder);
        }

        for (int i = 0; i < ProductIDNonConsumable.Length; i++)
        {
            builder.AddProduct(ProductIDNonConsumable[i], ProductType.Consumable);
                                                                                  
            // Same pattern as the consumable loop: one Initialize call per pass with the builder
            // as filled up to this id.
            UnityPurchasing.Initialize(this, builder);
        }

        // The IDs table maps the general subscription id to a separate product name for each
        // store, so purchases can use the general id on either platform.
        builder.AddProduct(kProductIDSubscription, ProductType.Subscription, new IDs()
        {
            {kProductNameAppleSubscription, AppleAppStore.Name},
            {kProductNameGooglePlaySubscription, GooglePlay.Name},
        });

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }
    /// <summary>
    /// Both references are assigned together in OnInitialized, and nothing shown clears them, so
    /// once true this stays true for the rest of the session.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
    /// <summary>
    /// a indexes ProductIDConsumable, so a value outside the array throws IndexOutOfRangeException
    /// before any store call; passing 2 selects the purchase path in BuyProductID.
    /// </summary>
    public void BuyConsumable(int  a,Text t)
    {
        // Buy the consumable product using its general identifier. Expect a response either
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(ProductIDConsumable[a], 2);
    }
    public void BuyNonConsumable(int a)
    {
        // Same as BuyConsumable but indexes ProductIDNonConsumable.
        BuyProductID(ProductIDNonConsumable[a], 2);
    }
    public void BuySubscription()
    {
        // Buy the subscription product using its the general identifier. Expect a response either
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        // Notice how we use the general product identifier in spite of this ID being mapped to
        // custom store-specific identifiers above.
        BuyProductID(kProductIDSubscription, 2);
    }
    /// <summary>
    /// b picks the mode: 1 only sets IAPINIT and ignores productId, and any other value looks the
    /// product up and starts a purchase. Without initialization, neither mode does anything but
    /// log.
    /// </summary>
    public void BuyProductID(string productId, int b)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            if (b == 1)
            {
                IAPINIT = true;
            }
            else
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {

                    // Only the purchase request is sent here; the outcome comes later through
                    // ProcessPurchase or OnPurchaseFailed.
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                    // asynchronously.

                    m_StoreController.InitiatePurchase(m_StoreController.products.WithID(productId));
                }
                // Otherwise ...
                else
                {

                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
        }

        // Otherwise ...
        else
        {

            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }
    /// <summary>
    /// Restoring is only started on Apple players; on other platforms the method just logs, and
    /// restored items on Apple come back through ProcessPurchase like new purchases.
    /// </summary>
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            // Without the extension provider, the Apple extension cannot be fetched, so this
            // return has to come before GetExtension.
            return;
        }



        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {

            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");



            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 

            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to 

            // restore.

            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 

                // no purchases are available to be restored.

                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");

            });

        }

        // Otherwise ...

        else
        {

            // We are not running on an Apple device. No work is necessary to restore purchases.

            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);

        }

    }

    //
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");
        Debug.Log(extensions);
        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
        // The test runs before the increment, so with counts 0, 1, 2 the call fires on the third
        // OnInitialized on this instance and never again.
        if (initializeCount == 2)
        {
            // With b equal to 1, BuyProductID only sets IAPINIT, and since the controller was just
            // assigned above, IsInitialized is true here; the id string is never looked up.
            BuyProductID("yo", 1);
        }

        initializeCount++;
    }

    /// <summary>
    /// Only logs; the store references stay null, so IsInitialized stays false and every Buy or
    /// Restore call just logs a failure until a later initialization succeeds.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);

    }

    /// <summary>
    /// Picks the reward by the purchased definition id: ids in ProductIDConsumable grant coins,
    /// kProductIDNonConsumable sets the no-ads flag, the subscription id only logs, and anything
    /// else is logged as unrecognized.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // For known product types ...
        if (Array.IndexOf(ProductIDConsumable, args.purchasedProduct.definition.id) > -1)
        {
            // Consumable product ...
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID", 100.0f, (bool success) => {
            });


            // Log a success transaction and perform any game logic, possibly using the 
            // specific product identifier as a key.
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));



            Debug.Log(args);
            // Consumables are handled by array position 0, 1 and 2; an id found at index 3 or
            // later passes the IndexOf test but matches no branch, so only the logs above run for
            // it.
            if (args.purchasedProduct.definition.id == ProductIDConsumable[0])
            {

                // Collects every digit of the store's localized title in order, e.g. "1,000 Coins"
                // gives "1000" and 1000.
                string title = m_StoreController.products.WithID(ProductIDConsumable[0]).metadata.localizedTitle;
                string digits = string.Empty;
                var titleCoins = 0;

                for (int i = 0; i < title.Length; i++)
                {
                    if (char.IsDigit(title[i]))
                        digits += title[i];
                }
                // A title with no digits leaves titleCoins at 0; a digit run beyond int range
                // makes int.Parse throw OverflowException.
                if (digits.Length > 0)
                {
                    titleCoins = int.Parse(digits);
                }

                // The amount passed is the fixed 5000 for this pack, not titleCoins, which is only
                // logged on the next line.
                DataManeger.UpdateLeaderBoard(3, 5000);
                Debug.Log(titleCoins);

                // Updates the menu coin label if a StarUp is on Main Camera; otherwise it updates
                // the in-game labels on Player's PlayerMovement.
                if (GameObject.Find("Main Camera").GetComponent<StarUp>() != null)
                    GameObject.Find("Main Camera").GetComponent<StarUp>().CoinText.text = "" + DataManeger.TotalCoins;
                else if (GameObject.Find("Player").GetComponent<PlayerMovement>() != null)
                {
                    GameObject.Find("Player").GetComponent<PlayerMovement>().CoinsText.text = "" + DataManeger.TotalCoins;
                    // The child-index paths into Shop and RevivePopUp depend on their hierarchy
                    // layout; reordering those children changes which Text gets the coin count.
                    GameObject.Find("Player").GetComponent<PlayerMovement>().Shop.transform.GetChild(0).GetChild(2).GetChild(0).GetComponent<Text>().text = "" + DataManeger.TotalCoins;
                    GameObject.Find("Player").GetComponent<PlayerMovement>().RevivePopUp.transform.GetChild(1).GetChild(1).GetChild(0).GetComponent<Text>().text = "" + DataManeger.TotalCoins;
                }


            }
            else if (args.purchasedProduct.definition.id == ProductIDConsumable[1])
            {
                // Same title-digit parse as the first pack, for the product at index 1.
                string title = m_StoreController.products.WithID(ProductIDConsumable[1]).metadata.localizedTitle;
                string digits = string.Empty;
                var titleCoins = 0;

                for (int i = 0; i < title.Length; i++)
                {
                    if (char.IsDigit(title[i]))
                        digits += title[i];
                }
                if (digits.Length > 0)
                {
                    titleCoins = int.Parse(digits);
                }

                // Fixed grant of 15000 for the second pack; the parsed titleCoins is again only
                // logged.
                DataManeger.UpdateLeaderBoard(3, 15000);
                Debug.Log(titleCoins);


                if (GameObject.Find("Main Camera").GetComponent<StarUp>() != null)
                    GameObject.Find("Main Camera").GetComponent<StarUp>().CoinText.text = "" + DataManeger.TotalCoins;
                else if (GameObject.Find("Player").GetComponent<PlayerMovement>() != null)
                {
                    GameObject.Find("Player").GetComponent<PlayerMovement>().CoinsText.text = "" + DataManeger.TotalCoins;
                    GameObject.Find("Player").GetComponent<PlayerMovement>().Shop.transform.GetChild(0).GetChild(2).GetChild(0).GetComponent<Text>().text = "" + DataManeger.TotalCoins;
                    GameObject.Find("Player").GetComponent<PlayerMovement>().RevivePopUp.transform.GetChild(1).GetChild(1).GetChild(0).GetComponent<Text>().text = "" + DataManeger.TotalCoins;
                }

            }
            else if (args.purchasedProduct.definition.id == ProductIDConsumable[2])
            {
                // Same title-digit parse, for the product at index 2.
                string title = m_StoreController.products.WithID(ProductIDConsumable[2]).metadata.localizedTitle;
                string digits = string.Empty;
                var titleCoins = 0;

                for (int i = 0; i < title.Length; i++)
                {
                    if (char.IsDigit(title[i]))
                        digits += title[i];
                }
                if (digits.Length > 0)
                {
                    titleCoins = int.Parse(digits);
                }
                Debug.Log(titleCoins);
                // Fixed grant of 25000 for the third pack, after the parsed value is logged.
                DataManeger.UpdateLeaderBoard(3, 25000);

                // Same label refresh as the other packs, so all three stay in step with
                // DataManeger.TotalCoins.
                if (GameObject.Find("Main Camera").GetComponent<StarUp>() != null)
                    GameObject.Find("Main Camera").GetComponent<StarUp>().CoinText.text = "" + DataManeger.TotalCoins;
                else if (GameObject.Find("Player").GetComponent<PlayerMovement>() != null)
                {
                    GameObject.Find("Player").GetComponent<PlayerMovement>().CoinsText.text = "" + DataManeger.TotalCoins;
                    GameObject.Find("Player").GetComponent<PlayerMovement>().Shop.transform.GetChild(0).GetChild(2).GetChild(0).GetComponent<Text>().text = "" + DataManeger.TotalCoins;
                    GameObject.Find("Player").GetComponent<PlayerMovement>().RevivePopUp.transform.GetChild(1).GetChild(1).GetChild(0).GetComponent<Text>().text = "" + DataManeger.TotalCoins;
                }

            }
        }
        // Or ... a non-consumable product has been purchased by this user.
        else if (string.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID", 100.0f, (bool success) => {
            });
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // Stored in PlayerPrefs so the no-ads flag outlasts the session; AdsEnabled is not
            // touched here.
            PlayerPrefs.SetInt("NO_ADS", 1);

            Debug.Log("Hide");
        }
        // Or ... a subscription product has been purchased by this user.
        else if (string.Equals(args.purchasedProduct.definition.id, kProductIDSubscription, StringComparison.Ordinal))
        {
            // Subscriptions only log; no reward or flag is stored.
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Or ... an unknown product has been purchased by this user.
        else
        {
            // Unknown ids still fall through to Complete, so the store treats them as finished as
            // well.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Is useful when saving purchased products to the cloud, and when that save is delayed.
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Only logs the store-specific id and reason; no state or UI is changed on failure.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
