/*
 * Sells four consumable coin packs through Unity IAP, pairing each Google Play product ID with an
 * Apple ID at the same array index. Start sets up purchasing once and keeps the controller and
 * extension provider in static fields, and buying and restoring do nothing until both are set.
 * When the store delivers a purchase, the receipt goes through the cross-platform validator, the
 * matching pack's coins are added to SystemData.DinoCoin, a resource event and a cloud-save event
 * fire, and the reward alert is shown from the cloud-save event's callback. Every purchase is
 * returned as complete.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class IAPManager : Singleton<IAPManager>, IStoreListener {   
    /// <summary>
    /// Static, so an instance whose Start finds the controller already set does not initialize
    /// again.
    /// </summary>
    static private IStoreController m_StoreController;     
	static private IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// Index i names the same pack in both arrays; the Android ID doubles as the general product ID
    /// for buying and for matching purchases.
    /// </summary>
    static public readonly string[] androConsumable = { "coin_30", "coin_65", "coin_140", "coin_220" };
	static public readonly string[] appleConsumable = { "consumable_1", "consumable_2", "consumable_3", "consumable_3" };


    void Start() { if (m_StoreController == null)   InitializePurchasing();  }

	void InitializePurchasing() {	if (IsInitialized())    return;
		
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance()); // Add a product to sell / restore by way of its identifier, associating the general identifier   with its store-specific identifiers.   
		// The loop bound is androConsumable.Length, so appleConsumable needs at least as many
		// entries.
		for (int i = 0; i < androConsumable.Length; i++)	builder.AddProduct(androConsumable[i], ProductType.Consumable,  new IDs {  { androConsumable[i], GooglePlay.Name }, { appleConsumable[i], AppleAppStore.Name } });        
        
		// Initialization is asynchronous; OnInitialized or OnInitializeFailed is called once it
		// ends.
		UnityPurchasing.Initialize(this, builder); 
	}

	bool IsInitialized() {	return m_StoreController != null && m_StoreExtensionProvider != null;  }
	/// <summary>
	/// _idNum indexes androConsumable from 0 to 3; any other value throws IndexOutOfRangeException.
	/// </summary>
	public void BuyConsumable(int _idNum) {	BuyProductID( androConsumable[_idNum] );  }

	void BuyProductID(string _productId) {	if (IsInitialized())		{	// ... look up the Product reference with the general product identifier and the Purchasing system's products collection.

			Product product = m_StoreController.products.WithID(_productId);

			// When the store is not ready or the product is missing or unavailable, nothing
			// happens; otherwise the result comes later through ProcessPurchase or
			// OnPurchaseFailed.
			if (product != null && product.availableToPurchase)	   m_StoreController.InitiatePurchase(product);   			   
			else   {	}
		}		
        else   {	}
	}

	public void RestorePurchases()	{
		if (!IsInitialized())	return;   // If Purchasing has not yet been set up ...
       
		// Fetch the Apple store-specific subsystem.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)		
		{	var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();   // Begin the asynchronous process of restoring purchases.   

			apple.RestoreTransactions((result) => {   });   
		} else   {	}
	}
	
	//	Purchasing初始化成功时自动调用
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)	{
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
        			

		var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
		apple.RestoreTransactions((result) =>  { if (result) {  } else {  }   });		
	}
	
	//	Purchasing初始化失败时自动调用
	public void OnInitializeFailed(InitializationFailureReason error)	{
		// The raw failure reason is shown to the player in an IAP alert and logged.
		Alert.instance.Execute("init \n: " + error.ToString(), false, Alert.Command.IAPAlert);
		Debug.Log("IAP Init : " + error.ToString());
		switch (error) {
			case InitializationFailureReason.PurchasingUnavailable:break;			
			case InitializationFailureReason.NoProductsAvailable:break;			
			case InitializationFailureReason.AppNotKnown:break;
			default:break;
		}	
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
		bool validPurchase = true;

		// Built from each store's tangle data and the app identifier; Validate throws
		// IAPSecurityException when a receipt fails these checks.
		var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);
		try	{	IPurchaseReceipt[] result = validator.Validate(args.purchasedProduct.receipt);

			// Parsed receipts are only inspected here: Apple receipt fields are logged, and the
			// coin grant does not depend on them.
			foreach (IPurchaseReceipt productReceipt in result) {
				GooglePlayReceipt google = productReceipt as GooglePlayReceipt;
				if (null != google) {
				}

				AppleInAppPurchaseReceipt apple = productReceipt as AppleInAppPurchaseReceipt;
				if (null != apple)	{
					Debug.Log("apple ID1 : " + apple.originalTransactionIdentifier);
					Debug.Log("apple ID2 : " + apple.subscriptionExpirationDate);
					Debug.Log("apple ID3 : " + apple.cancellationDate);
					Debug.Log("apple ID4 : " + apple.quantity);
				}
			}
		} catch (IAPSecurityException reason) {
			// A receipt that fails validation shows the purchase-failed alert and grants nothing,
			// yet the purchase is still returned as complete below.
			validPurchase = false;
			Alert.instance.Execute(Xml.GetXmlString<Xml.ResourceElement>(Xml.ResourceElement.PurchaseFailed), false, Alert.Command.IAPAlert);
			print("IAP / Purchase failed : " + reason.Message);
		}

		if (validPurchase)	{
			string purchasedItem = args.purchasedProduct.definition.id;
			
			// coinNum stays 0 when the ID matches no pack, so no events fire; for example coin_140
			// matches index 2, adding 140 DinoCoin and setting coinNum to 140.
			int coinNum = 0;
			for (int i=0;i< androConsumable.Length; i++)	{
				if (string.Equals(purchasedItem, androConsumable[i], System.StringComparison.Ordinal))	{
					if (i == 0)	{	Singleton<GameData>.singleton.SystemData.DinoCoin += 30;  coinNum = 30;  print("Consumable product1");  break;  }
					if (i == 1)	{	Singleton<GameData>.singleton.SystemData.DinoCoin += 65;  coinNum = 65;  print("Consumable product2");  break;  }
					if (i == 2)	{	Singleton<GameData>.singleton.SystemData.DinoCoin += 140;  coinNum = 140;  print("Consumable product3");  break;  }
					if (i == 3)	{	Singleton<GameData>.singleton.SystemData.DinoCoin += 220;  coinNum = 220;  print("Consumable product4");  break;  }
				}
			}					
			// The reward alert runs only if the handler of TryCloudSave invokes the callback it
			// receives.
			if(coinNum != 0)	{	EventManager.TriggerEvent(EventManager.Events.SetResource);
									EventManager.TriggerEvent(EventManager.Events.TryCloudSave, () => {	InstanceAlert(coinNum);	} );
			}
		}

		// Complete tells Unity IAP the consumable is finished, so it is not delivered again.
		return PurchaseProcessingResult.Complete;
	}

	/// <summary>
	/// Alert text is the coin count placed between two localized strings.
	/// </summary>
	void InstanceAlert(int _coin) {    Alert.instance.Execute(Xml.GetXmlString<Xml.ResourceElement>(Xml.ResourceElement.WatchRewardResult1) + _coin.ToString() +  " " + Xml.GetXmlString<Xml.ResourceElement>(Xml.ResourceElement.WatchRewardResult2) , false, Alert.Command.IAPAlert); }
	
	//Purchasing购买失败时自动调用。
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)	{
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}',PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

		switch(failureReason)	{
			case PurchaseFailureReason.PurchasingUnavailable:
			case PurchaseFailureReason.ExistingPurchasePending:
			case PurchaseFailureReason.ProductUnavailable:
			case PurchaseFailureReason.SignatureInvalid:Alert.instance.Execute(Xml.GetXmlString<Xml.ResourceElement>(Xml.ResourceElement.PurchaseFailed), false, Alert.Command.IAPAlert);  print("IAP / Purchase failed : " + failureReason); break;
			// A cancel by the player shows no alert; every other listed reason shows the same
			// purchase-failed alert.
			case PurchaseFailureReason.UserCancelled:break;
			case PurchaseFailureReason.PaymentDeclined:
			case PurchaseFailureReason.DuplicateTransaction:
			case PurchaseFailureReason.Unknown:Alert.instance.Execute(Xml.GetXmlString<Xml.ResourceElement>(Xml.ResourceElement.PurchaseFailed), false, Alert.Command.IAPAlert);  print("IAP / Purchase failed : " + failureReason); break;
		}
	}

	/// <summary>
	/// Returns null before initialization or when the store knows no product with that ID.
	/// </summary>
	public Product GetProduct(string _productId) {	if (m_StoreController != null)    return m_StoreController.products.WithID(_productId);		
		return null;
	}
}
