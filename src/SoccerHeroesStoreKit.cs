using UnityEngine;
using UnityEngine.Purchasing;
using CodeStage.AntiCheat.ObscuredTypes;

using UnityEngine.Analytics;

/// <summary>
/// Unity IAP listener for the coin and power packs. The rewards for a purchase are held here until
/// the store reports it.
/// </summary>
public class SoccerHeroesStoreKit: MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Static, so the store connection outlives this component and Initialize is started at most
	/// while none exists.
	/// </summary>
	private static IStoreController controller;                          // The Unity Purchasing system.
	private static IExtensionProvider extension;                              // The store-specific Purchasing subsystems.

	[SerializeField] UILabel lbpowerpack;
	[SerializeField] UILabel lbsmallpack;
	[SerializeField] UILabel lbmediumpack;
	[SerializeField] UILabel lblargepack;
	[SerializeField] UILabel lbheropack;
	[SerializeField] UILabel lbgiantpack;

	GUIHeaderLogic guiHeaderLogic; 

	protected ObscuredBool created;

	//metadata de los productos

	public ObscuredString CurrencySymbol;
	public ObscuredString [] Precio;

	protected ObscuredInt monedas = 0;
	protected ObscuredInt poder = 0;

	public ObscuredString productId = string.Empty;

	void Start () {
		if (!created) {
			// Kept across scene loads, so later scenes find the same store object by name.
			DontDestroyOnLoad (gameObject);
			// If we haven't set up the Unity Purchasing reference
			if (controller == null) {
				// Begin to configure our connection to Purchasing
				InitializePurchase();
			}
		}
		else{
			Destroy (gameObject);
		}
		// One entry per pack, six in all.
		Precio = new ObscuredString[6];
	}	

    private void InitializePurchase()
    {
        if (controller == null)
        {
            // Create a builder, first passing in a suite of Unity provided stores.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            // Add a product to sell / restore by way of its identifier.
			builder.AddProduct("com.peltara.soccerheroes.giantpack", ProductType.Consumable);
			builder.AddProduct("com.peltara.soccerheroes.heropack", ProductType.Consumable);
			builder.AddProduct("com.peltara.soccerheroes.largepack", ProductType.Consumable);
			builder.AddProduct("com.peltara.soccerheroes.mediumpack", ProductType.Consumable);
			builder.AddProduct("com.peltara.soccerheroes.powerpack", ProductType.Consumable);
			builder.AddProduct("com.peltara.soccerheroes.smallpack", ProductType.Consumable);

            // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
            // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
        }
    }

	/// <summary>
	/// Called when the store panel opens. The labels are found by tag. controller must already be
	/// set by OnInitialized, since its products are read here.
	/// </summary>
	public void Enlazar(){
		guiHeaderLogic = GameObject.Find("GUIHeaderLogic").GetComponent<GUIHeaderLogic>();

		lbpowerpack = GameObject.FindGameObjectWithTag("lbpowerpack").GetComponent<UILabel>();
		lbsmallpack = GameObject.FindGameObjectWithTag("lbsmallpack").GetComponent<UILabel>();
		lbmediumpack = GameObject.FindGameObjectWithTag("lbmediumpack").GetComponent<UILabel>();
		lblargepack = GameObject.FindGameObjectWithTag("lblargepack").GetComponent<UILabel>();
		lbheropack = GameObject.FindGameObjectWithTag("lbheropack").GetComponent<UILabel>();
		lbgiantpack = GameObject.FindGameObjectWithTag("lbgiantpack").GetComponent<UILabel>();

		Product giantpack = controller.products.WithID("com.peltara.soccerheroes.giantpack");
		Product heropack = controller.products.WithID("com.peltara.soccerheroes.heropack");
		Product largepack = controller.products.WithID("com.peltara.soccerheroes.largepack");
		Product mediumpack = controller.products.WithID("com.peltara.soccerheroes.mediumpack");
		Product powerpack = controller.products.WithID("com.peltara.soccerheroes.powerpack");
		Product smallpack = controller.products.WithID("com.peltara.soccerheroes.smallpack");


		lbpowerpack.text = powerpack.metadata.localizedPriceString;
		lbsmallpack.text = smallpack.metadata.localizedPriceString;
		lbmediumpack.text = mediumpack.metadata.localizedPriceString;
		lblargepack.text = largepack.metadata.localizedPriceString;
		lbheropack.text = heropack.metadata.localizedPriceString;
		lbgiantpack.text = giantpack.metadata.localizedPriceString;

	}

	private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return controller != null && extension != null;
    }

	public void RecuperarMetaData(){

	}

	public void BuyConsumable(string _productId, ObscuredInt _poderAumentar, ObscuredInt _monedasAumentar)
	{
		// The amounts are saved before the purchase starts because ProcessPurchase grants these
		// saved values, not values taken from the receipt. If the store is not ready or the
		// product is unavailable, nothing happens and no message is shown.
		monedas = _monedasAumentar;
		poder = _poderAumentar;
		productId = _productId;
		
		// If Purchasing has been initialized ...
		if (IsInitialized())
		{
			// ... look up the Product reference with the general product identifier and the Purchasing 
			// system's products collection.
			Product product = controller.products.WithID(productId);
			
			// If the look up found a product for this device's store and that product is ready to be sold ... 
			if (product != null && product.availableToPurchase)
			{
				controller.InitiatePurchase(product);
			}
		}
	}

	public void OnInitialized (IStoreController _controller, IExtensionProvider _extension)
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		// Overall Purchasing system, configured with products for this application.
		controller = _controller;
		// Store specific subsystem, for accessing device-specific store features.
		extension = _extension;
	}

	public void OnInitializeFailed (InitializationFailureReason error)
	{
		Debug.Log("OnInitializeFailed FALLO AL INICIAR:" + error);
	}
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) 
	{
		// Grants the amounts from the latest BuyConsumable. Complete tells the store the
		// consumable has been delivered.
		guiHeaderLogic.UpdatePoder(poder, true);
		guiHeaderLogic.UpdateMoneda(monedas, true);
		guiHeaderLogic.MostrarVentanaMensaje("compra_realizada");
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
	{
		// On a duplicate transaction the pending one is confirmed, then the same purchase is
		// started again with the saved amounts.
		if(p.ToString() == "DuplicateTransaction"){
			controller.ConfirmPendingPurchase(i);
			BuyConsumable(productId, poder, monedas);
		}
		// The cancel message is shown for every failure, including the duplicate case that
		// retries.
		FindObjectOfType<GUIHeaderLogic>().MostrarVentanaMensaje("compra_cancelada");
	}
}
