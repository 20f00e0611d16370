/*
 * Runs a click on this object through the action chosen in the inspector's function field. Most
 * actions play a sound and then call the GUIMenuLogic found at Start or the
 * Google_Play_Games_Manager singleton. The switch covers most values, and four more are checked by
 * separate ifs after it. Pending-panel buttons carry an invitation or a match assigned elsewhere
 * and launch whichever one is set.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using GooglePlayGames.BasicApi.Multiplayer;

public class MenuButton : MonoBehaviour
{	
	/// <summary>
	/// Values are matched by name, never by number, so new entries can go anywhere; HideInitPanel
	/// and ShowPublicidad do nothing when pressed, and InviteFacebook, HideNotificacionesOnline and
	/// HidePendingMatches have no case.
	/// </summary>
	public enum MenuButtonFunction{HideInitPanel, ShowTorneos, ShowMenu, ShowMapa, ShowVentana, HideVentana, GoToMatch, ShowEventos, ShowTorneosBack, ShowPublicidad, ShowCredits, HideCredits, TouchSound, InviteFacebook, HideRanking, GoToManageTeam, GoToOnlineMatch, NewMatchFriend, ShowOnlineFromInit, ShowFinishedMatches, HideFinishedMatches, AcceptInvitation, HideNotificacionesOnline, ShowPendingMatches, HidePendingMatches, launchFromPendingPanel, RankingGooglePlay, ConnectGP, NewQuickMatch} //29
	
	private GUIMenuLogic guiLogic;
	
	public MenuButtonFunction function;

	[HideInInspector]
	public Invitation invitationInPendingPanel; //Usado sólo desde el PendingPanel y se setea desde MenuLogic cuando se crea (nuevo o recuperado). Sino es null.
	[HideInInspector]
	public TurnBasedMatch matchInPendingPanel; //Usado sólo desde el PendingPanel y se setea desde MenuLogic cuando se crea (nuevo o recuperado). Sino es null.
					
	void Start()
	{
		// Looked up once, so the GUIMenuLogic must already be in the scene. Every case that uses
		// guiLogic depends on this lookup.
		guiLogic = FindObjectOfType(typeof(GUIMenuLogic)) as GUIMenuLogic;
	}
	//---------------------------------------------------------------------------------------------------------------
	void OnClick()
	{
		switch(function)
		{
			case MenuButtonFunction.HideInitPanel:
				break;
			case MenuButtonFunction.ShowTorneos:
				Manager.Instance.PlaySound("063 Evento");
				Manager.Instance.esOnline = false;
				guiLogic.ShowPanelTorneos();
				break;
			case MenuButtonFunction.ShowTorneosBack:
				Manager.Instance.PlaySound("052 Cancelar");
				guiLogic.ShowPanelTorneos();
				break;
			case MenuButtonFunction.ShowMenu:
				Manager.Instance.PlaySound("052 Cancelar");
				Manager.Instance.esOnline = false;
				guiLogic.ShowMenu();
				break;
			case MenuButtonFunction.ShowMapa:
				Manager.Instance.PlaySound("043 Clic");
				// The button's GameObject name must parse as an integer; it is passed on as the
				// index.
				guiLogic.ShowPanelMapa(int.Parse (gameObject.name));
				break;	
			case MenuButtonFunction.ShowVentana:
				guiLogic.ShowPanelVentana(int.Parse (gameObject.name));
				// The window is shown before torneoActual is set to the same parsed number.
				guiLogic.torneoActual = int.Parse (gameObject.name);
				break;
			case MenuButtonFunction.HideVentana:
				Manager.Instance.PlaySound("052 Cancelar");
				// Each of the two panels is checked on its own, so one click can close both.
				// Before the notifications panel hides, StorageId(false) is called.
				if(guiLogic.panelVentana.gameObject.activeSelf == true)
				{
					guiLogic.HidePanelVentana();
				}
				if(guiLogic.panelNotificacionesOnline.gameObject.activeSelf == true)
				{
					Google_Play_Games_Manager.Instance.StorageId(false);
					guiLogic.HidePanelNotificacionesOnline();
				}
				break;
			case MenuButtonFunction.GoToMatch:
				Manager.Instance.PlaySound("063 Evento");
				guiLogic.GoToMatch();
				break;
			case MenuButtonFunction.ShowEventos:
				Manager.Instance.PlaySound("063 Evento");
				guiLogic.ShowEventos();
				break;
			case MenuButtonFunction.ShowPublicidad:
				break;
			case MenuButtonFunction.ShowCredits:
				guiLogic.ShowCredits();
				break;
			case MenuButtonFunction.HideCredits:
				Manager.Instance.PlaySound("052 Cancelar");
				guiLogic.HideCredits();
				break;
			case MenuButtonFunction.HideRanking:
				Manager.Instance.PlaySound("052 Cancelar");
				// Hides the button's grandparent, so the button must sit two levels below the
				// panel it closes.
				transform.parent.parent.gameObject.SetActive(false);
				break;
			case MenuButtonFunction.TouchSound:
				Manager.Instance.PlaySound("052 Cancelar");
				// GetInt returns 0 when the key is unset, and 0 means sound on. A click sets
				// AudioMusic and AudioFx to volume 0, swaps the icon and stores 1. The next click
				// restores volume 1 and stores 0.
				int sonido = PlayerPrefs.GetInt("sonido");
				if(sonido == 0)
				{
					GameObject.Find("AudioMusic").GetComponent<AudioSource>().volume = 0;
					GameObject.Find("AudioFx").GetComponent<AudioSource>().volume = 0;
					GetComponent<UISprite>().spriteName = "Interfaz_G_boton_sonido02";
					PlayerPrefs.SetInt("sonido", 1);
				}
				else
				{
					GameObject.Find("AudioMusic").GetComponent<AudioSource>().volume = 1;
					GameObject.Find("AudioFx").GetComponent<AudioSource>().volume = 1;
					GetComponent<UISprite>().spriteName = "Interfaz_G_boton_sonido01";
					PlayerPrefs.SetInt("sonido", 0);
				}
				break;
			case MenuButtonFunction.GoToManageTeam:
				Manager.Instance.PlaySound("063 Evento");
				// These three cases each call a method whose name differs from the case's own
				// name: GoToOnlineMatch, NewMatchFriend and NewMatch.
				guiLogic.GoToOnlineMatch();
				break;
			case MenuButtonFunction.GoToOnlineMatch:
				Manager.Instance.PlaySound("063 Evento");
				Google_Play_Games_Manager.Instance.NewMatchFriend();
				break;
			case MenuButtonFunction.NewMatchFriend:
				Manager.Instance.PlaySound("063 Evento");
				Google_Play_Games_Manager.Instance.NewMatch();
				break;
			case MenuButtonFunction.NewQuickMatch:
				Manager.Instance.PlaySound("063 Evento");
				Google_Play_Games_Manager.Instance.QuickMatch();
				break;
			case MenuButtonFunction.ShowOnlineFromInit:
				Manager.Instance.PlaySound("063 Evento");
				guiLogic.HidePanelInicio();
				guiLogic.ShowPanelTorneos();
				guiLogic.ShowEventos();
				break;
			case MenuButtonFunction.HideFinishedMatches:
				Manager.Instance.PlaySound("063 Evento");
				guiLogic.HidePanelFinishedMatches();
				guiLogic.HidePanelPendingMatches();
				break;
			case MenuButtonFunction.ShowFinishedMatches:
				Manager.Instance.PlaySound("063 Evento");
				// The coroutine runs on this button, so deactivating the button's GameObject stops
				// it.
				StartCoroutine(Google_Play_Games_Manager.Instance.GetFinishedMatches(guiLogic.finishedMatches));
				break;
			case MenuButtonFunction.AcceptInvitation:
				Google_Play_Games_Manager.Instance.AcceptInvitation();
				break;
		}	
		// These values are handled outside the switch, after it has finished.
		if(function == MenuButtonFunction.ShowPendingMatches)
		{
			Manager.Instance.PlaySound("063 Evento");
			StartCoroutine(Google_Play_Games_Manager.Instance.GetMatchesPending());
		}
		if(function == MenuButtonFunction.launchFromPendingPanel)
		{
			Manager.Instance.PlaySound("063 Evento");
			// An invitation takes precedence over a match. If neither is set, the click only plays
			// the sound.
			if(invitationInPendingPanel != null)
			{
				Google_Play_Games_Manager.Instance.AcceptInvitationFromPendingPanel(invitationInPendingPanel);
			}
			else if(matchInPendingPanel != null)
			{
				Google_Play_Games_Manager.Instance.AcceptMatchFromPendingPanel(matchInPendingPanel);
			}
		}
		if(function == MenuButtonFunction.RankingGooglePlay)
		{
			// These two calls play no sound, unlike most actions above.
			Google_Play_Games_Manager.Instance.ShowLeaderboard();
		}
		if(function == MenuButtonFunction.ConnectGP)
		{
			Google_Play_Games_Manager.Instance.Autentificar();
		}
	}
}
