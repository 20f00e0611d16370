/*
 * Turns a header button press into one action. Each instance is set to one HeaderButtonFunction
 * value. Start finds the header logic, Google Play, rewarded-video and store components by scene
 * object name, and OnClick switches on that value to call them or the Manager and DailyManager
 * singletons.
 */
using UnityEngine;

public class GUIHeaderButton : MonoBehaviour {


	/// <summary>
	/// Public, but Start replaces it with the component on the object named GUIHeaderLogic, so an
	/// Inspector assignment does not survive Start.
	/// </summary>
	public  GUIHeaderLogic logic;
	public enum HeaderButtonFunction 
	{
		ShowTienda,
		HideTienda,
		RestorePurchases,
		HideMessageWindowPanel,
		ShowDailyRewards,
		HideDailyRewards,
		RegalarDaily,
		HideRegaloEntregado,
		LoginGooglePlay,
		RankingGooglePlay,
		QuitarPanelRanking,
		InviteFacebook,
		RVEnergy,
		RVMonedas,
		CambiarNombreEquipo,
		CerrarCambioNombre,
		ComprarNombreEquipo,
		CerrarComprarNombre,
		ShowComprarNombre,
		LogOutGooglePlay
	}

	/// <summary>
	/// The single action this button performs; values with no case below make the click do nothing.
	/// </summary>
	public HeaderButtonFunction function;

	private VideoManager videomanager;
	private SoccerHeroesStoreKit storemanager;
	private Google_Play_Games_Manager scriptgoogleplay;



	void Start()
	{	
		// GameObject.Find returns null when no active object has the name, so each lookup throws
		// at GetComponent if its object is missing or inactive.
		logic = GameObject.Find("GUIHeaderLogic").GetComponent<GUIHeaderLogic> ();


		scriptgoogleplay = GameObject.Find ("Manager").GetComponent<Google_Play_Games_Manager> ();
		videomanager = GameObject.Find ("VideoManagerinGame").GetComponent<VideoManager> ();
		storemanager = GameObject.Find ("StoreSoccerKit").GetComponent<SoccerHeroesStoreKit> ();
	}

	void OnClick()
	{
		switch(function)
		{
		case HeaderButtonFunction.ShowTienda:
			// The panel type and the esTienda flag are set before the store panel is shown and
			// linked through Enlazar.
			logic.tipoPanel = GUIHeaderLogic.panelActual.esTienda;
			logic.HideMessageWindowPanel();
			Manager.Instance.esTienda = true;
			Manager.Instance.PlaySound("058 Carta (Aparecer)");
			logic.ShowPanelTienda();
			storemanager.Enlazar();
			break;
		case HeaderButtonFunction.ShowComprarNombre:
			logic.ShowPanelBuyName();
			break;
		case HeaderButtonFunction.ComprarNombreEquipo:
			logic.ComprarNombreEquipo();
			break;
		case HeaderButtonFunction.CerrarComprarNombre:
			logic.HidePanelBuyName();
			break;
		case HeaderButtonFunction.CambiarNombreEquipo:
			logic.CambiarNombreEquipo();
			break;
		case HeaderButtonFunction.CerrarCambioNombre:
			logic.HidePanelCambiarNombre();
			break;
		case HeaderButtonFunction.HideTienda:
			Manager.Instance.PlaySound("058 Carta (Aparecer)");
			logic.HidePanelTienda();
			break;
		case HeaderButtonFunction.RestorePurchases:
			break;
		case HeaderButtonFunction.HideMessageWindowPanel:
			Manager.Instance.esEmpateDerrota = false;
			logic.HideMessageWindowPanel();
			break;
		case HeaderButtonFunction.ShowDailyRewards:
			logic.tipoPanel = GUIHeaderLogic.panelActual.esDaily;
			Manager.Instance.esTienda = true;
			logic.ShowDailyRewards();
			break;
		case HeaderButtonFunction.HideDailyRewards:
			logic.HideDailyRewards();
			break;
		case HeaderButtonFunction.RegalarDaily:
			// Without a pending reward the click is ignored.
			if (DailyManager.Instance.hayRecompensa)
				logic.RegalarDaily ();
			break;
		case HeaderButtonFunction.RankingGooglePlay:
				scriptgoogleplay.ShowLeaderboard();
			break;
		case HeaderButtonFunction.LoginGooglePlay:
			scriptgoogleplay.Autentificar();
			break;
		case HeaderButtonFunction.HideRegaloEntregado:	
			logic.HideRegaloEntregado();
			break;
		case HeaderButtonFunction.RVMonedas:
			// The coroutine runs on this button, so Unity stops it if this GameObject is
			// deactivated or destroyed first.
			StartCoroutine(videomanager.ShowRewardedVideo("Coins"));
			break;
		case HeaderButtonFunction.RVEnergy:
			StartCoroutine(videomanager.ShowRewardedVideo("Energy"));
			break;
		case HeaderButtonFunction.LogOutGooglePlay:
			scriptgoogleplay.LogOut();
			break;
			}
		}
	}
