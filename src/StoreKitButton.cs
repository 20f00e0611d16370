using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Analytics;


/// <summary>
/// Script para dar la funcionalidad y las caracteristicas al botón de compra
/// </summary>

public class StoreKitButton : MonoBehaviour
{
	public UISprite SpritePulsado;
	public enum InAppEnum
	{
		PowerPack = 1,
		SmallPack = 2,
		MediumPack = 3,
		LargePack = 4,
		GiantPack = 5,
		HeroPack = 6,
		/// <summary>
		/// Paid with in-game coins; this value never reaches the store purchase.
		/// </summary>
		nothing = 7,
	}
	public InAppEnum TipoInApp;
	protected SoccerHeroesStoreKit ScriptManager;
	protected string[] productIdentifiersList;
	private string[] productIdentifiersRequestIOS;
	private string[] productIdentifiersRequestAndroid;

	public enum MenuButtonFunction
	{
		CompraPoder,
		CompraMonedas,
	}

	public MenuButtonFunction function;
	//variables a la que se le asigna un numero 
    public ObscuredInt poderAumentado; //este es el poder que recibe el objeto que se compra
    /// <summary>
    /// For nothing, this is compared against the player's coins before it is charged.
    /// </summary>
    public ObscuredInt monedasAumentadas; //este es el precio que cuesta comprar el objeto 
	//declaracion de variables
	protected ObscuredInt productIdentifiers = 0;
	/// <summary>
	/// Starts empty. Each store pack case sets it before BuyConsumable is called.
	/// </summary>
	protected ObscuredString productIdentifiersAndroid = string.Empty;


	//Esta función se encarga de dar los productos de la tienda
	void Start ()
	{		
		productIdentifiersRequestAndroid = new string[]{"com.peltara.soccerheroes.powerpack",
				"com.peltara.soccerheroes.smallpack",
				"com.peltara.soccerheroes.mediumpack",
				"com.peltara.soccerheroes.largepack",
				"com.peltara.soccerheroes.giantpack",
				"com.peltara.soccerheroes.heropack"};
	}
	
	/// <summary>
	/// Store packs log the choice and record it before the purchase request. Coin purchases are
	/// settled here entirely.
	/// </summary>
	private void OnClick() //esta la llama EventHandler
	{
		// Hacemos el sonido de clic que guardamos en el manager que es un instanciador
		Singleton<Manager>.Instance.PlaySound("043 Clic");
		// Requires a scene object named GUIHeaderLogic; Find returns null otherwise and
		// GetComponent then throws.
		GUIHeaderLogic guiheaderlogic_script01 = GameObject.Find("GUIHeaderLogic").GetComponent<GUIHeaderLogic>();  
		//dependiendo del TipoInApp que es lo que ve el editor, se le asigna un numero distinto y se hacen varias cosas
		switch(TipoInApp)
		{
		case InAppEnum.PowerPack:
			productIdentifiersAndroid = "com.peltara.soccerheroes.powerpack";
			// Written before the store is asked, so it holds the pack name even if that purchase
			// never completes.
			PlayerPrefs.SetString("Purchase", "PowerPack");

			Dictionary<string, object> eventAttributes3 = new Dictionary<string, object>();
			eventAttributes3.Add("Compra poder :", "Power Pack");

			Analytics.CustomEvent("Compra in-app", eventAttributes3);
			break;
		case InAppEnum.SmallPack:
			productIdentifiersAndroid = "com.peltara.soccerheroes.smallpack";
			PlayerPrefs.SetString("Purchase", "SmallPack");

			Dictionary<string, object> eventAttributes1 = new Dictionary<string, object>();
			eventAttributes1.Add("Compra monedas :", "Small Pack");

			Analytics.CustomEvent("Compra in-app", eventAttributes1);
			break;
		case InAppEnum.MediumPack:
			productIdentifiersAndroid = "com.peltara.soccerheroes.mediumpack";
			PlayerPrefs.SetString("Purchase", "MediumPack");

			Dictionary<string, object> eventAttributes22 = new Dictionary<string, object>();
			eventAttributes22.Add("Compra monedas :", "Medium Pack");

			Analytics.CustomEvent("Compra in-app", eventAttributes22);
			break;
		case InAppEnum.LargePack:
			productIdentifiersAndroid = "com.peltara.soccerheroes.largepack";
			PlayerPrefs.SetString("Purchase", "LargePack");

			Dictionary<string, object> eventAttributes23 = new Dictionary<string, object>();
			eventAttributes23.Add("Compra monedas :", "Large Pack");

			Analytics.CustomEvent("Compra in-app", eventAttributes23);
			break;
		case InAppEnum.GiantPack:
			productIdentifiersAndroid = "com.peltara.soccerheroes.giantpack";
			PlayerPrefs.SetString("Purchase", "GiantPack");

			Dictionary<string, object> eventAttributes24 = new Dictionary<string, object>();
			eventAttributes24.Add("Compra monedas :", "Giant Pack");

			Analytics.CustomEvent("Compra in-app", eventAttributes24);
			break;
		case InAppEnum.HeroPack:
			productIdentifiersAndroid = "com.peltara.soccerheroes.heropack";
			PlayerPrefs.SetString("Purchase", "HeroPack");

			Dictionary<string, object> eventAttributes25 = new Dictionary<string, object>();
			eventAttributes25.Add("Compra monedas :", "Hero Pack");

			Analytics.CustomEvent("Compra in-app", eventAttributes25);
			break;
			//Aqui es para el poder y el entrenamiento, que usa las monedas directamente
		case InAppEnum.nothing:
			//Si el dinero del jugador es mayor o igual a la cantidad que vale o cuesta el objeto:
                if (Singleton<Manager>.Instance.objetoplayer.monedas >= monedasAumentadas)
                {
                    Dictionary<string, object> eventAttributes27 = new Dictionary<string, object>();
                    eventAttributes27.Add("Compra poder :", gameObject.name);

                    Analytics.CustomEvent("Compra in-app", eventAttributes27);

                    // Le pasamos el poder a guiheaderlogic
                    GUIHeaderLogic guiheaderlogic_script = GameObject.Find("GUIHeaderLogic").GetComponent<GUIHeaderLogic>();
                    guiheaderlogic_script.UpdatePoder(poderAumentado, true);
                    guiheaderlogic_script01.UpdateMoneda(monedasAumentadas, false);
					//Abrir ventana de compra realizada
					Object.FindObjectOfType<GUIHeaderLogic>().MostrarVentanaMensaje("compra_realizada", false);
                }
                else
                {
                // Si no tiene dinero sacamos ventana de no suficientes monedas
                guiheaderlogic_script01.MostrarVentanaMensaje ("CommentMonedas", false);

                }
			break;
			//Si ninguna de las anteriores, no hace nada
		default:
			break;
		}
		//Implementamos StoreKit de la variable ScriptManager
        ScriptManager = Object.FindObjectOfType<SoccerHeroesStoreKit>();
		// Only real-money packs go to the store; coin purchases were already settled above.
		if(TipoInApp != InAppEnum.nothing)
		{
            ScriptManager.BuyConsumable(productIdentifiersAndroid, poderAumentado, monedasAumentadas);
		}
	}
}
