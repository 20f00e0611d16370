/*
 * Handles consumable in-app purchases through a Google Play billing plugin. PurchaseProduct
 * records how much power and currency the chosen product grants, then starts the purchase. The
 * plugin answers through static events subscribed in OnEnable. On success, purchaseSuccessfulEvent
 * credits the stored amounts through GUIHeaderLogic, reports the purchase and consumes the
 * product. On failure, the error is shown in a message window and reported with its own label.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;



public class StoreKitSoccerManager : MonoBehaviour
{
    private List<GooglePurchase> _products = null;
    protected bool created;

	//Shop Business Variables
	public string CurrencySymbol;

	public string[] Precio;

    /// <summary>
    /// The plugin events are static and keep references to these handlers, so OnDisable removes
    /// exactly the same six.
    /// </summary>
    private void OnEnable()
    {
        // Listens to all the StoreKit events.  All event listeners MUST be removed before this object is disposed!
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSuccessfulEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.queryInventorySucceededEvent += productListReceivedEvent;
        GoogleIABManager.queryInventoryFailedEvent += productListRequestFailedEvent;

    }


    private void OnDisable()
    {
        // Remove all event handlers

        GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSuccessfulEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= productListReceivedEvent;
        GoogleIABManager.queryInventoryFailedEvent -= productListRequestFailedEvent;

    }


    // Use this for initialization
    void Start()
    {

        // When created is false, the object is kept across scenes and billing is initialized with
        // the key; otherwise this copy destroys itself.
        if (!created)
        {
            DontDestroyOnLoad(this.gameObject);

            string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
            IAP.init(key);
        }else
        {
            Destroy(this.gameObject);
        }

		Precio = new string[6];

    }



    /// <summary>
    /// Must run before purchaseSuccessfulEvent, because it stores monedas, poder and the
    /// GUIHeaderLogic reference that the success handler uses. Its own callback only logs;
    /// crediting happens in the success event.
    /// </summary>
    public void PurchaseProduct(string productoRecibido, int poderRecibido, int monedaRecibida)
    {
        monedas = monedaRecibida;
        poder = poderRecibido;
        guiHeaderLogic = GameObject.Find("GUIHeaderLogic").GetComponent<GUIHeaderLogic>();

        var productId = productoRecibido;

        IAP.purchaseConsumableProduct(productId, (didSucceed) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
        });
    }

    private void productListReceivedEvent(List<GooglePurchase> productList, List<GoogleSkuInfo> skus)
    {
        Prime31.Utils.logObject(skus);

        Debug.Log("received total products: " + productList.Count);
        // Keeps the received purchase list in _products, replacing any earlier one.
        _products = productList;
        int j = 0;
    }

    private void productListRequestFailedEvent(string error)
    {

        // Records 0 under ProductoRecibido when the inventory query fails.
        PlayerPrefs.SetInt("ProductoRecibido", 0);
        Debug.Log("productListRequestFailedEvent: " + error);
    }

    private void purchaseSuccessfulEvent(GooglePurchase transaction)
    {

        Debug.Log("purchaseSuccessfulEvent: " + transaction);
        var transactionDict = new Dictionary<string, string>();

        // Credits the amounts stored by the most recent PurchaseProduct call.
        guiHeaderLogic.UpdatePoder(poder, true);
        guiHeaderLogic.UpdateMoneda(monedas, true);

        // The label "PAGADO" marks a paid purchase; the failure handler sends "FALLADO" under the
        // same event name.
        PluginsManager.Instance.CrearEventoConParametros(PluginsManager.FLURRY_PURCHASE, "PAGADO", PlayerPrefs.GetString("Purchase"));

        // Consuming the product after crediting it lets the same consumable be bought again.
        GoogleIAB.consumeProduct(transaction.productId);

    }

    private void billingSupportedEvent()
    {
        Debug.Log("EL Billing SÍ ES Soportado");
    }

    private void billingNotSupportedEvent(string error)
    {
        Debug.Log("EL Billing NO ES Soportado, ERROR: " + error);
    }

    private void purchaseCancelledEvent(string error)
    {
        Debug.Log("purchaseCancelledEvent: " + error);

        PluginsManager.Instance.CrearEventoConParametros(PluginsManager.FLURRY_PURCHASE, "CANCELADO", PlayerPrefs.GetString("Purchase"));
    }

    private void purchaseFailedEvent(string error)
    {
        Debug.Log("purchaseFailedEvent: " + error);

        // Shows the plugin's error text in the header's message window.
        FindObjectOfType<GUIHeaderLogic>().MostrarVentanaMensaje(error, false);

        PluginsManager.Instance.CrearEventoConParametros(PluginsManager.FLURRY_PURCHASE, "FALLADO", PlayerPrefs.GetString("Purchase"));
    }

    protected int monedas;
    protected int poder;

    string[] productIdentifiersRequestIOS;
    string[] productIdentifiersRequestAndroid;

    private GUIHeaderLogic guiHeaderLogic;

}
