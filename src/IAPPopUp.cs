/*
 * Popup that sells four non-consumable products through Unity IAP and reflects what the player
 * already owns. Start animates it in, begins store initialization, and greys out buttons through
 * CheckPaidItem. The store then calls OnInitialized, which keeps the controller and extension
 * provider and fills in localized prices. Button handlers pass a product ID to BuyProductID, which
 * starts a purchase only after initialization; the store answers with ProcessPurchase or
 * OnPurchaseFailed. OnInitializeFailed retries initialization a limited number of times.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IAPPopUp : MonoBehaviour, IStoreListener {
    string kProductIDConsumable = "consumable";
    string kProductIDNonConsumable = "nonconsumable";
    string kProductIDSubscription = "subscription";

    string kProductNameAppleConsumable = "com.unity3d.test.services.purchasing.consumable";
    string kProductNameAppleNonConsumable = "com.unity3d.test.services.purchasing.nonconsumable";
    string kProductNameAppleSubscription = "com.unity3d.test.services.purchasing.subscription";

    string kProductNameGooglePlayConsumable = "com.unity3d.test.services.purchasing.consumable";
    string kProductNameGooglePlayNonConsumable = "com.unity3d.test.services.purchasing.nonconsumable";
    string kProductNameGooglePlaySubscription = "com.unity3d.test.services.purchasing.subscription";

    /// <summary>
    /// Product IDs registered in InitializePurchasing; ProcessPurchase matches them against each
    /// purchased product's store-specific ID.
    /// </summary>
    string id_removeAds = "com.melletia.magicalstoriesfairytale.noads";
    string id_unlockStories = "com.melletia.magicalstoriesfairytale.unlockstories";
    string id_unlockHints = "com.melletia.magicalstoriesfairytale.unlockhints";
    string id_unlockAll = "com.melletia.magicalstoriesfairytale.unlockall";

    [SerializeField]
    RectTransform bg;
    [SerializeField]
    Text unlockStoriesPrice;
    [SerializeField]
    Text unlockHintsPrice;
    [SerializeField]
    Text unlockAllPrice;
    [SerializeField]
    Text removeAdsPrice;
    [SerializeField]
    Button unlockStoriesButton;
    [SerializeField]
    Button unlockHintsButton;
    [SerializeField]
    Button unlockAllButton;
    [SerializeField]
    Button removeAdsButton;

    private IStoreController m_StoreController;          // The Unity Purchasing system.
    private IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
    /// <summary>
    /// Counts the initialization retries made by OnInitializeFailed; nothing here resets it, so the
    /// limit covers the popup's whole lifetime.
    /// </summary>
    int tryCount;
    // Start is called before the first frame update
    void Start()
    {



        // Gives the object a fixed name however it was created.
        gameObject.name = "IAPPopUp";
        // Starts at zero scale so the 0.4 s ease-out-back tween pops the panel to full size with a
        // slight overshoot.
        bg.localScale = Vector3.zero;
        LeanTween.scale(bg, Vector3.one, 0.4f).setEaseOutBack();
        SoundManager.PlaySFX(SoundManager.instance.swhoops, 0.5f);
        SoundManager.StopDubbing();

        // The controller is assigned only in OnInitialized, so a fresh popup normally starts
        // initialization here; price labels are filled later, when the store responds.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }

        // Button states depend only on Reg, so they are set now rather than after the store
        // responds.
        CheckPaidItem();

    }


    /// <summary>
    /// Stories count as unlocked when every Reg.unlockedStory entry is true, and hints when every
    /// Reg.unlockedHints entry is at least 3. For example, hints {3, 3, 2} leave the hints button
    /// enabled. An empty array counts as fully unlocked.
    /// </summary>
    void CheckPaidItem()
    {

        bool storiesUnlocked = true;
        for (int i = 0; i < Reg.unlockedStory.Length; i++)
        {
            if (!Reg.unlockedStory[i])
            {
                storiesUnlocked = false;
            }
        }

        bool hintsUnlocked = true;
        for (int i = 0; i < Reg.unlockedHints.Length; i++)
        {
            if (Reg.unlockedHints[i] < 3)
            {
                hintsUnlocked = false;
            }
        }

        //Resetting button
        unlockStoriesButton.interactable = true;
        unlockHintsButton.interactable = true;
        unlockAllButton.interactable = true;
        removeAdsButton.interactable = true;
        //Resetting button

        if (storiesUnlocked)
        {
            unlockStoriesButton.interactable = false;
        }

        if (hintsUnlocked)
        {
            unlockHintsButton.interactable = false;
        }

        // Unlock-all is also disabled by either all-flag on its own, in the two checks further
        // down.
        if ((storiesUnlocked && hintsUnlocked) || (Reg.allStoriesUnlocked && Reg.allHintsUnlocked))
        {
            unlockAllButton.interactable = false;
        }

        if (Reg.blockAds)
        {
            removeAdsButton.interactable = false;
        }

        if (Reg.allStoriesUnlocked)
        {

            unlockStoriesButton.interactable = false;
            unlockAllButton.interactable = false;
        }

        if (Reg.allHintsUnlocked)
        {

            unlockHintsButton.interactable = false;
            unlockAllButton.interactable = false;

        }
    }

    /// <summary>
    /// Destroys the object only when the 0.4 s shrink tween completes, so the close animation stays
    /// visible.
    /// </summary>
    public void Hide()
    {

        SoundManager.PlayButtonClick();
        SoundManager.PlaySFX(SoundManager.instance.swhoops, 0.5f);
        LeanTween.scale(bg, Vector3.zero, 0.4f).setEaseInBack().setOnComplete(PanelClosed);
    }
    void PanelClosed()
    {
        Destroy(gameObject);
    }


    /// <summary>
    /// Each button handler only starts a purchase; reacting to the result happens in
    /// ProcessPurchase once the store confirms.
    /// </summary>
    public void UnlockStories()
    {

       BuyProductID(id_unlockStories);
    }
    public void UnlockHints()
    {

        BuyProductID(id_unlockHints);
    }
    public void UnlockAll()
    {

        BuyProductID(id_unlockAll);
    }
    public void RemoveAds()
    {

        BuyProductID(id_removeAds);
    }


    /// <summary>
    /// Registers all four products as non-consumables and starts asynchronous initialization, whose
    /// result arrives in OnInitialized or OnInitializeFailed. Returns at once if already
    /// initialized, so repeated calls do not register again.
    /// </summary>
    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(id_removeAds, ProductType.NonConsumable);
        builder.AddProduct(id_unlockStories, ProductType.NonConsumable);
        builder.AddProduct(id_unlockHints, ProductType.NonConsumable);
        builder.AddProduct(id_unlockAll, ProductType.NonConsumable);

        UnityPurchasing.Initialize(this, builder);
    }



    /// <summary>
    /// Both references are assigned together in OnInitialized, so either being null means
    /// initialization has not succeeded.
    /// </summary>
    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
    /// <summary>
    /// A product missing from the catalog, an unavailable product, or a call before initialization
    /// only logs. Any exception from the store call is logged instead of propagating to the button
    /// event.
    /// </summary>
    void BuyProductID(string productId)
    {
        try
        {
            if (IsInitialized())
            {
                Product product = m_StoreController.products.WithID(productId);
                
                if (product != null && product.availableToPurchase)
                {
                    
                    m_StoreController.InitiatePurchase(product);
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
    /// Asks the App Store to restore earlier transactions, on iPhone and macOS players only.
    /// Restored purchases come back through ProcessPurchase; this callback only logs the outcome of
    /// the request.
    /// </summary>
    public void RestorePurchases()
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

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {

        // Purchasing has succeeded initializing. Collect our Purchasing references.

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;

        // Each price label is replaced only when the store supplied a localized price string;
        // otherwise it keeps the text it already had.
        if (m_StoreController.products.WithID(id_unlockStories).metadata.localizedPriceString != null)
        {


           unlockStoriesPrice.text = m_StoreController.products.WithID(id_unlockStories).metadata.localizedPriceString; ;
           
        }

        if (m_StoreController.products.WithID(id_unlockHints).metadata.localizedPriceString != null)
        {


           unlockHintsPrice.text = m_StoreController.products.WithID(id_unlockHints).metadata.localizedPriceString;

        }

        if (m_StoreController.products.WithID(id_removeAds).metadata.localizedPriceString != null)
        {


            removeAdsPrice.text = m_StoreController.products.WithID(id_removeAds).metadata.localizedPriceString;

        }

        if (m_StoreController.products.WithID(id_unlockAll).metadata.localizedPriceString != null)
        {


            unlockAllPrice.text = m_StoreController.products.WithID(id_unlockAll).metadata.localizedPriceString;

        }


    }



    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.

        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        // Retries while tryCount is below 3, so at most three retries follow the first failure:
        // tryCount 0, 1 and 2 retry, and 3 stops.
        if (tryCount < 3)
        {
            InitializePurchasing();
            tryCount++;

        }

    }
    public void OnEnable()
    {

    }

    /// <summary>
    /// Identifies the product by its store-specific ID. Only when the active scene is BookScene
    /// does it call the matching BookScene handler on the object named "Scripts"; in any other
    /// scene no handler is notified. It returns Complete for every product, recognized or not.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {




        // Or ... a non-consumable product has been purchased by this user.
        if (args.purchasedProduct.definition.storeSpecificId == id_removeAds)
        {
            if (SceneManager.GetActiveScene().name == "BookScene")
            {
                BookScene script = GameObject.Find("Scripts").GetComponent<BookScene>();
                script.OnAdsRemoved();
            }
        }
        else if (args.purchasedProduct.definition.storeSpecificId == id_unlockStories)
        {
            if (SceneManager.GetActiveScene().name == "BookScene")
            {
                BookScene script = GameObject.Find("Scripts").GetComponent<BookScene>();
                script.OnAllStoriesUnlocked();
            }

        }
        else if (args.purchasedProduct.definition.storeSpecificId == id_unlockHints)
        {
            if (SceneManager.GetActiveScene().name == "BookScene")
            {
                BookScene script = GameObject.Find("Scripts").GetComponent<BookScene>();
                script.OnAllHintsUnlocked();
            }
        }
        else if (args.purchasedProduct.definition.storeSpecificId == id_unlockAll)
        {
            if (SceneManager.GetActiveScene().name == "BookScene")
            {
                BookScene script = GameObject.Find("Scripts").GetComponent<BookScene>();
                script.OnAllUnlocked();
            }

        }
        else if (String.Equals(args.purchasedProduct.definition.id, id_unlockAll, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("Success purchasing: '{0}'", args.purchasedProduct.definition.id));
        }

        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("non-cons ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Or ... a subscription product has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDSubscription, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Or ... an unknown product has been purchased by this user.
        else
        {
            Debug.Log(string.Format("unknown product ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch.
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Only logs the failure; the popup stays open and its buttons unchanged.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("PurchaseFailed. Product: '{0}', reason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
