/*
 * Handles consumable in-app purchases through Google Play billing via the Prime31 plugin. OnEnable
 * and OnDisable attach and detach handlers for billing support, inventory and purchase results.
 * PurchaseProduct stores the power and coin amounts, finds the header UI and starts the purchase.
 * On success, the handler credits those stored amounts, logs an analytics event with the saved
 * purchase name and consumes the product so it can be bought again.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Prime31;

public class StoreKitSoccerManagerRecuperado : MonoBehaviour {
	
	/// <summary>
	/// Replaced by the list delivered with each successful inventory query.
	/// </summary>
	List< GooglePurchase > _products;
	/// <summary>
	/// When true, Start destroys this object instead of initialising billing.
	/// </summary>
	protected bool created = false;
	
	public string CurrencySymbol;
	public string[] Precio;
	
    private string[] productIdentifiersRequestIOS;
    private string[] productIdentifiersRequestAndroid;
	
	private GUIHeaderLogic guiHeaderLogic;
    
    /// <summary>
    /// Amounts from the latest PurchaseProduct call, credited only when the success event arrives;
    /// a second call before then overwrites them.
    /// </summary>
    protected int monedas = 0;
    protected int poder = 0;
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps a disabled instance from receiving
    /// billing callbacks.
    /// </summary>
    void OnEnable()
    {
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSuccessfulEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.queryInventorySucceededEvent += productListReceivedEvent;
        GoogleIABManager.queryInventoryFailedEvent += productListRequestFailedEvent;
    }
        
    void OnDisable()
    {
        GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSuccessfulEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= productListReceivedEvent;
        GoogleIABManager.queryInventoryFailedEvent -= productListRequestFailedEvent;
    }
	
	void Start ()
	{
        if (!created)
        {
            // Keeps this object and its billing handlers alive across scene loads.
            DontDestroyOnLoad(gameObject);
            Debug.Log("COMIENZA");
			string Clave = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
            IAP.init( Clave );
        }
        else
        {
            Destroy(gameObject);
        }

        // Runs in both branches, so Precio is a fresh six-slot array after every Start.
        Precio = new string[6];
    }
    
    public void PurchaseProduct( string productoRecibido, int poderRecibido, int monedaRecibida )
    {
        monedas = monedaRecibida;
        poder = poderRecibido;
        
        // The success handler uses this reference, so a purchase must start through this method
        // for the header to be updated.
        guiHeaderLogic = GameObject.Find( "GUIHeaderLogic" ).GetComponent<GUIHeaderLogic>();
        
        var productId = productoRecibido;
        
        // The callback only logs the result; crediting happens in purchaseSuccessfulEvent.
        IAP.purchaseConsumableProduct(productId, ( didSucceed ) => {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
        });
    }

	// ///////////////////////////////////////// //
	// Google Billing Event Listeners            //
	// ///////////////////////////////////////// //
	private void productListReceivedEvent( List< GooglePurchase > productList, List<GoogleSkuInfo> skus )
	{
        Utils.logObject(skus);
		Debug.Log( "received total products: " + productList.Count );
		_products = productList;
	}
	
	
	private void productListRequestFailedEvent( string error )
	{
        // Stores zero under ProductoRecibido when the inventory query fails.
        PlayerPrefs.SetInt( "ProductoRecibido", 0 );
        Debug.Log( "productListRequestFailedEvent: " + error );
	}


	private void purchaseSuccessfulEvent( GooglePurchase transaction )
	{
		Debug.Log( "purchaseSuccessfulEvent: " + transaction );
        
		// Credits the amounts saved by PurchaseProduct; for example, a call with poder 50 and
		// moneda 200 adds exactly those.
		guiHeaderLogic.UpdatePoder( poder, true );
        guiHeaderLogic.UpdateMoneda( monedas, true );
        Singleton< PluginsManager >.Instance.CrearEventoConParametros( "In App Purchase", "PAGADO", PlayerPrefs.GetString( "Purchase" ) );
        // Consuming the product lets the same consumable be purchased again.
        GoogleIAB.consumeProduct(transaction.productId);
	}
    
    void billingSupportedEvent()
    {
        Debug.Log("EL Billing SÍ ES Soportado");
    }
    
    void billingNotSupportedEvent(string error)
    {
        Debug.Log("EL Billing NO ES Soportado, ERROR: " + error);
    }


	private void purchaseCancelledEvent( string error )
	{
		Debug.Log( "purchaseCancelledEvent: " + error );
        Singleton< PluginsManager >.Instance.CrearEventoConParametros( "In App Purchase", "CANCELADO", PlayerPrefs.GetString( "Purchase" ) );
	}


	private void purchaseFailedEvent( string error )
	{
		Debug.Log( "purchaseFailedEvent: " + error );
        Singleton< PluginsManager >.Instance.CrearEventoConParametros( "In App Purchase", "FALLADO", PlayerPrefs.GetString( "Purchase" ) );	
	}
}
