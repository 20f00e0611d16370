/*
 * Runs the in-match interface. It shows one of several panels (radar, pass, actions, commentator,
 * pause, end of match), tweens a shared pitch widget and player card between anchor transforms,
 * sets up the action buttons for each mode, and works out end-of-match rewards into the Manager's
 * player object. Selection state lives in the GameLogic singleton (jugadorPosesion,
 * jugadorObjetivoPase, jugadorTarjeta), and this class reads and writes it. FinalizarPartido or
 * FinalizarPartidoOnline sets _premio and _regaloJugador, and GoToMenu and ExitGame read them
 * later. The gifted player is only handed over if one of the finalize methods ran first. Escape
 * toggles pause through tipoPanel.
 */
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using com.fyber.unity.banner;
using com.fyber.unity.plugin;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GUIIngameLogic : MonoBehaviour
{
	/// <summary>
	/// Sprite names assigned to the action buttons by the Configura* methods. SPRITE_ICONO_SACAR
	/// and SPRITE_ICONO_PASAR name the same sprite.
	/// </summary>
	public const string SPRITE_ICONO_CHUTAR = "Icono014_Chutar";

	public const string SPRITE_ICONO_PASAR = "Icono001_Pasar";

	public const string SPRITE_ICONO_CONTINUAR = "Icono030_Continuar";

	public const string SPRITE_ICONO_REGATEAR = "Icono006_Driblar";

	public const string SPRITE_ICONO_AGUANTAR = "Icono005_Marcar";

	public const string SPRITE_ICONO_ENTRAR = "Icono010_Entrada";

	public const string SPRITE_ICONO_DESPEJAR = "Icono018_Despejar";

	public const string SPRITE_ICONO_SACAR = "Icono001_Pasar";

	public const string SPRITE_ICONO_ATRAPAR = "Icono019_Atrapar";

	/// <summary>
	/// Energy costs are kept as strings because they are only written into the energy labels under
	/// each button, never subtracted here.
	/// </summary>
	private const string COSTE_ENERGIA_NORMAL = "-5";

	private const string COSTE_ENERGIA_ALTO = "-10";

	private const string COSTE_ENERGIA_NULO = "0";

	/// <summary>
	/// Reward identifier copied from the current team at match end. It is either one of the
	/// keywords handled in the finalize switch or, in the default case, a player id that is later
	/// read with int.Parse.
	/// </summary>
	[SerializeField]
	private string _premio = string.Empty;

	public GameObject prefabAnimaciones;

	/// <summary>
	/// Only two states exist. Update flips between them on Escape, so opening pause by another
	/// route leaves this at nothing.
	/// </summary>
	public panelActual tipoPanel = panelActual.nothing;

	public UIPanel pnHUD;

	public UIPanel pnAcciones;

	public UIPanel pnFinPartido;

	public UIPanel pnFichaje;

	public UIPanel pnPasar;

	public UIPanel pnRadar;

	public UIPanel pnComentarista;

	public UIPanel pnPausa;

	public Transform cartaJugador;

	public Transform cartaJugadorRadar;

	public Transform cartaJugadorPasar;

	public Transform cartaJugadorAcciones;

	public Campo campo;

	public Transform campoPasar;

	public Transform campoAcciones;

	public Transform campoRadar;

	public UISprite btAcciones;

	public Collider btContinue;

	public UIWidget jugadorDatos;

	public UIWidget jugadorStats;

	public UILabel lbNombreJugador;

	public UILabel lbEnergiaJugador;

	public UILabel lbValorJugador;

	public UISprite spFotoJugador;

	public UISprite spBarraEnergia;

	public UISprite btAtras;

	public UISprite btReverse;

	public UILabel lbValorAtaque;

	public UILabel lbValorDefensa;

	public UILabel lbValorVelocidad;

	public UILabel lbValorPase;

	public UILabel lbValorRegate;

	public UILabel lbValorTotal;

	public UILocalize lbRegatearContinuar;

	public GUIGameButton btRegatearContinuar;

	public UISprite spRegatearContinuar;

	public UILocalize lbPasarAguantar;

	public GUIGameButton btPasarAguantar;

	public UISprite spPasarAguantar;

	public UILocalize lbChutarEntrar;

	public GUIGameButton btChutarEntrar;

	public UISprite spChutarEntrar;

	public UILocalize lbDespejar;

	public GUIGameButton btDespejar;

	public UISprite spDespejar;

	public UILocalize lbAtrapar;

	public UILabel energyAtrapar;

	public UILabel energyDespejar;

	public UILabel energyRegatear;

	public UILabel energyPasar;

	public UILabel energyChutar;

	public GUIGameButton btAtrapar;

	public Transform accionesJugador;

	public Transform accionesPortero;

	public UISprite btSacar;

	public UISprite btEspecial1;

	public UISprite btEspecial2;

	public UISprite spEspecial1;

	public UISprite spEspecial2;

	public UISprite btPaseNormal;

	public UILabel lbPaseNormal;

	public Transform botonesPasar;

	public Transform lbEtiquetaPasar;

	/// <summary>
	/// Set when the reward is the keyword "nulo". A win then shows the lost-rewards layout with the
	/// full power value.
	/// </summary>
	private bool _esNulo;

	/// <summary>
	/// Set when the reward string matches no keyword, meaning _premio is a player id. GoToMenu and
	/// ExitGame then register that player as a reward.
	/// </summary>
	private bool _regaloJugador;

	/// <summary>
	/// Last mode passed to ConfigurarPanelAcciones. Atras reopens the actions panel with it.
	/// </summary>
	public ModoPanelAcciones modoPanelAcciones;

	/// <summary>
	/// Local position where ShowCampo parks the pitch sprite whenever it hides the pitch.
	/// </summary>
	public readonly Vector3 campoOculto = new Vector3(-48f, -600f, 0f);

	public UILabel lbMyScore;

	public UILabel lbRivalScore;

	public UILabel lbPlayerDisplayName;
	public UILabel lbOpponentDisplayName;

	/// <summary>
	/// Creates the animation prefab as a sibling of this object and gives its AnimationManager to
	/// GameLogic. Other code that uses aniManager needs Start to have run first.
	/// </summary>
	public void Start()
	{
		GameObject animaciones = Instantiate<GameObject>(prefabAnimaciones);
		animaciones.transform.parent = transform.parent;
		animaciones.transform.localScale = Vector3.one;
		SingletonGameLogic<GameLogic>.Instance.aniManager = animaciones.GetComponent<AnimationManager>();


		// In online matches both display names come from the Play Games manager singletons.
		if(Manager.Instance.esOnline)
		{
			lbOpponentDisplayName.text = Google_Play_Games_Manager.Instance.displayNameOpponent;
			lbPlayerDisplayName.text = Manager.Instance.GPG_myName;
		}
	}

	/// <summary>
	/// Escape is ignored while the shop is open. ShowPanelPausa freezes time and HidePanelPausa
	/// restores it.
	/// </summary>
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && !Manager.Instance.esTienda)
		{
			switch (tipoPanel)
			{
			case panelActual.nothing:
				ShowPanelPausa();
				tipoPanel = panelActual.pausa;
				break;
			case panelActual.pausa:
				HidePanelPausa();
				tipoPanel = panelActual.nothing;
				break;
			}
		}
	}

	/// <summary>
	/// Swaps the pass-target highlight. For example, if A is the current target and teammate B is
	/// tapped, A goes back to the 14-pixel player sprite and B gets the 20-pixel selected sprite.
	/// Tapping the ball holder clears the target without highlighting anyone. In every non-null
	/// case the card shows the tapped player.
	/// </summary>
	public void SeleccionarJugadorPase(JugadorCampo seleccionado)
	{
		if (!seleccionado)
		{
			return;
		}
		// The old target is always un-highlighted first, so at most one marker carries the
		// selected sprite.
		if (SingletonGameLogic<GameLogic>.Instance.jugadorObjetivoPase)
		{
			PonerSpriteJugadorPlayer(SingletonGameLogic<GameLogic>.Instance.jugadorObjetivoPase.GetComponent<UISprite>());
		}
		if (seleccionado != SingletonGameLogic<GameLogic>.Instance.jugadorPosesion)
		{
			PonerSpriteJugadorSeleccionado(seleccionado.GetComponent<UISprite>());
			SingletonGameLogic<GameLogic>.Instance.jugadorObjetivoPase = seleccionado;
		}
		else
		{
			SingletonGameLogic<GameLogic>.Instance.jugadorObjetivoPase = null;
		}
		RefreshDatosTarjetaJugador(seleccionado);
	}

	/// <summary>
	/// Undoes the pass-target selection. Own-team markers lose their pulsing tween and go back to
	/// unit scale, and rival markers get full white color. The target is cleared and the card goes
	/// back to the ball holder.
	/// </summary>
	public void Atras()
	{
		GameObject[] marcadoresUsuario = GameObject.FindGameObjectsWithTag("equipousuario");
		for (int i = 0; i < marcadoresUsuario.Length; i++)
		{
			marcadoresUsuario[i].GetComponent<TweenScale>().ResetToBeginning();
			marcadoresUsuario[i].GetComponent<TweenScale>().enabled = false;
			marcadoresUsuario[i].transform.localScale = Vector3.one;
		}
		GameObject[] marcadoresRival = GameObject.FindGameObjectsWithTag("equiporival");
		for (int j = 0; j < marcadoresRival.Length; j++)
		{
			marcadoresRival[j].GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
		}
		if (SingletonGameLogic<GameLogic>.Instance.jugadorObjetivoPase)
		{
			PonerSpriteJugadorPlayer(SingletonGameLogic<GameLogic>.Instance.jugadorObjetivoPase.GetComponent<UISprite>());
			SingletonGameLogic<GameLogic>.Instance.jugadorObjetivoPase = null;
		}
		RefreshDatosTarjetaJugador(SingletonGameLogic<GameLogic>.Instance.jugadorPosesion);
		// A ball holder whose numerocampo is 1 returns to the radar and releases GameLogic's
		// waiting flag. Every other holder reopens the actions panel in the last configured mode.
		if (SingletonGameLogic<GameLogic>.Instance.jugadorPosesion.datos.numerocampo != 1)
		{
			ShowPanelAcciones(modoPanelAcciones);
			return;
		}
		ShowPanelRadar();
		SingletonGameLogic<GameLogic>.Instance.SetEsperando(false);
	}

	/// <summary>
	/// Pass, shoot and dribble all open the same pass panel. MoverCampoA and ConfiguraPanelPasar
	/// then branch on playerController.tipoAccion rather than on which of these was called.
	/// </summary>
	public void Pasar()
	{
		ShowPanelPasar();
	}

	public void Chutar()
	{
		ShowPanelPasar();
	}

	public void Regatear()
	{
		ShowPanelPasar();
	}

	public void AccionNormal()
	{
	}

	public void AccionEspecial()
	{
	}

	/// <summary>
	/// A time scale of 0 also stalls anything that waits in scaled time, such as
	/// DelayFinalPartidoPublicidad.
	/// </summary>
	public void ShowPanelPausa()
	{
		Time.timeScale = 0f;
		NGUITools.SetActive(pnPausa.gameObject, true);
	}

	public void HidePanelPausa()
	{
		Time.timeScale = 1f;
		NGUITools.SetActive(pnPausa.gameObject, false);
	}

	/// <summary>
	/// Saves end-of-match energy first. With a gifted player and 15 or more players already on the
	/// team, it shows the signing panel and leaves the match running, calling
	/// ActualizarJugadorRecompensa(id, true, 16). Otherwise it registers any gift with the count
	/// plus one, for example 12 players gives (id, false, 13), and then tears down the HUD and ends
	/// the match.
	/// </summary>
	public void GoToMenu()
	{
		SingletonGameLogic<GameLogic>.Instance.ActualizarEnergiaFinPartido();
		
		int jugadoresUsuario = Manager.Instance.CalcularJugadoresEquipoUsuario();

		if(_regaloJugador && jugadoresUsuario >= 15)
		{
			NGUITools.SetActive(pnFichaje.gameObject, true);
			NGUITools.SetActive(pnFinPartido.gameObject, false);
			// _premio holds a player id here, because _regaloJugador is only set in the default
			// case of the reward switch.
			Manager.Instance.ActualizarJugadorRecompensa(int.Parse(_premio), true, 16);
		}
		else
		{
			if(_regaloJugador)
				Manager.Instance.ActualizarJugadorRecompensa(int.Parse(_premio), false, jugadoresUsuario + 1);

			// Restores normal time because this can be reached from the pause panel, where the
			// time scale is 0.
			Time.timeScale = 1f;
			NGUITools.SetActive(pnHUD.gameObject, false);
			NGUITools.SetActive(pnPausa.gameObject, false);
			NGUITools.SetActive(pnFinPartido.gameObject, false);
			NGUITools.SetActive(pnFichaje.gameObject, false);
			SingletonGameLogic<GameLogic>.Instance.FinPartido();
		}
	}

	/// <summary>
	/// Same flow as GoToMenu. It also cancels the online match when the active scene has build
	/// index 5, and it does so even when the signing panel was shown.
	/// </summary>
	public void ExitGame()
	{
		SingletonGameLogic<GameLogic>.Instance.ActualizarEnergiaFinPartido();
		
		int jugadoresUsuario = Manager.Instance.CalcularJugadoresEquipoUsuario();

		if(_regaloJugador && jugadoresUsuario >= 15)
		{
			NGUITools.SetActive(pnFichaje.gameObject, true);
			NGUITools.SetActive(pnFinPartido.gameObject, false);
			Manager.Instance.ActualizarJugadorRecompensa(int.Parse(_premio), true, 16);
		}
		else
		{
			if(_regaloJugador)
				Manager.Instance.ActualizarJugadorRecompensa(int.Parse(_premio), false, jugadoresUsuario + 1);

			Time.timeScale = 1f;
			NGUITools.SetActive(pnHUD.gameObject, false);
			NGUITools.SetActive(pnPausa.gameObject, false);
			NGUITools.SetActive(pnFinPartido.gameObject, false);
			NGUITools.SetActive(pnFichaje.gameObject, false);
			SingletonGameLogic<GameLogic>.Instance.FinPartido();
		}

		if(SceneManager.GetActiveScene().buildIndex == 5)
		{
			GameObject.Find("Manager").GetComponent<Google_Play_Games_Manager>().CancelMatch();
		}
	}

	/// <summary>
	/// Tears down the match UI and ends the match without saving energy or handling any gifted
	/// player.
	/// </summary>
	public void GoToMenuFinish()
	{
		Time.timeScale = 1f;
		NGUITools.SetActive(pnHUD.gameObject, false);
		NGUITools.SetActive(pnPausa.gameObject, false);
		NGUITools.SetActive(pnFinPartido.gameObject, false);
		NGUITools.SetActive(pnFichaje.gameObject, false);
		SingletonGameLogic<GameLogic>.Instance.FinPartido();
	}

	/// <summary>
	/// The end panel must be active before FinalizarPartido runs. In the loss branch that method
	/// finds lbPoderLost with GameObject.Find, which only returns active objects.
	/// </summary>
	public void GoToMenuGanado()
	{
		ShowFinalPartido();
		FinalizarPartido();
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Each Show*Panel method activates its own panel and deactivates the other three, then tweens
	/// the pitch and card to that panel's anchors.
	/// </summary>
	public void ShowPanelRadar()
	{
		NGUITools.SetActive(pnRadar.gameObject, true);
		NGUITools.SetActive(pnComentarista.gameObject, false);
		NGUITools.SetActive(pnAcciones.gameObject, false);
		NGUITools.SetActive(pnPasar.gameObject, false);
		MoverCampoA(campoRadar);
		MoverCartaJugadorA(cartaJugadorRadar);
	}

	public void ShowPanelPasar()
	{
		NGUITools.SetActive(pnPasar.gameObject, true);
		NGUITools.SetActive(pnComentarista.gameObject, false);
		NGUITools.SetActive(pnAcciones.gameObject, false);
		NGUITools.SetActive(pnRadar.gameObject, false);
		MoverCampoA(campoPasar);
		MoverCartaJugadorA(cartaJugadorPasar);
	}

	/// <summary>
	/// Opens the pass layout and then hides the pitch, leaving only the pass buttons and card.
	/// </summary>
	public void ShowHabilidadesEspeciales()
	{
		ShowPanelPasar();
		ShowCampo(false);
	}

	/// <summary>
	/// Configures the buttons before activating the panel so they appear in the right state.
	/// </summary>
	public void ShowPanelAcciones(ModoPanelAcciones modo)
	{
		ConfigurarPanelAcciones(modo);
		NGUITools.SetActive(pnAcciones.gameObject, true);
		NGUITools.SetActive(pnRadar.gameObject, false);
		NGUITools.SetActive(pnPasar.gameObject, false);
		NGUITools.SetActive(pnComentarista.gameObject, false);
		MoverCampoA(campoAcciones);
		MoverCartaJugadorA(cartaJugadorAcciones);
		ShowCampo(false);
	}

	/// <summary>
	/// Goes through the singleton's gui reference rather than this instance's field.
	/// </summary>
	public void ShowBotonAcciones(bool visible)
	{
		NGUITools.SetActive(SingletonGameLogic<GameLogic>.Instance.gui.btAcciones.gameObject, visible);
	}

	/// <summary>
	/// Snaps the pitch to the radar anchor without tweening and then hides it and the card, leaving
	/// the commentator panel on its own.
	/// </summary>
	public void ShowPanelComentarista()
	{
		NGUITools.SetActive(pnComentarista.gameObject, true);
		NGUITools.SetActive(pnPasar.gameObject, false);
		NGUITools.SetActive(pnAcciones.gameObject, false);
		NGUITools.SetActive(pnRadar.gameObject, false);
		campo.transform.position = campoRadar.position;
		campo.transform.localScale = campoRadar.localScale;
		ShowCampo(false);
		cartaJugador.gameObject.SetActive(false);
	}

	/// <summary>
	/// HidePanelPausa also resets the time scale to 1. Online matches show this player's score and
	/// the rival's from the Play Games manager before the interstitial is requested.
	/// </summary>
	public void ShowFinalPartido()
	{
		HidePanelPausa();

		if(Manager.Instance.esOnline)
		{
			lbMyScore.text = Manager.Instance.getScoreOnline().ToString();
			lbRivalScore.text = Google_Play_Games_Manager.Instance.PuntuacionRival.ToString();
		}		 
		NGUITools.SetActive(pnFinPartido.gameObject, true);

		AdsLibManager.ShowCachedInterstitial(this.name);
	}

	/// <summary>
	/// Shows the interstitial after a one-second delay in scaled time, using the binding directly
	/// rather than AdsLibManager.
	/// </summary>
	IEnumerator DelayFinalPartidoPublicidad()
	{
		// Uses scaled time, so it does not finish while the game is paused.
		yield return new WaitForSeconds(1f);
		AdsLibBinding.ShowCachedInterstitial(this.name);
	}

	/// <summary>
	/// Showing snaps the pitch to the actions anchor at unit scale and activates it. Hiding only
	/// turns off the sprites and leaves the GameObject active.
	/// </summary>
	public void ShowCampoAcciones(bool show)
	{
		if (show)
		{
			campo.transform.position = campoAcciones.transform.position;
			campo.transform.localScale = Vector3.one;
			NGUITools.SetActive(campo.gameObject, true);
		}
		ShowCampo(show);
	}

	/// <summary>
	/// A null anchor just hides the pitch. The pitch is reactivated if needed, since other methods
	/// may have deactivated it.
	/// </summary>
	public void MoverCampoA(Transform campoTransform)
	{
		if(campoTransform == null)
		{
			ShowCampo(false);
			return;
		}
		if (!campo.gameObject.activeSelf)
		{
			campo.gameObject.SetActive(true);
		}
		// The pitch collider is on at every anchor except the pass anchor.
		campo.GetComponent<Collider>().enabled = campoTransform != campoPasar;
		// At the actions anchor, or at the pass anchor when the current action is not a pass, the
		// pitch is hidden and the pass buttons are shown instead of tweening.
		if (campoTransform == campoAcciones || (campoTransform == campoPasar && SingletonGameLogic<GameLogic>.Instance.playerController.tipoAccion != PlayerController.TiposAccion.Pasar))
		{
			ShowCampo(false);
			ShowBotonesPasar();
		}
		else
		{
			ShowCampo(true);
			// Only a shrinking move, where the current x scale is larger than the anchor's (for
			// example 1 going to 0.5), calls CampoMinimizado when the tween ends. Growing moves
			// have no callback.
			if (campo.transform.localScale.x > campoTransform.localScale.x)
			{
				iTween.ScaleTo(campo.gameObject, iTween.Hash("scale", campoTransform.localScale, "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine, "oncomplete", "CampoMinimizado", "oncompletetarget", gameObject));
			}
			else
			{
				iTween.ScaleTo(campo.gameObject, iTween.Hash("scale", campoTransform.localScale, "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
			}
			iTween.MoveTo(campo.gameObject, iTween.Hash("position", campoTransform.position, "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
		}
	}

	/// <summary>
	/// Reactivates the card, since ShowPanelComentarista deactivates it, and tweens it to the
	/// anchor over the same 0.3 s as the pitch.
	/// </summary>
	private void MoverCartaJugadorA(Transform cartaTransform)
	{
		if (!cartaJugador.gameObject.activeSelf)
		{
			cartaJugador.gameObject.SetActive(true);
		}
		iTween.MoveTo(cartaJugador.gameObject, iTween.Hash("position", cartaTransform.position, "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
	}

	/// <summary>
	/// iTween calls this by name as an oncomplete target, so renaming it breaks that callback
	/// silently. Players are repositioned only while the pitch is not yet initialized.
	/// </summary>
	public void CampoMinimizado()
	{
		if (!campo.initialized)
		{
			SingletonGameLogic<GameLogic>.Instance.ReposicionaJugadores();
		}
	}

	/// <summary>
	/// Only acts for a pass. The buttons appear once a target other than the ball holder is chosen.
	/// Otherwise the instruction label shows.
	/// </summary>
	public void ConfiguraPanelPasar()
	{
		if (SingletonGameLogic<GameLogic>.Instance.playerController.tipoAccion == PlayerController.TiposAccion.Pasar)
		{
			if (SingletonGameLogic<GameLogic>.Instance.jugadorObjetivoPase && SingletonGameLogic<GameLogic>.Instance.jugadorObjetivoPase != SingletonGameLogic<GameLogic>.Instance.jugadorPosesion)
			{
				ShowBotonesPasar();
			}
			else
			{
				ShowPasarInfo();
			}
		}
	}

	/// <summary>
	/// ShowBotonesPasar and ShowPasarInfo are mutual opposites. Exactly one of the pass buttons and
	/// the pass label is active after either call.
	/// </summary>
	public void ShowBotonesPasar()
	{
		NGUITools.SetActive(SingletonGameLogic<GameLogic>.Instance.gui.botonesPasar.gameObject, true);
		NGUITools.SetActive(SingletonGameLogic<GameLogic>.Instance.gui.lbEtiquetaPasar.gameObject, false);
	}

	public void ShowPasarInfo()
	{
		NGUITools.SetActive(SingletonGameLogic<GameLogic>.Instance.gui.botonesPasar.gameObject, false);
		NGUITools.SetActive(SingletonGameLogic<GameLogic>.Instance.gui.lbEtiquetaPasar.gameObject, true);
	}

	/// <summary>
	/// A null player leaves the card unchanged. The card player is stored in GameLogic, and energy
	/// shows as current/max, so 30 and 60 give "30/60" and a bar fill of 0.5.
	/// </summary>
	public void RefreshDatosTarjetaJugador(JugadorCampo jugador)
	{
		if (jugador)
		{
			SingletonGameLogic<GameLogic>.Instance.jugadorTarjeta = jugador;
			lbNombreJugador.text = jugador.datos.nombre;
			lbValorJugador.text = jugador.datos.valorglobal.ToString();
			lbEnergiaJugador.text = jugador.datos.valorenergiaactual + "/" + jugador.datos.valorenergiamaxima;
			spBarraEnergia.fillAmount = GetEnergia01(jugador.datos.valorenergiaactual, jugador.datos.valorenergiamaxima);
			spFotoJugador.spriteName = jugador.datos.valorfoto + "_fron";
			lbValorAtaque.text = jugador.datos.valordisparo.ToString();
			lbValorDefensa.text = jugador.datos.valordefensa.ToString();
			lbValorRegate.text = jugador.datos.valorregate.ToString();
			lbValorVelocidad.text = jugador.datos.valorvelocidad.ToString();
			lbValorPase.text = jugador.datos.valorpase.ToString();
			lbValorTotal.text = jugador.datos.valorglobal.ToString();
			// For players whose idEquipo is not 1, the flip button is hidden and, if the stats
			// side is showing, the card flips once to swap it back.
			if(jugador.datos.idEquipo != 1 )
			{
				NGUITools.SetActive(btReverse.gameObject, false);
				if(jugadorStats.gameObject.activeSelf)
				{
					VoltearCarta();
				}
			}
			else
			{
				NGUITools.SetActive(btReverse.gameObject, true);
			}
		}
	}

	/// <summary>
	/// First half of the flip. The card grows to 1.3 and turns to -90 degrees on y, edge-on to the
	/// camera, and VoltearCarta2 runs when the turn ends.
	/// </summary>
	public void VoltearCarta()
	{
		iTween.ScaleTo(cartaJugador.gameObject, iTween.Hash("scale", 1.3f * Vector3.one, "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
		iTween.RotateTo(cartaJugador.gameObject, iTween.Hash("y", -90f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine, "oncomplete", "VoltearCarta2", "oncompletetarget", gameObject));
	}

	/// <summary>
	/// Jumps to +90 so the second half, from 90 to 0, looks like the same turn continuing. The
	/// faces swap while the card is edge-on.
	/// </summary>
	public void VoltearCarta2()
	{
		cartaJugador.rotation = Quaternion.Euler(0f, 90f, 0f);
		bool datosVisibles = jugadorDatos.gameObject.activeSelf;
		NGUITools.SetActive(jugadorDatos.gameObject, !datosVisibles);
		NGUITools.SetActive(jugadorStats.gameObject, datosVisibles);
		// When latieneportero is true the back button stays hidden. Otherwise it is shown exactly
		// when the data side has just become visible.
		if(SingletonGameLogic<GameLogic>.Instance.latieneportero == true)
		{
			NGUITools.SetActive(btAtras.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(btAtras.gameObject, !datosVisibles);
		}
		
		iTween.ScaleTo(cartaJugador.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
		iTween.RotateTo(cartaJugador.gameObject, iTween.Hash("y", 0f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
	}

	/// <summary>
	/// Fraction of maximum energy, used directly as the bar's fillAmount.
	/// </summary>
	private static float GetEnergia01(float energiaActual, float energiaMaxima)
	{
		return energiaActual / energiaMaxima;
	}

	/// <summary>
	/// Snaps the pitch to the radar position at unit scale without tweening, ready for player
	/// repositioning.
	/// </summary>
	public void PrepararCampoParaReposicionado()
	{
		campo.transform.position = campoRadar.position;
		campo.transform.localScale = Vector3.one;
	}

	public void ShowBotonSacar(bool show)
	{
		NGUITools.SetActive(btSacar.gameObject, show);
	}

	/// <summary>
	/// The goalkeeper modes use the two goalkeeper buttons; every other mode uses the three
	/// field-player buttons. The energy texts are the cost constants.
	/// </summary>
	private void ConfigurarPanelAcciones(ModoPanelAcciones modo)
	{
		// Stored so Atras can reopen the panel in the same mode.
		modoPanelAcciones = modo;
		if (modo == ModoPanelAcciones.PorteroDefendiendo || modo == ModoPanelAcciones.PorteroAtacando)
		{
			ConfiguraBoton1SacarDespejar(modo);
			ConfiguraBoton2Atrapar(modo);
			NGUITools.SetActive(accionesPortero.gameObject, true);
			NGUITools.SetActive(accionesJugador.gameObject, false);
		}
		else
		{
			ConfigurarBoton1RegatearContinue(modo);
			ConfigurarBoton2PasarAguantar(modo);
			ConfiguraBoton3ChutarEntrar(modo);
			NGUITools.SetActive(accionesJugador.gameObject, true);
			NGUITools.SetActive(accionesPortero.gameObject, false);
		}
	}

	/// <summary>
	/// Defending shows clear and any other goalkeeper mode shows the goal kick. Both cost the
	/// normal amount.
	/// </summary>
	private void ConfiguraBoton1SacarDespejar(ModoPanelAcciones modo)
	{
		if (modo == ModoPanelAcciones.PorteroDefendiendo)
		{
			btDespejar.function = GUIGameButton.GameButtonFunction.Despejar;
			lbDespejar.key = "Despejar";
			spDespejar.spriteName = SPRITE_ICONO_DESPEJAR;
			energyDespejar.text = COSTE_ENERGIA_NORMAL;
		}
		else
		{
			btDespejar.function = GUIGameButton.GameButtonFunction.Sacar;
			lbDespejar.key = "Sacar";
			spDespejar.spriteName = SPRITE_ICONO_SACAR;
			energyDespejar.text = COSTE_ENERGIA_NORMAL;
		}
	}

	/// <summary>
	/// The catch button is hidden only when the goalkeeper is attacking.
	/// </summary>
	private void ConfiguraBoton2Atrapar(ModoPanelAcciones modo)
	{
		if (modo == ModoPanelAcciones.PorteroAtacando)
		{
			NGUITools.SetActive(btAtrapar.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(btAtrapar.gameObject, true);
		}
	}

	/// <summary>
	/// Only EntradaAtaque and ElegirAccion show this button. Any other mode hides it and returns
	/// before the label, function and sprite are changed.
	/// </summary>
	private void ConfigurarBoton1RegatearContinue(ModoPanelAcciones modo)
	{
		if (modo == ModoPanelAcciones.EntradaAtaque || modo == ModoPanelAcciones.ElegirAccion)
		{
			NGUITools.SetActive(btRegatearContinuar.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(btRegatearContinuar.gameObject, false);
			return;
		}
		// Dribbling costs normal energy, while continuing costs none.
		if (modo == ModoPanelAcciones.EntradaAtaque)
		{
			lbRegatearContinuar.key = "Dribble";
			btRegatearContinuar.function = GUIGameButton.GameButtonFunction.Regatear;
			spRegatearContinuar.spriteName = SPRITE_ICONO_REGATEAR;
			energyRegatear.text = COSTE_ENERGIA_NORMAL;
		}
		else if (modo == ModoPanelAcciones.ElegirAccion)
		{
			lbRegatearContinuar.key = "Continue";
			btRegatearContinuar.function = GUIGameButton.GameButtonFunction.Continuar;
			spRegatearContinuar.spriteName = SPRITE_ICONO_CONTINUAR;
			energyRegatear.text = COSTE_ENERGIA_NULO;
		}
	}

	/// <summary>
	/// Attacking and choosing modes get pass at normal cost. Defense gets hold position at no cost.
	/// Goalkeeper modes never reach this method.
	/// </summary>
	private void ConfigurarBoton2PasarAguantar(ModoPanelAcciones modo)
	{
		if (modo == ModoPanelAcciones.EntradaAtaque || modo == ModoPanelAcciones.ElegirAccion)
		{
			lbPasarAguantar.key = "Pass";
			btPasarAguantar.function = GUIGameButton.GameButtonFunction.Pasar;
			spPasarAguantar.spriteName = SPRITE_ICONO_PASAR;
			energyPasar.text = COSTE_ENERGIA_NORMAL;
		}
		else if (modo == ModoPanelAcciones.EntradaDefensa)
		{
			lbPasarAguantar.key = "AguantarPos";
			btPasarAguantar.function = GUIGameButton.GameButtonFunction.Aguantar;
			spPasarAguantar.spriteName = SPRITE_ICONO_AGUANTAR;
			energyPasar.text = COSTE_ENERGIA_NULO;
		}
	}

	/// <summary>
	/// Shooting costs the high amount and a tackle costs the normal amount.
	/// </summary>
	private void ConfiguraBoton3ChutarEntrar(ModoPanelAcciones modo)
	{
		if (modo == ModoPanelAcciones.EntradaAtaque || modo == ModoPanelAcciones.ElegirAccion)
		{
			lbChutarEntrar.key = "Shoot";
			btChutarEntrar.function = GUIGameButton.GameButtonFunction.Chutar;
			spChutarEntrar.spriteName = SPRITE_ICONO_CHUTAR;
			energyChutar.text = COSTE_ENERGIA_ALTO;
		}
		else if (modo == ModoPanelAcciones.EntradaDefensa)
		{
			lbChutarEntrar.key = "Entrada";
			btChutarEntrar.function = GUIGameButton.GameButtonFunction.Entrar;
			spChutarEntrar.spriteName = SPRITE_ICONO_ENTRAR;
			energyChutar.text = COSTE_ENERGIA_NORMAL;
		}
	}

	/// <summary>
	/// Affects the pitch's own sprite and its child sprites. Visible sprites draw at depth 20 and
	/// hidden ones drop to 5.
	/// </summary>
	public void ShowCampo(bool show)
	{
		UISprite spriteCampo = campo.GetComponent<UISprite>();
		spriteCampo.enabled = show;
		UISprite[] spritesCampo = campo.GetComponentsInChildren<UISprite>();
		foreach (UISprite sprite in spritesCampo)
		{
			sprite.enabled = show;
			sprite.depth = show ? 20 : 5;
		}
		// Hiding stops running tweens first, so an unfinished move cannot pull the pitch back. It
		// then parks the pitch at campoOculto at unit scale.
		if (!show)
		{
			iTween.Stop(campo.gameObject);
			spriteCampo.transform.localPosition = campoOculto;
			spriteCampo.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Sends both scores through ChangeTurn first, then applies the same reward rules as
	/// FinalizarPartido. It skips the leaderboard, the first-time flag and the match-won record,
	/// and it resizes the reward icon with MakePixelPerfect.
	/// </summary>
	public void FinalizarPartidoOnline(int scorePlayer1, int scorePlayer2)
	{
		GameObject.Find("Manager").GetComponent<Google_Play_Games_Manager>().ChangeTurn(scorePlayer1, scorePlayer2);
		int cantidadPremio = Manager.Instance.equipoActual.cantidadPremio;
		_premio = Manager.Instance.equipoActual.premio;
		int poder = Manager.Instance.equipoActual.poder;
		if (SingletonGameLogic<GameLogic>.Instance.golesJugador > SingletonGameLogic<GameLogic>.Instance.golesCPU)
		{
			Manager.Instance.esEmpateDerrota = false;
			// Known keywords add cantidadPremio to the matching counter and save it. "nulo" grants
			// no item. Any other string marks a player gift.
			switch (_premio)
			{
			case "botellaazul":
				Manager.Instance.objetoplayer.botellasazules += cantidadPremio;
				Manager.Instance.ActualizarPlayerPrefBotellaAzul(Manager.Instance.objetoplayer.botellasazules);
				break;
			case "botellaroja":
				Manager.Instance.objetoplayer.botellasrojas += cantidadPremio;
				Manager.Instance.ActualizarPlayerPrefBotellaRoja(Manager.Instance.objetoplayer.botellasrojas);
				break;
			case "poder":
				Manager.Instance.objetoplayer.poder += cantidadPremio;
				Manager.Instance.ActualizarPlayerPrefPoder(Manager.Instance.objetoplayer.poder);
				break;
			case "moneda":
				Manager.Instance.objetoplayer.monedas += cantidadPremio;
				Manager.Instance.ActualizarPlayerPrefMonedas(Manager.Instance.objetoplayer.monedas);
				break;
			case "nulo":
				_esNulo = true;
				break;
			default:
				_regaloJugador = true;
				break;
			}
			// On every win the team's power is added on top of the keyword reward. For example, a
			// "poder" reward of 5 with team power 10 adds 15 in total.
			Manager.Instance.objetoplayer.poder += poder;
			Manager.Instance.ActualizarPlayerPrefPoder(Manager.Instance.objetoplayer.poder);
			if (!_esNulo)
			{
				Transform recompensas = pnFinPartido.transform.Find("objRewards");
				NGUITools.SetActive(recompensas.gameObject, true);
				if (_regaloJugador)
				{
					// Shows the face of the player whose id matches _premio. If no player matches,
					// the reward widgets keep their previous state.
					foreach (Jugador jugador in Manager.Instance.jugadores)
					{
						if (jugador.idjugador == int.Parse(_premio))
						{
							recompensas.Find("spRecompensaCara").GetComponent<UISprite>().spriteName = jugador.valorfoto + "_fron";
							recompensas.Find("spRecompensaCara").GetComponent<UISprite>().enabled = true;
							recompensas.Find("spRecompensa").GetComponent<UISprite>().enabled = false;
							recompensas.Find("lbRecompensa").GetComponent<UILabel>().enabled = false;
							break;
						}
					}
				}
				else
				{
					recompensas.Find("spRecompensa").GetComponent<UISprite>().spriteName = _premio;
					recompensas.Find("spRecompensa").GetComponent<UISprite>().MakePixelPerfect();
					recompensas.Find("lbRecompensa").GetComponent<UILabel>().text = cantidadPremio.ToString();
					recompensas.Find("spRecompensaCara").GetComponent<UISprite>().enabled = false;
				}
				recompensas.Find("lbPoder").GetComponent<UILabel>().text = poder.ToString();
			}
			else
			{
				// A "nulo" win still shows the lost-rewards block, with the full power value.
				Transform recompensasPerdida = pnFinPartido.transform.Find("objRewardsLost");
				NGUITools.SetActive(recompensasPerdida.gameObject, true);
				recompensasPerdida.Find("lbPoderLost").GetComponent<UILabel>().text = poder.ToString();
				Transform recompensasGanadas = pnFinPartido.transform.Find("objRewards");
				NGUITools.SetActive(recompensasGanadas.gameObject, false);
			}
			pnFinPartido.transform.Find("lbFinPartido").GetComponent<UILocalize>().key = "PartidoWin";
			pnFinPartido.transform.Find("lbFinPartido").GetComponent<UILabel>().effectColor = new Color(0f, 0.4f, 0.05f, 1f);
		}
		else
		{
			Transform panelRecompensas = pnFinPartido.transform.Find("objRewardsLost");
			NGUITools.SetActive(panelRecompensas.gameObject, true);
			panelRecompensas = pnFinPartido.transform.Find("objRewards");
			NGUITools.SetActive(panelRecompensas.gameObject, false);
			// Draws and losses award half the team power using integer division, so 7 gives 3.
			int mitadPoder = poder / 2;
			GameObject.Find("lbPoderLost").GetComponent<UILabel>().text = mitadPoder.ToString();
			// Draw and loss differ only in the localized title key. Both set esEmpateDerrota and
			// use the same dark red outline.
			if (SingletonGameLogic<GameLogic>.Instance.golesJugador == SingletonGameLogic<GameLogic>.Instance.golesCPU)
			{
				Manager.Instance.esEmpateDerrota = true;
				pnFinPartido.transform.Find("lbFinPartido").GetComponent<UILocalize>().key = "PartidoEmpate";
				pnFinPartido.transform.Find("lbFinPartido").GetComponent<UILabel>().effectColor = new Color(0.5f, 0f, 0f, 1f);
			}
			else
			{
				Manager.Instance.esEmpateDerrota = true;
				pnFinPartido.transform.Find("lbFinPartido").GetComponent<UILocalize>().key = "PartidoLost";
				pnFinPartido.transform.Find("lbFinPartido").GetComponent<UILabel>().effectColor = new Color(0.5f, 0f, 0f, 1f);
			}
			Manager.Instance.objetoplayer.poder += mitadPoder;
			Manager.Instance.ActualizarPlayerPrefPoder(Manager.Instance.objetoplayer.poder);
		}
	}

	/// <summary>
	/// Submits the stored score to the leaderboard and sets the "primeravez" preference before
	/// working out rewards with the same rules as the online variant.
	/// </summary>
	public void FinalizarPartido()
	{
		int cantidadPremio = Manager.Instance.equipoActual.cantidadPremio;
		_premio = Manager.Instance.equipoActual.premio;
		int poder = Manager.Instance.equipoActual.poder;

		GameObject.Find("Manager").GetComponent<Google_Play_Games_Manager>().OnAddScoreToLeaderBoard(CargarBBDD.Instance.RecuperarScore());

		PlayerPrefs.SetInt("primeravez", 1);

		if (SingletonGameLogic<GameLogic>.Instance.golesJugador > SingletonGameLogic<GameLogic>.Instance.golesCPU)
		{
			Manager.Instance.esEmpateDerrota = false;
			switch (_premio)
			{
			case "botellaazul":
				Manager.Instance.objetoplayer.botellasazules += cantidadPremio;
				Manager.Instance.ActualizarPlayerPrefBotellaAzul(Manager.Instance.objetoplayer.botellasazules);
				break;
			case "botellaroja":
				Manager.Instance.objetoplayer.botellasrojas += cantidadPremio;
				Manager.Instance.ActualizarPlayerPrefBotellaRoja(Manager.Instance.objetoplayer.botellasrojas);
				break;
			case "poder":
				Manager.Instance.objetoplayer.poder += cantidadPremio;
				Manager.Instance.ActualizarPlayerPrefPoder(Manager.Instance.objetoplayer.poder);
				break;
			case "moneda":
				Manager.Instance.objetoplayer.monedas += cantidadPremio;
				Manager.Instance.ActualizarPlayerPrefMonedas(Manager.Instance.objetoplayer.monedas);
				break;
			case "nulo":
				_esNulo = true;
				break;
			default:
				_regaloJugador = true;
				break;
			}
			Manager.Instance.objetoplayer.poder += poder;
			Manager.Instance.ActualizarPlayerPrefPoder(Manager.Instance.objetoplayer.poder);
			// Only the offline path records the win through ActualizarPartidoGanado.
			Manager.Instance.ActualizarPartidoGanado();
			if (!_esNulo)
			{
				Transform recompensas = pnFinPartido.transform.Find("objRewards");
				NGUITools.SetActive(recompensas.gameObject, true);
				if (_regaloJugador)
				{
					foreach (Jugador jugador in Manager.Instance.jugadores)
					{
						if (jugador.idjugador == int.Parse(_premio))
						{
							recompensas.Find("spRecompensaCara").GetComponent<UISprite>().spriteName = jugador.valorfoto + "_fron";
							recompensas.Find("spRecompensaCara").GetComponent<UISprite>().enabled = true;
							recompensas.Find("spRecompensa").GetComponent<UISprite>().enabled = false;
							recompensas.Find("lbRecompensa").GetComponent<UILabel>().enabled = false;
							break;
						}
					}
				}
				else
				{
					recompensas.Find("spRecompensa").GetComponent<UISprite>().spriteName = _premio;
					recompensas.Find("lbRecompensa").GetComponent<UILabel>().text = cantidadPremio.ToString();
					recompensas.Find("spRecompensaCara").GetComponent<UISprite>().enabled = false;
				}
				recompensas.Find("lbPoder").GetComponent<UILabel>().text = poder.ToString();
			}
			else
			{
				Transform recompensasPerdida = pnFinPartido.transform.Find("objRewardsLost");
				NGUITools.SetActive(recompensasPerdida.gameObject, true);
				recompensasPerdida.Find("lbPoderLost").GetComponent<UILabel>().text = poder.ToString();
				Transform recompensasGanadas = pnFinPartido.transform.Find("objRewards");
				NGUITools.SetActive(recompensasGanadas.gameObject, false);
			}
			pnFinPartido.transform.Find("lbFinPartido").GetComponent<UILocalize>().key = "PartidoWin";
			pnFinPartido.transform.Find("lbFinPartido").GetComponent<UILabel>().effectColor = new Color(0f, 0.4f, 0.05f, 1f);
		}
		else
		{
			Transform panelRecompensas = pnFinPartido.transform.Find("objRewardsLost");
			NGUITools.SetActive(panelRecompensas.gameObject, true);
			panelRecompensas = pnFinPartido.transform.Find("objRewards");
			NGUITools.SetActive(panelRecompensas.gameObject, false);
			int mitadPoder = poder / 2;
			GameObject.Find("lbPoderLost").GetComponent<UILabel>().text = mitadPoder.ToString();
			if (SingletonGameLogic<GameLogic>.Instance.golesJugador == SingletonGameLogic<GameLogic>.Instance.golesCPU)
			{
				Manager.Instance.esEmpateDerrota = true;
				pnFinPartido.transform.Find("lbFinPartido").GetComponent<UILocalize>().key = "PartidoEmpate";
				pnFinPartido.transform.Find("lbFinPartido").GetComponent<UILabel>().effectColor = new Color(0.5f, 0f, 0f, 1f);
			}
			else
			{
				Manager.Instance.esEmpateDerrota = true;
				pnFinPartido.transform.Find("lbFinPartido").GetComponent<UILocalize>().key = "PartidoLost";
				pnFinPartido.transform.Find("lbFinPartido").GetComponent<UILabel>().effectColor = new Color(0.5f, 0f, 0f, 1f);
			}
			Manager.Instance.objetoplayer.poder += mitadPoder;
			Manager.Instance.ActualizarPlayerPrefPoder(Manager.Instance.objetoplayer.poder);
		}
	}

	/// <summary>
	/// The selected marker is 20 pixels and the normal marker is 14. SeleccionarJugadorPase and
	/// Atras switch between them.
	/// </summary>
	private void PonerSpriteJugadorSeleccionado(UISprite spriteJugador)
	{
		spriteJugador.spriteName = "jugadorSeleccionado";
		spriteJugador.height = 20;
		spriteJugador.width = 20;
	}

	public void PonerSpriteJugadorPlayer(UISprite spriteJugador)
	{
		spriteJugador.spriteName = "jugadorPlayer";
		spriteJugador.height = 14;
		spriteJugador.width = 14;
	}

	/// <summary>
	/// The last two values pick the goalkeeper button set in ConfigurarPanelAcciones, and the first
	/// three pick the field-player set.
	/// </summary>
	public enum ModoPanelAcciones
	{
		ElegirAccion,
		EntradaAtaque,
		EntradaDefensa,
		PorteroDefendiendo,
		PorteroAtacando
	}
	public enum panelActual
	{
		pausa,
		nothing
	}
}
