/*
 * Drives the menu header: it shows the player's power and coin totals from the Manager singleton,
 * opens and closes the store, daily-reward, rename and message panels, and writes currency changes
 * back through Manager. Awake fills the labels and team name, and Start asks any GUIMenuLogic to
 * set up its objects. tipoPanel records which panel Escape should close. A paid rename spends
 * coins through UpdateMoneda, or opens the store when coins are short. The daily reward runs
 * RegalarDaily, which starts the opening animation and, half a second later, applies the reward by
 * its type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

using UnityEngine.UI;



using UnityEngine.Analytics;

public class GUIHeaderLogic : MonoBehaviour {

	/// <summary>
	/// Runs on every enable and needs a scene object named "DailyManager" that carries a
	/// DailyManager component.
	/// </summary>
	private void OnEnable(){
		DailyManager dailymanagerScript = GameObject.Find("DailyManager").GetComponent<DailyManager>();
		dailymanagerScript.MenuCargado();
	}

	private void OnDisable(){

	}

	/// <summary>
	/// Records the closable panel that is open, so Update knows what Escape should hide.
	/// </summary>
	public enum panelActual{
		esTienda, esDaily, nothing
	};
		
	/// <summary>
	/// The scene object name used to look this component up, as ComprarNombreEquipo does.
	/// </summary>
	public const string GAME_OBJECT_NAME = "GUIHeaderLogic";

	/// <summary>
	/// Coin cost of a paid team rename, checked and deducted in ComprarNombreEquipo.
	/// </summary>
	public const int precio_cambiar_nombre = 20;

	public UIPanel panelTienda;
	public UILabel lbPoder;
	public UILabel lbMonedas;

	public GameObject panelConnection;
	public GameObject panelMessageWindow;

	public GameObject panelDailyRewards;
	public GameObject panelRegaloEntregado;
	public GameObject panelCambiarNombre;
	public GameObject panelComprarNombre;
	public GameObject reward;
	public UILabel lbDay;
	public UILabel lbRewardFinal;
	public UILabel lbnombre, lbinputnombre, lbinputcomprarnombre;
	public UISprite RewardFinal;
	public UILabel lbConnection;

	public GameObject premioTorneo;

	//Imagenes para el mensaje de aceptar torneo
	public GameObject objBotella, objBotellaRoja, objLevelUp, objPower, btComprar, btAtras;

	//imagenes invitaciones
	public GameObject btAceptarInvitacion;
	public GameObject btConnectGP;
	/// <summary>
	/// Awake fills the power, coin and team-name labels before any Start runs.
	/// </summary>
	void Awake(){
		UpdateGUI();
		SetNuevoNombreEquipo();
	}

	/// <summary>
	/// GUIMenuLogic is optional: when none is found, the call is skipped.
	/// </summary>
	void Start(){
		GUIMenuLogic menuScript = Manager.FindObjectOfType<GUIMenuLogic>();
		if(menuScript)
			menuScript.InicializarObjetos();
	}

	void Update(){
		//Si quieres añadir mas escenas cuando se presiona atras, deben añadirse aqui.
		//Usamos KeyCode para capturar ESC en ambas plataformas
		if (Input.GetKeyDown(KeyCode.Escape)){
			// After a panel is hidden, tipoPanel resets to nothing, so a second press does
			// nothing; both branches clear Manager.esTienda.
			switch (tipoPanel){
				case panelActual.esTienda:
					HidePanelTienda();
					tipoPanel = panelActual.nothing;
					Singleton<Manager>.Instance.esTienda = false;
					break;

				case panelActual.esDaily:
					HideDailyRewards();
					tipoPanel = panelActual.nothing;
					Singleton<Manager>.Instance.esTienda = false;
					break;

				case panelActual.nothing:
					break;
			}
		}
	}

	public panelActual tipoPanel;

	public void HidePanelCambiarNombre(){
		NGUITools.SetActive(panelCambiarNombre, false);
	}

	public void ShowPanelCambiarNombre(){
		NGUITools.SetActive(panelCambiarNombre, true);
	}

	/// <summary>
	/// Only a player with a saved "NombreEquipo" key sees the paid panel, prefilled with the
	/// current name; otherwise the free first-time panel opens.
	/// </summary>
	public void ShowPanelBuyName(){
		if(PlayerPrefs.HasKey("NombreEquipo")){
			lbinputcomprarnombre.text = PlayerPrefs.GetString("NombreEquipo"); 
			NGUITools.SetActive(panelComprarNombre, true);
		}
		else{
			ShowPanelCambiarNombre();
		}
	}

	public void HidePanelBuyName(){
		NGUITools.SetActive(panelComprarNombre, false);
	}

	public void ComprarNombreEquipo(){
		// Affordability is read from the coin label, which UpdateGUI and UpdateMoneda keep set to
		// objetoplayer.monedas. For example, with 25 coins, 25 >= 20 passes and the rename leaves
		// 5.
		if (int.Parse(lbMonedas.text) >=  precio_cambiar_nombre) {
			// Entering the current name again closes the panel without charging.
			if(Singleton<Manager>.Instance.nombreequipo != lbinputcomprarnombre.text){
				Singleton<Manager>.Instance.nombreequipo = lbinputcomprarnombre.text;
				SetNuevoNombreEquipo();
				GameObject.Find(GAME_OBJECT_NAME).GetComponent<GUIHeaderLogic>().MostrarVentanaMensaje("compra_realizada");
				UpdateMoneda(precio_cambiar_nombre, false);
				UpdateGUI();
				// Saving under "NombreEquipo" is what makes later ShowPanelBuyName calls open the
				// paid panel.
				PlayerPrefs.SetString("NombreEquipo", Singleton<Manager>.Instance.nombreequipo);
				HidePanelBuyName();
			}
			else{
				HidePanelBuyName();
			}
		} 
		else {
			// Without enough coins the store opens and is recorded in tipoPanel so Escape can
			// close it; Enlazar then fills the store's price labels.
			tipoPanel = panelActual.esTienda;
			Singleton<Manager>.Instance.esTienda = true;
			Singleton<Manager>.Instance.PlaySound ("058 Carta (Aparecer)");
			ShowPanelTienda();
			GameObject.Find("StoreSoccerKit").GetComponent<SoccerHeroesStoreKit>().Enlazar();
		}
	}
	/// <summary>
	/// Free rename from the first-time panel: no coins are checked or spent, but the name is saved
	/// just as in a paid rename.
	/// </summary>
	public void CambiarNombreEquipo(){
		Singleton<Manager>.Instance.nombreequipo = lbinputnombre.text;
		HidePanelCambiarNombre();
		SetNuevoNombreEquipo();
		PlayerPrefs.SetString("NombreEquipo", Singleton<Manager>.Instance.nombreequipo);
	}

	public void SetNuevoNombreEquipo(){
		lbnombre.text = Singleton<Manager>.Instance.nombreequipo;
	}

	public void ShowPanelTienda(){
		NGUITools.SetActive(panelTienda.gameObject, true);
	}

	public void HidePanelTienda(){
		NGUITools.SetActive(panelTienda.gameObject, false);
	}

	public void HideRegaloEntregado(){
		NGUITools.SetActive(panelRegaloEntregado.gameObject, false);
	}

	/// <summary>
	/// keyTexto is the localization key set on the first child's UILocalize, and it also picks the
	/// extra images and buttons. Each optional object is switched on or off on every call, so
	/// nothing from an earlier message stays visible.
	/// </summary>
	public void MostrarVentanaMensaje(string keyTexto, bool torneos = false){
		panelMessageWindow.transform.GetChild(0).GetComponent<UILocalize>().key = keyTexto;
		NGUITools.SetActive(panelMessageWindow, true);

		if(keyTexto == "windowexperience" || keyTexto == "windowbluebottle"){
			NGUITools.SetActive(objBotella, true);
		}else{
			NGUITools.SetActive(objBotella, false);
		}

		if(keyTexto == "windowredbottle"){
			NGUITools.SetActive(objBotellaRoja, true);
		}else{
			NGUITools.SetActive(objBotellaRoja, false);
		}

		if(keyTexto == "windowloser"){
			NGUITools.SetActive(objLevelUp, true);
		}else{
			NGUITools.SetActive(objLevelUp, false);
		}
		if(keyTexto == "notificacion_nuevo_partido"){
			NGUITools.SetActive(btAceptarInvitacion, true);
		}else{
			NGUITools.SetActive(btAceptarInvitacion, false);
		}

		if(keyTexto == "windowpower"){
			NGUITools.SetActive(objPower, true);
			NGUITools.SetActive(btAtras, true);
			NGUITools.SetActive(btComprar, true);
		}else{
			NGUITools.SetActive(objPower, false);
			NGUITools.SetActive(btAtras, false);
			NGUITools.SetActive(btComprar, false);
		}

		// The prize label takes premio from the tournament whose idTorneo equals
		// Manager.torneoRegalo; if none match, the label keeps its previous text.
		if(torneos){
			NGUITools.SetActive(premioTorneo, true);
			foreach (Torneo Torneo in Singleton<Manager>.Instance.torneos) {
				if(Torneo.idTorneo == (int)Singleton<Manager>.Instance.torneoRegalo){

					premioTorneo.transform.GetChild(0).GetComponent<UILabel>().text = Torneo.premio.ToString();
				}
			}
		}
	}

	public void HideDailyRewards(){
		NGUITools.SetActive(panelDailyRewards, false);
	}

	/// <summary>
	/// If the reward was already claimed, the gift stops looping, shows its still sprite and the
	/// "RewardCheck" mark. Otherwise an analytics event records the day number.
	/// </summary>
	public void ShowDailyRewards(){
		NGUITools.SetActive(panelDailyRewards, true);
		lbDay.text = string.Empty + Localization.Get("day") + " " + Singleton<DailyManager>.Instance.dailyReward.idDaily;
		if(Singleton<DailyManager>.Instance.hayRecompensa==false){
			reward.GetComponent<UISpriteAnimation>().loop = false;
			reward.GetComponent<UISprite>().spriteName = "regaloQuieto_01";
			GameObject.Find("RewardCheck").GetComponent<UISprite>().enabled = true;
		}
		else{
			string nombreEvento = "Numero dia recompensa diaria";
			Dictionary<string, object> parametros = new Dictionary<string, object>();
			parametros.Add("Nº Dia :", Singleton<DailyManager>.Instance.dailyReward.idDaily);
			Analytics.CustomEvent(nombreEvento , parametros);
		}
	}

	public void HideMessageWindowPanel(){
		NGUITools.SetActive(panelMessageWindow, false);
	}

	/// <summary>
	/// Adds PoderRecibido to objetoplayer's power when positivo is true and subtracts it otherwise.
	/// The new total goes to the label and to ActualizarPlayerPrefPoder; for example, 100 with (30,
	/// false) gives 70.
	/// </summary>
	public void UpdatePoder(int PoderRecibido, bool positivo){
		ObjetoPlayerPref jugador_temp = Singleton<Manager>.Instance.objetoplayer;
		Debug.Log("Debe añadirme " + PoderRecibido);
		if(positivo){
			jugador_temp.poder += PoderRecibido;
		}else{
			jugador_temp.poder -= PoderRecibido;
		}
		lbPoder.text = jugador_temp.poder.ToString();
		Singleton<Manager>.Instance.ActualizarPlayerPrefPoder(jugador_temp.poder);
	}

	/// <summary>
	/// Works like UpdatePoder but on coins; ComprarNombreEquipo passes (20, false), so 50 coins
	/// become 30.
	/// </summary>
	public void UpdateMoneda(int MonedasRecibidas, bool positivo){
		Debug.Log("Debe añadirme " + MonedasRecibidas);
		ObjetoPlayerPref jugador_temp = Singleton<Manager>.Instance.objetoplayer;
		if(positivo){
			jugador_temp.monedas += MonedasRecibidas;
		}else{
			jugador_temp.monedas -= MonedasRecibidas;
		}
		lbMonedas.text = jugador_temp.monedas.ToString();
		Singleton<Manager>.Instance.ActualizarPlayerPrefMonedas(jugador_temp.monedas);
	}

	public void UpdateGUI(){
		lbPoder.text = Singleton<Manager>.Instance.objetoplayer.poder.ToString();
		lbMonedas.text = Singleton<Manager>.Instance.objetoplayer.monedas.ToString();
	}

	/// <summary>
	/// hayRecompensa is cleared at once, so a later ShowDailyRewards shows the reward as claimed.
	/// </summary>
	public void RegalarDaily(){
		reward.GetComponent<UISpriteAnimation>().namePrefix = "regaloAbre_";
		reward.GetComponent<UISpriteAnimation>().loop = false;
		Singleton<DailyManager>.Instance.hayRecompensa = false;
		StartCoroutine(TerminarAnimacionRegalo());


	}


	/// <summary>
	/// Waits 0.5 s for the opening frames, then shows the delivered panel. It needs scene objects
	/// named "lbPower", "lbCoins" and "RewardCheck".
	/// </summary>
	IEnumerator TerminarAnimacionRegalo(){
		yield return new WaitForSeconds(0.5f);
		UILabel labelPoder = GameObject.Find("lbPower").GetComponent<UILabel>();
		UILabel labelMonedas = GameObject.Find("lbCoins").GetComponent<UILabel>();

		int cantidadPremio = Singleton<DailyManager>.Instance.dailyReward.cantidadReward;
		string tipoPremio = Singleton<DailyManager>.Instance.dailyReward.tipoReward; 

		NGUITools.SetActive(panelRegaloEntregado, true);
		lbRewardFinal.text = cantidadPremio + "";
		RewardFinal.spriteName = tipoPremio;
		reward.GetComponent<UISprite>().spriteName = "regaloQuieto_01";
		GameObject.Find("RewardCheck").GetComponent<UISprite>().enabled = true;

		// tipoPremio both names the reward sprite and chooses what is credited. Each branch sizes
		// the sprite and passes the new total to Manager; for example, "moneda" with 50 on 120
		// coins shows 170. "jugador" only displays the reward.
		switch(tipoPremio){
			case "moneda":
				int monedas = Singleton<Manager>.Instance.objetoplayer.monedas;
				monedas += cantidadPremio;
				labelMonedas.text = monedas + "";
				RewardFinal.SetDimensions(83, 83);
				Singleton<Manager>.Instance.ActualizarPlayerPrefMonedas(monedas);
				break;
			case "poder":
				int poder = Singleton<Manager>.Instance.objetoplayer.poder;
				poder += cantidadPremio;
				labelPoder.text = poder + "";
				RewardFinal.SetDimensions(83, 80);
				Singleton<Manager>.Instance.ActualizarPlayerPrefPoder(poder);
				break;
			case "botellaazul":
				RewardFinal.SetDimensions(83, 124);
				Singleton<Manager>.Instance.objetoplayer.botellasazules += cantidadPremio;
				Singleton<Manager>.Instance.ActualizarPlayerPrefBotellaAzul(Singleton<Manager>.Instance.objetoplayer.botellasazules);
				break;
			case "botellaroja":
				RewardFinal.SetDimensions(83, 124);
				Singleton<Manager>.Instance.objetoplayer.botellasrojas += cantidadPremio;
				Singleton<Manager>.Instance.ActualizarPlayerPrefBotellaRoja(Singleton<Manager>.Instance.objetoplayer.botellasrojas);
				break;
			case "jugador":
				break;



		}
	}

	/// <summary>
	/// An empty key leaves the label text alone and only toggles visibility. For
	/// "buscando_partida", the localized text is a format string that takes param.
	/// </summary>
	public void ActivarDesactivarPanelConnection(bool Activo, string _key, string param = ""){
		if(_key != string.Empty){
			string textoMostrado = Localization.Get(_key);
			if(_key == "buscando_partida"){
				textoMostrado = string.Format(textoMostrado, param);
			}
			lbConnection.text = textoMostrado;
		}
				
		NGUITools.SetActive(panelConnection, Activo);
	}
}
