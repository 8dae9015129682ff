using UnityEngine.Purchasing;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Purchaser : MonoBehaviour, IStoreListener
{
    #region ID
    public static string gladiator = "the_gladiator";
    public static string theCEO = "the_ceo";
    public static string samuraiDrac = "samurai_drac";
    public static string marleenPretzel = "marleen_pretzel";
    public static string backwardsB = "backwards_beatrice";
    public static string barryB = "barry_the_barbarian";
    public static string cassyC = "cassy_the_cosmonaut";
    public static string edgelord = "edgelord";
    public static string swedishM = "swedish_man";
    public static string lilS = "lil_shinobi";
    public static string loverboy = "loverboy";
    public static string bigS = "big_06";
    public static string pennyP = "penny_the_pi";
    public static string serW = "ser_wacksalot";
    public static string Raju = "rich_uncle_raj";
    public static string noAds = "no_ads";
    
    private static string kProductNameAppleSubscription =  "com.unity3d.subscription.new";
    private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";


    #endregion

    public static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    // Start is called before the first frame update
    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }

        if (m_StoreController == null)
        {
            return;
        }

        UnityEngine.Purchasing.Product[] products = m_StoreController.products.all;
        string characterPurchase;

        foreach (UnityEngine.Purchasing.Product product in products)
        {
            if(product.hasReceipt == true && GlobalControl.GCUnlockedCharacters.Contains(product.metadata.localizedTitle.Replace(" (Wacky Winter)", string.Empty)) == false)
            {
                if(product.metadata.localizedTitle.Contains(" (Wacky Winter)"))
                {
                    characterPurchase = product.metadata.localizedTitle.Replace(" (Wacky Winter)", string.Empty);
                    GlobalControl.GCUnlockedCharacters.Add(characterPurchase);
                }
                else {
                    characterPurchase = product.metadata.localizedTitle;
                }

            }
            else {
                characterPurchase = product.metadata.localizedTitle.Replace(" (Wacky Winter)", string.Empty);
            }

        }//foreach

        

    }//start

    public void  InitializePurchasing() 
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.  
        builder.AddProduct(gladiator, ProductType.NonConsumable);
        builder.AddProduct(theCEO, ProductType.NonConsumable);
        builder.AddProduct(samuraiDrac, ProductType.NonConsumable);
        builder.AddProduct(marleenPretzel, ProductType.NonConsumable);
        builder.AddProduct(backwardsB, ProductType.NonConsumable);
        builder.AddProduct(barryB, ProductType.NonConsumable);
        builder.AddProduct(cassyC, ProductType.NonConsumable);
        builder.AddProduct(edgelord, ProductType.NonConsumable);
        builder.AddProduct(swedishM, ProductType.NonConsumable);
        builder.AddProduct(lilS, ProductType.NonConsumable);
        builder.AddProduct(loverboy, ProductType.NonConsumable);
        builder.AddProduct(bigS, ProductType.NonConsumable);
        builder.AddProduct(pennyP, ProductType.NonConsumable);
        builder.AddProduct(serW, ProductType.NonConsumable);
        builder.AddProduct(Raju, ProductType.NonConsumable);
        builder.AddProduct(noAds, ProductType.NonConsumable);

        builder.AddProduct(noAds, ProductType.NonConsumable);

        UnityPurchasing.Initialize(this, builder);
    }//InitializePurchasing

    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }//IsInitialized

    public  void PassIdToBuy(string idOfCharacter) {
        BuyProductID(idOfCharacter);
    }
    

    //productID is the name of the produce ie gladiator 
    public  void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);
    
            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }//if
          
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }//else
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }//BuyProductID


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, 
            //or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device     
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {

            // Begin the asynchronous process of restoring purchases.
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            
            apple.RestoreTransactions((result) => {
                
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }//if
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }//else
}//RestorePurchases


    //
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }//OnInitialized


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        
    }//OnInitializeFailed

    public  PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
      
        if (string.Equals(args.purchasedProduct.definition.id, gladiator, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else if (string.Equals(args.purchasedProduct.definition.id, theCEO, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else if (string.Equals(args.purchasedProduct.definition.id, samuraiDrac, StringComparison.Ordinal))
        {

            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else if (string.Equals(args.purchasedProduct.definition.id, marleenPretzel, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else if (string.Equals(args.purchasedProduct.definition.id, backwardsB, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else if (string.Equals(args.purchasedProduct.definition.id, barryB, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else if (string.Equals(args.purchasedProduct.definition.id, cassyC, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else if (string.Equals(args.purchasedProduct.definition.id, edgelord, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else if (string.Equals(args.purchasedProduct.definition.id, swedishM, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else if (string.Equals(args.purchasedProduct.definition.id, lilS, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else if (string.Equals(args.purchasedProduct.definition.id, loverboy, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else if (string.Equals(args.purchasedProduct.definition.id, pennyP, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else if (string.Equals(args.purchasedProduct.definition.id, serW, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else if (string.Equals(args.purchasedProduct.definition.id, Raju, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else if (string.Equals(args.purchasedProduct.definition.id, noAds, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Or ... an unknown product has been purchased by this user.
        else
        {
            //if for some reason the ids does not match then it will show 
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }


        if(SceneManager.GetActiveScene().name == "GameWorld") {
            ScrollRectSnap scrollRectSnap = FindObjectOfType<ScrollRectSnap>();
            scrollRectSnap.buyCharacterWithPayment();

        }
        else if (SceneManager.GetActiveScene().name == "Settings") {
            GlobalControl.hasbroughtAdRemove = true;
            GlobalControl.GlobalSave();
            FindObjectOfType<SettingsController>().RemoveAds();

        }


        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }//ProcessPurchase

    public void CheckTheClickedButton() {
    

    }

    
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }//OnPurchaseFailed

}//class

public static class ShopPlayerpref
{
    public static string isPurchersed;

    public static void SetGladiatorUnlockedState(int state){
        PlayerPrefs.SetInt(isPurchersed, state);   
    }

 
     //Get if user has purchsed item
     public static int GetGladiatorUnlockedState(){ 
         return PlayerPrefs.GetInt(isPurchersed);
     }
}//class
