/*
 * Runs the main menu of a Unity game on NGUI panels. It switches between the start, tournament,
 * map, match-window, credits and online panels, and records the visible one in tipoPanel, which
 * Update reads to decide where Escape leads. It builds tournament and match buttons from lists
 * held by the Manager singleton, and writes the chosen match into Manager before loading a scene.
 * For online play it turns the ranking position into a tier and stores the reward, power and rank
 * values in Manager and Google_Play_Games_Manager. Sound on or off is read from PlayerPrefs in
 * Awake.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class GUIMenuLogic : MonoBehaviour
{
	// Fields
	public UIPanel panelPartidosFinalizados;

	public UIPanel panelPartidosPendientes;

	public UIPanel PanelConnectGooglePlay;

	public GameObject yourScore;

	public UIPanel panelInicio;

	public UIPanel panelTorneos;

	public UIPanel panelMapa;

	public UIPanel panelVentana;

	public UIPanel panelCreditos;

	public UIPanel panelWait;

	public UISprite spEscudoVentana;

	public UIGrid grid;

	public UIGrid gridonline;

	public UILabel lbscore;

	/// <summary>
	/// Connector line created with the first map element in UpdatePartidos and destroyed at the
	/// start of the next rebuild, so only one exists at a time.
	/// </summary>
	private GameObject spWhiteLine;

	private bool lineaBlanca;

	public GameObject elementoTorneo;

	public GameObject elementoTorneoOnline;

	public GameObject elementoplayerpref;

	/// <summary>
	/// Set by ShowPanelVentana from its own RecuperarEquipo call, separate from
	/// Manager.equipoActual, and read there to choose how the reward is shown.
	/// </summary>
	private Equipo equipoJugador;

	public UILabel LabelPoder;

	public UILabel LabelMonedas;

	protected const int CONST_CANTIDAD_DIFICULTAD = 8;

	public GameObject torneos;

	public GameObject eventos;

	public int torneoActual = 0;

	public GameObject elementoImparMapaPrefab;

	public GameObject elementoParMapaPrefab;

	public UIGrid parentElementosMapa;

	public GameObject whiteLinePrefab;

	/// <summary>
	/// Count of tournaments with bloqueado == 0, set by InicializarObjetos. A tournament or match
	/// is highlighted only when its id matches this count; InicializarObjetosOnline resets it to 0.
	/// </summary>
	public int ultimoTorneoActivo;

	public UILabel nombreEquipo;

	public UILabel lbPuntuacionGlobal;

	/// <summary>
	/// Copied from CargarBBDD.dbAbierta each time the component is enabled.
	/// </summary>
	private bool BaseAbierta = false;

	public UILabel lbReward;

	public UISprite spReward;

	public UISprite spRewardTick;

	public UISprite spCara;

	public MenuButton buttonBack;

	public UISprite spSonido;

	/// <summary>
	/// The panel currently in front. Every Show/Hide method that changes panels updates it, and
	/// Update's Escape handling branches on it.
	/// </summary>
	public panelActual tipoPanel;

	public UILabel lbCurrentRanking;

	public GameObject lbCurrentRange;

	public bool esTienda = false;

	public GameObject[] btnAttention;
	public UISprite spRank;
	public UISprite spRewardOnline1;
	public UISprite spRewardOnline2;
	public UILabel lbReward1;
	public UILabel lbReward2;
	public GameObject btTotalMatchesPending;
	public UILabel lbTotalMatchesPending;
	public GameObject[] pendingMatches;
	public GameObject[] finishedMatches;
	public GameObject panelNotificacionesOnline;
	public UILabel lbDisplayName;
	public UITexture picOpponent;
	public UILabel lbIdaVuelta;
	public UILabel lbHeaderOnline;
	public UILabel lbRewardPoderOnline;
	public UILabel lbRewardGeneralOnline;
	public UISprite spRewardOnline;
	public UILabel lbBotonJugarOnlineNotificacion;
	/// <summary>
	/// Set by MostrarNotificacionOnline from the notification key it is given.
	/// </summary>
	private tipoOnlineEnum tipoOnline;

	// Enums
	public enum panelActual
	{
		/// <summary>
		/// Update's Escape switch has no case for esDaily or esNotificacionesOnline, so Escape does
		/// nothing while either is current.
		/// </summary>
		esPanelTorneo,
		esPanelMapa,
		esPanelMenu,
		esPanelVentana,
		esCreditos,
		esTienda,
		esDaily,
		esNotificacionesOnline,
		esPartidosFinalizadosOnline,
		esOnline
	}

	private enum tipoOnlineEnum {
		/// <summary>
		/// New match notification.
		/// </summary>
		IDA,
		/// <summary>
		/// Your-turn notification.
		/// </summary>
		VUELTA,
		/// <summary>
		/// Finished-turn notification, the only one that hides the reward background.
		/// </summary>
		FINALIZADO
	}

	private void OnEnable()
	{
		this.BaseAbierta = Singleton<CargarBBDD>.Instance.dbAbierta;
	}

	private void Start()
	{
		Singleton<Manager>.Instance.PlaySoundOnPlayList("Main Menu");
	}


	// Methods
	private void Awake()
	{
		// A missing "sonido" key counts as sound on: 0 is stored and the on sprite is shown, but
		// the audio volumes are left untouched. A stored 0 sets both sources to full volume, and
		// any other value mutes them. The sources are looked up by the object names AudioMusic and
		// AudioFx.
		if (!PlayerPrefs.HasKey("sonido"))
		{
			this.spSonido.spriteName = "Interfaz_G_boton_sonido01";
			PlayerPrefs.SetInt("sonido", 0);
		}
		else
		{
			int sonido = PlayerPrefs.GetInt("sonido");

			if (sonido == 0)
			{
				this.spSonido.spriteName = "Interfaz_G_boton_sonido01";
				GameObject.Find("AudioMusic").GetComponent<AudioSource>().volume = 1f;
				GameObject.Find("AudioFx").GetComponent<AudioSource>().volume = 1f;
			}
			else
			{
				this.spSonido.spriteName = "Interfaz_G_boton_sonido02";
				GameObject.Find("AudioMusic").GetComponent<AudioSource>().volume = 0f;
				GameObject.Find("AudioFx").GetComponent<AudioSource>().volume = 0f;
			}
		}
	}

	public void InicializarObjetosOnline()
	{
		HideAttention();

		ultimoTorneoActivo = 0;
		buttonBack.function = MenuButton.MenuButtonFunction.ShowMenu;
		tipoPanel = panelActual.esPartidosFinalizadosOnline;

		// The localized text is used as a format string with {0} as position and {1} as total.
		// "{0:n0}" adds group separators under the current culture, so 12345 becomes "12,345" in
		// English.
		var rangoTran = Localization.Get("posicion_ranking");
		var total = string.Format("{0:n0}", Singleton<Manager>.Instance.gpgm.TotalJugadoresRankingOnline);
		var posi = string.Format("{0:n0}", Singleton<Manager>.Instance.gpgm.PosicionEnRankingOnline);
		rangoTran = string.Format(rangoTran, posi, total);
		lbCurrentRanking.text = rangoTran;

		// Tiers are tested from worst to best against thresholds from CalcularRangoJugadores(80,
		// 70, 50, 25, 5). The first branch also catches any ScoreOnline from 0 to 9, whatever the
		// position, so a player ranked first with ScoreOnline 7 still gets amateur: 25 coins and
		// power 1200. If no branch matches, the Manager, rango and sprite values keep whatever
		// they held before.
		if ((int)Singleton<Manager>.Instance.gpgm.PosicionEnRankingOnline > Singleton<Manager>.Instance.gpgm.CalcularRangoJugadores(80) || (Singleton<Manager>.Instance.ScoreOnline >= 0 && Singleton<Manager>.Instance.ScoreOnline < 10))
		{
			lbCurrentRange.GetComponent<UILocalize>().key = "amateur";
			lbCurrentRange.GetComponent<UIWidget>().color = Color.white;
			spRank.spriteName = "icono_Amateur";
			Singleton<Google_Play_Games_Manager>.Instance.rango = 6;
			Singleton<Manager>.Instance.division = 25;
			Singleton<Manager>.Instance.equipoActual.cantidadPremio = 25;
			Singleton<Manager>.Instance.equipoActual.premio = "moneda";
			spRewardOnline1.spriteName = "moneda";
			Singleton<Manager>.Instance.equipoActual.poder = 1200;
		}
		else if ((int)Singleton<Manager>.Instance.gpgm.PosicionEnRankingOnline <= Singleton<Manager>.Instance.gpgm.CalcularRangoJugadores(80) 
					&& (int)Singleton<Manager>.Instance.gpgm.PosicionEnRankingOnline > Singleton<Manager>.Instance.gpgm.CalcularRangoJugadores(70))
		{
			lbCurrentRange.GetComponent<UILocalize>().key = "promesa";
			lbCurrentRange.GetComponent<UIWidget>().color = new Color(0.427f, 0.63f, 1f, 1f);
			// Every tier above amateur unlocks one achievement, numbered 10 to 14 from promesa up
			// to heroes; amateur unlocks none.
			Singleton<Manager>.Instance.gpgm.DesbloquearLogro(10);
			Singleton<Manager>.Instance.division = 5;
			Singleton<Google_Play_Games_Manager>.Instance.rango = 5;
			Singleton<Manager>.Instance.equipoActual.cantidadPremio = 5;
			spRank.spriteName = "icono_Rookie";
			Singleton<Manager>.Instance.equipoActual.premio = "botellaazul";
			spRewardOnline1.spriteName = "botellaazul";
			Singleton<Manager>.Instance.equipoActual.poder = 1500;
		}
		else if ((int)Singleton<Manager>.Instance.gpgm.PosicionEnRankingOnline <= Singleton<Manager>.Instance.gpgm.CalcularRangoJugadores(70) 
		         && (int)Singleton<Manager>.Instance.gpgm.PosicionEnRankingOnline > Singleton<Manager>.Instance.gpgm.CalcularRangoJugadores(50))
		{
			lbCurrentRange.GetComponent<UILocalize>().key = "profesional";
			lbCurrentRange.GetComponent<UIWidget>().color = new Color(1f, 0.38f, 0.38f, 1f);
			Singleton<Manager>.Instance.gpgm.DesbloquearLogro(11);
			Singleton<Manager>.Instance.division = 2;
			Singleton<Manager>.Instance.equipoActual.cantidadPremio = 2;
			Singleton<Google_Play_Games_Manager>.Instance.rango = 4;
			Singleton<Manager>.Instance.equipoActual.premio = "botellaroja";
			spRewardOnline1.spriteName = "botellaroja";
			Singleton<Manager>.Instance.equipoActual.poder = 1750;
			spRank.spriteName = "icono_Professional";
		}
		else if ((int)Singleton<Manager>.Instance.gpgm.PosicionEnRankingOnline <= Singleton<Manager>.Instance.gpgm.CalcularRangoJugadores(50) 
		         && (int)Singleton<Manager>.Instance.gpgm.PosicionEnRankingOnline > Singleton<Manager>.Instance.gpgm.CalcularRangoJugadores(25))
		{
			lbCurrentRange.GetComponent<UILocalize>().key = "internacional";
			lbCurrentRange.GetComponent<UIWidget>().color = new Color(1f, 0.575f, 0.26f, 1f);
			spRank.spriteName = "icono_International";
			Singleton<Manager>.Instance.gpgm.DesbloquearLogro(12);
			Singleton<Manager>.Instance.division = 30;
			Singleton<Google_Play_Games_Manager>.Instance.rango = 3;
			Singleton<Manager>.Instance.equipoActual.cantidadPremio = 30;
			Singleton<Manager>.Instance.equipoActual.premio = "moneda";
			spRewardOnline1.spriteName = "moneda";
			Singleton<Manager>.Instance.equipoActual.poder = 2000;
		}
		else if ((int)Singleton<Manager>.Instance.gpgm.PosicionEnRankingOnline <= Singleton<Manager>.Instance.gpgm.CalcularRangoJugadores(25) 
		         && (int)Singleton<Manager>.Instance.gpgm.PosicionEnRankingOnline > Singleton<Manager>.Instance.gpgm.CalcularRangoJugadores(5))
		{
			lbCurrentRange.GetComponent<UILocalize>().key = "leyenda";
			lbCurrentRange.GetComponent<UIWidget>().color = new Color(1f, 0.97f, 0.24f, 1f);
			spRank.spriteName = "icono_Legend";
			Singleton<Manager>.Instance.gpgm.DesbloquearLogro(13);
			Singleton<Manager>.Instance.division = 50;
			Singleton<Google_Play_Games_Manager>.Instance.rango = 2;
			Singleton<Manager>.Instance.equipoActual.cantidadPremio = 50;
			Singleton<Manager>.Instance.equipoActual.premio = "moneda";
			spRewardOnline1.spriteName = "moneda";
			Singleton<Manager>.Instance.equipoActual.poder = 2250;
		}
		else if ((int)Singleton<Manager>.Instance.gpgm.PosicionEnRankingOnline <= Singleton<Manager>.Instance.gpgm.CalcularRangoJugadores(5))
		{
			lbCurrentRange.GetComponent<UILocalize>().key = "heroes";
			lbCurrentRange.GetComponent<UIWidget>().color = new Color(0.647f, 1f, 0.192f, 1f);
			spRank.spriteName = "icono_Heroe";
			Singleton<Manager>.Instance.gpgm.DesbloquearLogro(14);
			Singleton<Manager>.Instance.equipoActual.cantidadPremio = 100;
			Singleton<Manager>.Instance.division = 100;
			Singleton<Google_Play_Games_Manager>.Instance.rango = 1;
			Singleton<Manager>.Instance.equipoActual.premio = "moneda";
			spRewardOnline1.spriteName = "moneda";
			Singleton<Manager>.Instance.equipoActual.poder = 2500;
		}
		
		// The UILocalize component is disabled and then enabled again so that its enable handler
		// runs once more and applies the key that was just set.
		lbCurrentRange.GetComponent<UILocalize>().enabled = false;
		lbCurrentRange.GetComponent<UILocalize>().enabled = true;
		
		spRewardOnline2.spriteName = "poder";
		// lbReward1 shows division, which each tier sets to the same number as cantidadPremio.
		lbReward1.text = Singleton<Manager>.Instance.division.ToString();
		lbReward2.text = Singleton<Manager>.Instance.equipoActual.poder.ToString();
		lbscore.text = Singleton<Manager>.Instance.getScoreOnline().ToString();
	}

	/// <summary>
	/// Coroutine, so it must be started with StartCoroutine. A nonzero cached count is shown at
	/// once; only a count of 0 starts a new check, and the coroutine then waits one frame at a time
	/// until terminaMatchCheck becomes true. The pending-matches button is visible only when the
	/// final count is above 0.
	/// </summary>
	public IEnumerator CheckTotalNotifications(bool botonOnline = false)
	{
		
		if(Singleton<Google_Play_Games_Manager>.Instance.totalInvitacionesYCompletados == 0)
		{
			StartCoroutine(Singleton<Google_Play_Games_Manager>.Instance.CheckNotifications(botonOnline));
			while(!Singleton<Google_Play_Games_Manager>.Instance.terminaMatchCheck)
			{
				yield return null;
			}
		}
		lbTotalMatchesPending.text = Singleton<Google_Play_Games_Manager>.Instance.totalInvitacionesYCompletados.ToString();
		
		if(Singleton<Google_Play_Games_Manager>.Instance.totalInvitacionesYCompletados > 0)
		{
			NGUITools.SetActive(btTotalMatchesPending, true);
		}
		else
		{
			NGUITools.SetActive(btTotalMatchesPending, false);
		}
	
	}
	
	/// <summary>
	/// Shows the online notification panel and sets its texts from one of three keys. Any other key
	/// still opens the panel but leaves the button text, tipoOnline and headers as they were. The
	/// reward labels repeat the tier bands of InicializarObjetosOnline by ranking position alone,
	/// with no ScoreOnline check, and change only UI text, not Manager state.
	/// </summary>
	public void MostrarNotificacionOnline(string keyTexto)
	{
		
		NGUITools.SetActive(panelNotificacionesOnline, true);
		lbDisplayName.text = Singleton<Google_Play_Games_Manager>.Instance.displayNameOpponent;

		if(keyTexto == "notificacion_nuevo_partido")
		{
			lbBotonJugarOnlineNotificacion.GetComponent<UILocalize>().key = "jugar";
			tipoOnline = tipoOnlineEnum.IDA;
			lbIdaVuelta.GetComponent<UILocalize>().key = "ida";
			lbHeaderOnline.GetComponent<UILocalize>().key = "notificacion_nuevo_partido";
			// The reward background is found by object name; it is shown for new-match and
			// your-turn notifications and hidden for finished ones.
			NGUITools.SetActive(GameObject.Find("spRewardBg"), true);
		}
		else if(keyTexto == "notificacion_tu_turno")
		{
			lbBotonJugarOnlineNotificacion.GetComponent<UILocalize>().key = "jugar";
			tipoOnline = tipoOnlineEnum.VUELTA;
			lbIdaVuelta.GetComponent<UILocalize>().key = "vuelta";
			lbHeaderOnline.GetComponent<UILocalize>().key = "notificacion_tu_turno";
			NGUITools.SetActive(GameObject.Find("spRewardBg"), true);
		}
		else if(keyTexto == "notificacion_turno_finalizado")
		{
			lbBotonJugarOnlineNotificacion.GetComponent<UILocalize>().key = "ver_resultado";
			tipoOnline = tipoOnlineEnum.FINALIZADO;
			lbIdaVuelta.GetComponent<UILocalize>().key = "finalizado";
			lbHeaderOnline.GetComponent<UILocalize>().key = "notificacion_turno_finalizado";
			NGUITools.SetActive(GameObject.Find("spRewardBg"), false);
		}
			
		spReward.MakePixelPerfect();
		if((int)Singleton<Manager>.Instance.gpgm.PosicionEnRankingOnline > Singleton<Manager>.Instance.gpgm.CalcularRangoJugadores(80))
		{
			lbRewardGeneralOnline.text = "25";
			spRewardOnline.spriteName = "moneda";
			lbRewardPoderOnline.text = "1200";
		}
		else if((int)Singleton<Manager>.Instance.gpgm.PosicionEnRankingOnline <= Singleton<Manager>.Instance.gpgm.CalcularRangoJugadores(80) 
			&& (int)Singleton<Manager>.Instance.gpgm.PosicionEnRankingOnline > Singleton<Manager>.Instance.gpgm.CalcularRangoJugadores(70))
		{
			lbRewardGeneralOnline.text = "5";
			spRewardOnline.spriteName = "botellaazul";
			lbRewardPoderOnline.text = "1500";
		}
		else if((int)Singleton<Manager>.Instance.gpgm.PosicionEnRankingOnline <= Singleton<Manager>.Instance.gpgm.CalcularRangoJugadores(70) 
			&& (int)Singleton<Manager>.Instance.gpgm.PosicionEnRankingOnline > Singleton<Manager>.Instance.gpgm.CalcularRangoJugadores(50))
		{
			lbRewardGeneralOnline.text = "2";
			spRewardOnline.spriteName = "botellaroja";
			lbRewardPoderOnline.text = "1750";
		}
		else if((int)Singleton<Manager>.Instance.gpgm.PosicionEnRankingOnline <= Singleton<Manager>.Instance.gpgm.CalcularRangoJugadores(50) 
			&& (int)Singleton<Manager>.Instance.gpgm.PosicionEnRankingOnline > Singleton<Manager>.Instance.gpgm.CalcularRangoJugadores(25))
		{
			lbRewardGeneralOnline.text = "30";
			spRewardOnline.spriteName = "moneda";
			lbRewardPoderOnline.text = "2000";
		}
		else if((int)Singleton<Manager>.Instance.gpgm.PosicionEnRankingOnline <= Singleton<Manager>.Instance.gpgm.CalcularRangoJugadores(25) 
			&& (int)Singleton<Manager>.Instance.gpgm.PosicionEnRankingOnline > Singleton<Manager>.Instance.gpgm.CalcularRangoJugadores(5))
		{
			lbRewardGeneralOnline.text = "50";
			spRewardOnline.spriteName = "moneda";
			lbRewardPoderOnline.text = "2250";
		}
		else if((int)Singleton<Manager>.Instance.gpgm.PosicionEnRankingOnline <= Singleton<Manager>.Instance.gpgm.CalcularRangoJugadores(5) )
		{
			lbRewardGeneralOnline.text = "100";
			spRewardOnline.spriteName = "moneda";
			lbRewardPoderOnline.text = "2500";
		}
	}
	
	/// <summary>
	/// Rebuilds the tournament grid. Every tournament gets a button named after its idTorneo, and
	/// the one whose id equals the unlocked count pulses through TweenScale: with tournaments 1 to
	/// 3 unlocked, the count is 3 and element "3" animates.
	/// </summary>
	public void InicializarObjetos()
	{
		// Destroy through NGUITools detaches each child at once, so the loop runs from the last
		// index down and every index stays valid.
		for (int i = this.grid.transform.childCount - 1; i >= 0; i--)
		{
			NGUITools.Destroy(this.grid.transform.GetChild(i).gameObject);
		}

		ultimoTorneoActivo = 0;
		foreach (Torneo current in Singleton<Manager>.Instance.torneos)
		{
			if (current.bloqueado == 0)
			{
				ultimoTorneoActivo++;
			}
		}
		foreach (Torneo torneo in Singleton<Manager>.Instance.torneos)
		{
			GameObject elemento = NGUITools.AddChild(this.grid.gameObject, this.elementoTorneo);
			elemento.name = torneo.idTorneo.ToString();

			if (torneo.idTorneo == ultimoTorneoActivo)
			{
				elemento.GetComponent<TweenScale>().enabled = true;
			}

			// The prefab must keep its UILabel on the first child and a UISprite with a Collider
			// on its root.
			UILabel lbNombre = elemento.transform.GetChild(0).GetComponent<UILabel>();
			lbNombre.text = torneo.nombre;
			UISprite spTorneo = elemento.GetComponent<UISprite>();
			spTorneo.depth = 1;
			if (torneo.bloqueado == 0)
			{
				spTorneo.spriteName = "Torneo_" + torneo.idTorneo;
			}
			else
			{
				// Locked tournaments lose their collider so they cannot be clicked, and use the
				// sprite name with a "B" suffix.
				spTorneo.GetComponent<Collider>().enabled = false;
				spTorneo.spriteName = "Torneo_" + torneo.idTorneo + "B";
			}
		}
	}
	
	/// <summary>
	/// Escape acts as a back button driven by tipoPanel, and is ignored while Manager.esTienda is
	/// set. From the main menu it quits the application. From the finished-online-matches state it
	/// returns to the events view and moves to esOnline, so a second Escape goes back to the menu.
	/// </summary>
	private void Update()
	{

		if (Input.GetKeyDown(KeyCode.Escape) && !Singleton<Manager>.Instance.esTienda)
		{
			switch (tipoPanel)
			{
				case panelActual.esCreditos:
					HideCredits();
					ShowPanelInicio();
					tipoPanel = panelActual.esPanelMenu;
					break;
			
				case panelActual.esPanelMapa:
					HidePanelMapa();
					HidePanelInicio();
					NGUITools.SetActive(panelTorneos.gameObject, true);
					tipoPanel = panelActual.esPanelTorneo;
					break;
			
				case panelActual.esPanelMenu:
					Application.Quit();
					break;
	
				case panelActual.esPanelTorneo:
					HidePanelTorneos();
					ShowPanelInicio();
					tipoPanel = panelActual.esPanelMenu;
					break;
			
				case panelActual.esTienda:
					GameObject.Find("GUIHeaderLogic").GetComponent<GUIHeaderLogic>().HidePanelTienda();
					HidePanelTorneos();
					ShowPanelInicio();
					tipoPanel = panelActual.esPanelMenu;
					break;
					
				case panelActual.esPanelVentana:
					HidePanelVentana();
					NGUITools.SetActive(this.panelMapa.gameObject, true);
					tipoPanel = panelActual.esPanelMapa;
					break;
					
				case panelActual.esOnline:
					HidePanelTorneos();
					ShowPanelInicio();
					tipoPanel = panelActual.esPanelMenu;
					break;
					
				case panelActual.esPartidosFinalizadosOnline:
					ShowEventos();
					tipoPanel = panelActual.esOnline;
					break;
			}
		}
	}

	public void HidePanelWait()
	{
		NGUITools.SetActive(this.panelWait.gameObject, false);
	}

	public void ShowPanelWait()
	{
		NGUITools.SetActive(this.panelWait.gameObject, true);
	}

	public void ShowPanelInicio()
	{
		NGUITools.SetActive(this.panelInicio.gameObject, true);
	}

	public void HidePanelInicio()
	{
		NGUITools.SetActive(this.panelInicio.gameObject, false);
	}

	/// <summary>
	/// Shows the tournament list instead of the events list inside the same tournaments panel,
	/// after hiding the map and start panels.
	/// </summary>
	public void ShowPanelTorneos()
	{
		HidePanelMapa();
		HidePanelInicio();
		tipoPanel = panelActual.esPanelTorneo;
		NGUITools.SetActive(torneos, true);
		NGUITools.SetActive(eventos, false);
		NGUITools.SetActive(this.panelTorneos.gameObject, true);
	}

	public void HidePanelTorneos()
	{
		// The state is reset only when it is still esPanelTorneo, so a caller that already set a
		// new state, as ShowMenu does, keeps it.
		if (tipoPanel == panelActual.esPanelTorneo)
		{
			tipoPanel = panelActual.esPanelMenu;
		}
		NGUITools.SetActive(this.panelTorneos.gameObject, false);
	}

	/// <summary>
	/// Swaps the tournaments panel to its events content. Only when the local user is authenticated
	/// does it compute the online tier, hide the connect, pending and finished panels, and set
	/// Manager.esOnline; otherwise just the two child objects are swapped.
	/// </summary>
	public void ShowEventos()
	{
		NGUITools.SetActive(torneos, false);
		NGUITools.SetActive(eventos, true);
		
		if(Social.localUser.authenticated)
		{
			InicializarObjetosOnline();
			NGUITools.SetActive(PanelConnectGooglePlay.gameObject, false);
			NGUITools.SetActive(panelPartidosPendientes.gameObject, false);
			NGUITools.SetActive(panelPartidosFinalizados.gameObject, false);
			Singleton<Manager>.Instance.esOnline = true;
		}
	}

	public void ShowAttention()
	{
		for (int i = 0; i < btnAttention.Length; i++)
		{
			btnAttention[i].SetActive(true);
		}
	}

	public void HideAttention()
	{
		for (int i = 0; i < btnAttention.Length; i++)
		{
			btnAttention[i].SetActive(false);
		}

		// Only the presence of this key matters; it is written once and never overwritten.
		if(!PlayerPrefs.HasKey("primeraVezMultiplayer"))
		{
			PlayerPrefs.SetInt("primeraVezMultiplayer", 1);	
		}
	}

	#region Command pattern

	/// <summary>
	/// tipoPanel is set before HidePanelTorneos, which therefore sees a state other than
	/// esPanelTorneo and leaves esPanelMenu in place.
	/// </summary>
	public void ShowMenu()
	{
		tipoPanel = panelActual.esPanelMenu;
		HidePanelTorneos();
		ShowPanelInicio();
	}
	#endregion

	#region Panel mapa

	public void HidePanelMapa()
	{
		NGUITools.SetActive(this.panelMapa.gameObject, false);
		// Falls back to the tournament state only if the map was the current panel.
		if (tipoPanel == panelActual.esPanelMapa)
		{
			tipoPanel = panelActual.esPanelTorneo;
		}
	}

	public void ShowPanelMapa(int idTorneo)
	{
		// idTorneoActual only grows: opening an earlier tournament does not lower it.
		if (Singleton<Manager>.Instance.objetoFinPartido.idTorneoActual < idTorneo)
		{
			Singleton<Manager>.Instance.objetoFinPartido.idTorneoActual = idTorneo;
		}

		tipoPanel = panelActual.esPanelMapa;
		int ultimoPartidoActivo = 0;
		int ultimoGanado = 0;
		HidePanelTorneos();
		NGUITools.SetActive(this.panelMapa.gameObject, true);

		// actualIdTorneo is set before the match list is initialized and scanned.
		UpdateTorneoActual(idTorneo);
		Singleton<Manager>.Instance.InitializePartidosParaElTorneoActual();
		foreach (Equipo current in Singleton<Manager>.Instance.partidosDelActualTorneo)
		{
			// Partidos are scanned in list order. ultimoPartidoActivo takes the id before the first
			// match not yet won, and ultimoGanado keeps the id of the last won match seen before that
			// point.
			if (!current.ganado)
			{
				ultimoPartidoActivo = current.idEquipo - 1;
				break;
			}
				ultimoGanado = current.idEquipo;
		}

		// ultimoPartidoActivo is 0 when every match has been won, or when the first unwon match has
		// idEquipo 1. In both cases the last won id is used, and that is 0 when nothing has been
		// won. For example, with ids 1..8 and the first three won, ultimoPartidoActivo = 4 - 1 = 3.
		if (ultimoPartidoActivo == 0)
		{
			ultimoPartidoActivo = ultimoGanado;
		}

		// UpdatePartidos rebuilds the map for this tournament and highlights ultimoPartidoActivo
		// only if idTorneo is also the last unlocked tournament.
		UpdatePartidos(idTorneo, ultimoPartidoActivo);
	}

	#endregion
	#region Panel Ventana
	/// <summary>
	/// Opens the match window for one CPU team. It stores the team id as both the current match and
	/// the CPU team, sets isPartidoGanado to true, and fills equipoActual from the database. The
	/// window then shows the difficulty key, name and crest of the team found in the current
	/// tournament's match list.
	/// </summary>
	public void ShowPanelVentana(int idEquipo)
	{
		this.tipoPanel = panelActual.esPanelVentana;
		this.spCara.enabled = false;
		this.spReward.enabled = false;
		this.lbReward.enabled = false;
		Singleton<Manager>.Instance.objetoFinPartido.idPartidoActual = idEquipo;
		Singleton<Manager>.Instance.idEquipoCPU = idEquipo;
		Singleton<Manager>.Instance.isPartidoGanado = true;
		Singleton<Manager>.Instance.equipoActual = Singleton<CargarBBDD>.Instance.RecuperarEquipo(idEquipo);
		this.equipoJugador = Singleton<CargarBBDD>.Instance.RecuperarEquipo(idEquipo);
		this.UpdatePartidoActual(idEquipo);
		// Only these three difficulty values change the label key; any other value leaves the key
		// from the previous window.
		if (Singleton<Manager>.Instance.partidoActualDelTorneo.dificultad == "dificultadfacil")
		{
			this.lbPuntuacionGlobal.GetComponent<UILocalize>().key = "dificultadfacil";
			
		}
		if (Singleton<Manager>.Instance.partidoActualDelTorneo.dificultad == "dificultadmedia")
		{
			this.lbPuntuacionGlobal.GetComponent<UILocalize>().key = "dificultadmedia";
		}
		if (Singleton<Manager>.Instance.partidoActualDelTorneo.dificultad == "dificultaddificil")
		{
			this.lbPuntuacionGlobal.GetComponent<UILocalize>().key = "dificultaddificil";
		}
		NGUITools.SetActive(this.panelVentana.gameObject, true);
		this.nombreEquipo.text = Singleton<Manager>.Instance.partidoActualDelTorneo.nombre;
		this.spEscudoVentana.spriteName = Singleton<Manager>.Instance.partidoActualDelTorneo.escudo;
		if (this.equipoJugador.premio == "nulo")
		{
			this.spRewardTick.enabled = true;
		}
		else
		{
			this.spRewardTick.enabled = false;
		}
		// A reward amount of 0 with a premio other than "nulo" means premio holds a player id,
		// parsed with int.Parse, and the window shows that player's face as valorfoto + "_fron".
		// If no player matches, the face, reward sprite and label all stay disabled from the start
		// of the method.
		if (this.equipoJugador.cantidadPremio == 0 && this.equipoJugador.premio != "nulo")
		{
			foreach (Jugador current in Singleton<Manager>.Instance.jugadores)
			{
				if (current.idjugador == int.Parse(this.equipoJugador.premio))
				{
					this.spCara.spriteName = current.valorfoto + "_fron";
					this.spCara.enabled = true;
					this.spReward.enabled = false;
					this.lbReward.enabled = false;
					break;
				}
			}
		}
		else
		{
			this.spCara.enabled = false;
			this.spReward.enabled = true;
			this.lbReward.enabled = true;
			// Any other case shows the amount as text and uses premio directly as the sprite name.
			this.lbReward.text = this.equipoJugador.cantidadPremio.ToString();
			this.spReward.spriteName = this.equipoJugador.premio;
		}
	}
	public void HidePanelVentana()
	{
		tipoPanel = panelActual.esPanelMapa;
		NGUITools.SetActive(this.panelVentana.gameObject, false);
	}
	#endregion
	#region Panel notificaciones online
	public void HidePanelNotificacionesOnline()
	{
		tipoPanel = panelActual.esPanelMenu;
		// StorageId(true) is called on the Google Play manager before the panel is hidden.
		Singleton<Google_Play_Games_Manager>.Instance.StorageId(true);
		NGUITools.SetActive(this.panelNotificacionesOnline.gameObject, false);
	}
	#endregion
	#region Panel creditos

	public void ShowCredits()
	{
		tipoPanel = panelActual.esCreditos;
		NGUITools.SetActive(this.panelCreditos.gameObject, true);
	}

	public void HideCredits()
	{
		tipoPanel =  panelActual.esPanelMenu;
		NGUITools.SetActive(this.panelCreditos.gameObject, false);
	}

	public void GoToMatch()
	{
		Singleton<Manager>.Instance.CargarEscena(2);
	}

	public void GoToOnlineMatch()
	{
		Singleton<Manager>.Instance.CargarEscena(4);
	}

	#endregion
	/// <summary>
	/// Sets Manager.actualIdTorneo only if a tournament with that id exists; otherwise the old
	/// value stays.
	/// </summary>
	public void UpdateTorneoActual(int idTorneo)
	{
		foreach (Torneo current in Singleton<Manager>.Instance.torneos)
		{
			if (current.idTorneo == idTorneo)
			{
				Singleton<Manager>.Instance.actualIdTorneo = current.idTorneo;
				break;
			}
		}
	}

	/// <summary>
	/// Leaves partidoActualDelTorneo unchanged when no team in the current tournament has the given
	/// id.
	/// </summary>
	public void UpdatePartidoActual(int idEquipo)
	{
		foreach (Equipo current in Singleton<Manager>.Instance.partidosDelActualTorneo)
		{
			if (current.idEquipo == idEquipo)
			{
				Singleton<Manager>.Instance.partidoActualDelTorneo = current;
				break;
			}
		}
	}

	/// <summary>
	/// Clears and rebuilds the map buttons for the current tournament, alternating the even and odd
	/// prefabs by list index, then resets the scroll view and re-lays out the grid.
	/// </summary>
	public void UpdatePartidos(int idTorneo, int ultimoPartidoActivo)
	{
		
		// GetComponentsInChildren includes the parent's own Transform, so the parent itself is
		// skipped and only its descendants are destroyed.
		foreach (Transform hijo in this.parentElementosMapa.GetComponentsInChildren<Transform>())
		{
			if (hijo != this.parentElementosMapa.transform)
			{
				NGUITools.Destroy(hijo.gameObject);
			}
			NGUITools.SetActive(this.parentElementosMapa.gameObject, true);
		}

		Singleton<Manager>.Instance.InitializePartidosParaElTorneoActual();
		List<Equipo> partidos = Singleton<Manager>.Instance.partidosDelActualTorneo;
		NGUITools.Destroy(spWhiteLine);
		for (int i = 0; i != partidos.Count; i++)
		{
			GameObject elemento;
			if (i % 2 == 0)
			{
				elemento = NGUITools.AddChild(this.parentElementosMapa.gameObject, this.elementoParMapaPrefab);
			}
			else
			{
				elemento = NGUITools.AddChild(this.parentElementosMapa.gameObject, this.elementoImparMapaPrefab);
			}
			
			if (i == 0)
			{
				// The connector line is placed two levels above the element, not inside the grid,
				// at x = -360 with a width of 260 per gap between matches: 8 matches give (8 - 1)
				// * 260 = 1820 by 15.
				spWhiteLine = NGUITools.AddChild(elemento.transform.parent.parent.gameObject, this.whiteLinePrefab);
				spWhiteLine.transform.localPosition = new Vector3 (-360, 0, 0);
				spWhiteLine.GetComponent<UISprite>().SetDimensions((partidos.Count - 1) * 260, 15);
			}
			
			// Only the match at ultimoPartidoActivo, and only in the last unlocked tournament,
			// pulses.
			if (partidos[i].idEquipo == ultimoPartidoActivo && idTorneo == ultimoTorneoActivo)
			{
				elemento.GetComponent<TweenScale>().enabled = true;
			}
			string str = partidos[i].idEquipo.ToString();
			
			// Ids 1 to 9 get a leading zero, so 7 becomes "07" while 12 stays "12"; this makes
			// alphabetic order of the names match numeric order for ids up to 99.
			switch (str)
			{
			case "1":
				str = "01";
				break;
				
			case "2":
				str = "02";
				break;
				
			case "3":
				str = "03";
				break;
				
			case "4":
				str = "04";
				break;
				
			case "5":
				str = "05";
				break;
				
			case "6":
				str = "06";
				break;
				
			case "7":
				str = "07";
				break;
				
			case "8":
				str = "08";
				break;

			case "9":
				str = "09";
				break;
				
			default:
				break;
			}
			elemento.name = str;
			// The second child of the prefab must be the crest UISprite.
			elemento.transform.GetChild(1).GetComponent<UISprite>().enabled = true;
			elemento.transform.GetChild(1).GetComponent<UISprite>().spriteName = partidos[i].escudo;
			
			UILabel lbPartido = elemento.GetComponentInChildren<UILabel>();
			
			// The first match is always playable; each later match that has not been won loses its
			// button and its crest.
			if (i != 0 && !partidos[i].ganado)
			{
				elemento.GetComponent<UIButton>().isEnabled = false;
				elemento.transform.GetChild(1).GetComponent<UISprite>().enabled = false;
			}
			// The label uses the position in the list (i + 1), not idEquipo.
			lbPartido.text = Localization.Get("Match") + " " + (i + 1);
		}
		parentElementosMapa.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		this.parentElementosMapa.Reposition();
	}

	/// <summary>
	/// The back button is set to return to the menu, and tipoPanel goes to the finished-online
	/// state, so Escape next opens the events view through ShowEventos.
	/// </summary>
	public void HidePanelFinishedMatches()
	{
		NGUITools.SetActive(this.panelPartidosFinalizados.gameObject, false);
		buttonBack.function = MenuButton.MenuButtonFunction.ShowMenu;
		tipoPanel = panelActual.esPartidosFinalizadosOnline;
	}

	public void HidePanelPendingMatches()
	{
		// Reactivates the loading label, found by object name, before the pending panel is hidden,
		// then sets the same back-button and state values as HidePanelFinishedMatches.
		NGUITools.SetActive(GameObject.Find("lbPendingLoading"), true);
		NGUITools.SetActive(this.panelPartidosPendientes.gameObject, false);
		buttonBack.function = MenuButton.MenuButtonFunction.ShowMenu;
		tipoPanel = panelActual.esPartidosFinalizadosOnline;
	}
}
