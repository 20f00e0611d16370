/*
 * Runs a team-management screen. FillCard loads one player card into the shared field j. From
 * there the user can spend power on experience through the repeating BajarExperiencia tick, refill
 * energy with blue or red bottles, raise attributes with the stars gained on a level up, buy or
 * sell players in a market grid, buy kits and unlock tournament players. An energy countdown is
 * kept in PlayerPrefs as a remaining time plus the time of day it was saved; when it runs out
 * every player's energy is refilled, and it is saved again whenever the scene is left or the app
 * pauses. The refill ticks and the training tick share energiaActual, EnergiaMaxima,
 * energiafilledvalue and the bar sprites, so the llenandobotella and comprandoBotella flags keep
 * them apart. State changes go through the Manager and CargarBBDD singletons, and the labels here
 * are then refreshed from objPlayer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;

public class GUIGestionLogic : MonoBehaviour
{
    public UIPanel PanelMercado;

    public UIPanel PanelMessageWindow;

    public UIPanel PanelEquipaciones;

    public GameObject PanelWait;

    private bool cheaterDetected;

    public GameObject objetoFichajes;

    public UIPanel PanelSubirNivel;

    public UIPanel PanelBottle;

    public GameObject PanelGestionEquipo;

    public UIGrid GridFichajes;

    public UIGrid gridBanquillo;

    public Transform objetoSpCampo;

    public UIScrollView ScrollCompra;

    /// <summary>
    /// Found by object name in Awake; it writes a player's values onto the card in FillCard and
    /// again after SubirAtributo changes an attribute.
    /// </summary>
    protected DatosCarta ScriptCarta;

    /// <summary>
    /// Label handed in by FillCard; SubirAtributo writes the value returned by
    /// ActualizarAtributoJugador into it and passes it on to RellenarCamposCarta.
    /// </summary>
    private UILabel lbValorGlobal;

    /// <summary>
    /// Player on the open card, set by FillCard and reloaded from Manager after a refill, a
    /// training stop, an attribute raise, a sale and a purchase. UpLevel checks it for null before
    /// starting a tick.
    /// </summary>
    protected Jugador j;

    /// <summary>
    /// Bar step for one experience point, 1 / valorexperienciamaxima; with a maximum of 200 each
    /// tick adds 0.005 to flExperiencia.
    /// </summary>
    protected float experienciafilledvalue;

    /// <summary>
    /// Bar step for one energy point, 1 / EnergiaMaxima; with a maximum of 100 each tick moves the
    /// energy bars by 0.01.
    /// </summary>
    protected float energiafilledvalue;

    public UILabel lbCounterExperiencia;

    public UILabel lbNivelActual;

    public UILabel lbCounterEnergia;

    public UISprite flExperiencia;

    public UISprite flEnergia;

    public GameObject pnCartaSubirNivel;

    public GameObject spCard;

    /// <summary>
    /// Running counters copied from j before a tick starts, changed once per tick, then written
    /// back through Manager by StopUpLevel or on a level up.
    /// </summary>
    protected int experienciaActual;

    protected int energiaActual;

    protected int nivelActual;

    /// <summary>
    /// Points added to an attribute for each star spent in SubirAtributo; the result is clamped to
    /// 999 there.
    /// </summary>
    private const int CANTIDAD_AUMENTO_ATRIBUTO = 5;

    protected const string ATRIBUTO_EXPERIENCIA = "experienciaactual";

    protected const int VALOR_UNO = 1;

    protected const int VALOR_OCHO = 8;

    protected const int VALOR_CERO = 0;

    public UISprite flEnergiaAtributo;

    /// <summary>
    /// Energy bar of the card's player on the field, handed in by FillCard; the refill and training
    /// ticks move it together with flEnergia and flEnergiaAtributo.
    /// </summary>
    private UISprite flEnergiaCampo;

    public UILabel lbCounterEnergiaAtributo;

    /// <summary>
    /// Counts BajarExperiencia ticks; each time it reaches 8 one energy point is taken and it goes
    /// back to 0.
    /// </summary>
    protected int contadorEnergia;

    public UILabel lbBotellasAzules;

    public UILabel lbBotellasRojas;

    public UILabel lbPoder;

    protected UILabel lbMonedas;

    protected bool BaseAbierta;

    protected float EnergiaMaxima;

    public Transform TotalEstrellasSubirNivel;

    /// <summary>
    /// Set when BajarExperiencia gains a level. While it is true StopUpLevel does nothing, so the
    /// counters saved on the level up are kept; SubirAtributo clears it when the last star is
    /// spent.
    /// </summary>
    protected bool NivelSubido;

    public GameObject CartaPrefab;

    public GameObject CartaPrefabTorneo;

    protected const string AUDIO_BOTELLA = "057 Botella";

    protected const string AUDIO_BARRA = "055 Rellenar Barra";

    protected const string AUDIO_CARTA_APARECER = "058 Carta (Aparecer)";

    protected const string AUDIO_EVENTO = "063 Evento";

    public UILabel lbCuentaAtrasEnergia;

    /// <summary>
    /// Length of the energy countdown, read from PlayerPrefs or taken from a tournament's minutos.
    /// </summary>
    private TimeSpan tiempoRestante = default(TimeSpan);

    private string tiempoRestantePlayerPref = "00:00:00)";

    /// <summary>
    /// Countdown text in mm:ss form written to lbCuentaAtrasEnergia.
    /// </summary>
    private string tiempoParaLabel = string.Empty;

    protected bool estrellaActiva_1;

    protected bool estrellaActiva_2;

    protected bool estrellaActiva_3;

    public GameObject spCompra;

    public GameObject spVenta;

    /// <summary>
    /// Takes each bar found in LlenarEnergiaTodosLosJugadores in turn; every LlenarBotellaCampo
    /// coroutine gets its own bar as an argument, so only the last one stays here.
    /// </summary>
    protected UISprite spEnergiaCampo;

    public UILabel lbBotellaAzulesTotales;

    public UILabel lbBotellaRojasTotales;

    /// <summary>
    /// Stars left to spend after a level up. BajarExperiencia copies it from j.valorEstrellas, and
    /// each successful SubirAtributo call takes one.
    /// </summary>
    protected int totalEstrellas;

    /// <summary>
    /// Zero time that the computed remaining countdown is compared against.
    /// </summary>
    private const string CONST_TIEMPO_IGUAL_CERO = "00:00:00";

    /// <summary>
    /// Live countdown parts, counted down once a second by RealizarCuentaAtras and saved as
    /// "00:mm:ss" when the scene is left or the app pauses.
    /// </summary>
    private int _minutosRestantes;

    private int _segundosRestantes;

    /// <summary>
    /// Passes straight through to Manager.objetoplayer. Members are changed through the property
    /// (poder, monedas, bottles), so it must be a reference type, and those changes act on the
    /// Manager's object.
    /// </summary>
    public ObjetoPlayerPref objPlayer
    {
        get
        {
            return Singleton<Manager>.Instance.objetoplayer;
        }
        set
        {
            Singleton<Manager>.Instance.objetoplayer = value;
        }
    }

    public GameObject objNewMarket;

    /// <summary>
    /// Set while a blue-bottle refill runs, so another tap on FillBlueBottle does not start a
    /// second refill; LlenarBotellaCarta clears it.
    /// </summary>
    protected bool comprandoBotella;

    [HideInInspector]
    public bool llenandobotella;

    /// <summary>
    /// Which panel Update closes on Escape.
    /// </summary>
    public GUIGestionLogic.panelActual tipoPanel;

    public UISprite spEstrellasNivel1;

    public UISprite spEstrellasNivel2;

    public UISprite spEstrellasNivel3;

    public GameObject spCardGestion;

    public GameObject cnAtributos;

    public GameObject infoHabilidades;

    public GameObject btReverse;

    /// <summary>
    /// Loaded once in Awake; FillCard and CargarMercadoFichajes search it by idhabilidad to show a
    /// player's skills.
    /// </summary>
    private List<Habilidad> habilidades;

    public UISprite spHabilidad1;

    public UISprite spHabilidad2;

    public UILabel lbHabilidad1;

    public UILabel lbHabilidad2;

    private GUIHeaderLogic guiHeaderLogic;

    /// <summary>
    /// Card being flipped in the market, kept between VoltearCartaFichaje and the tween callback
    /// VoltearCartaFichaje2.
    /// </summary>
    private GameObject spCardFichaje;

    /// <summary>
    /// Awake runs before Start and before any button, so ScriptCarta and the skill list are ready
    /// before a card is filled.
    /// </summary>
    private void Awake()
    {
        this.ScriptCarta = GameObject.Find("DatosCarta").GetComponent<DatosCarta>();
        this.habilidades = Singleton<CargarBBDD>.Instance.CargarHabilidadesLista();
    }

    /// <summary>
    /// Waits two seconds, then shows the interstitial cached under this object's name.
    /// </summary>
    private IEnumerator MostrarPublicidad()
    {
        yield return new WaitForSeconds(2f);
        AdsLibManager.ShowCachedInterstitial(base.name);
        yield break;
    }

    private IEnumerator Start()
    {
        // The header logic found here opens every message window and the store on this screen.
        this.guiHeaderLogic = UnityEngine.Object.FindObjectOfType<GUIHeaderLogic>();
        Singleton<Manager>.Instance.PlaySoundOnPlayList("Trainer");
        NGUITools.SetActive(this.guiHeaderLogic.btConnectGP, false);
        AdsLibManager.ShowCachedInterstitial(base.name);
        // InicializarObjetos finds lbPoder and lbMonedas, which later purchases and training write
        // to, so it runs before any user input.
        this.InicializarObjetos();
        this.CalcularTiempoRestanteParaLlenarEnergia();
        if (Singleton<Manager>.Instance.esEmpateDerrota)
        {
            this.guiHeaderLogic.MostrarVentanaMensaje("windowloser", false);
        }
        // Counts players under 60 energy. With 8 or more a red-bottle window is offered, with 3 to
        // 7 a blue-bottle window, and with fewer nothing is offered; for example 5 low players
        // opens windowbluebottle.
        int totalJugadoresPocaEnergia = 0;
        foreach (Jugador j in Singleton<Manager>.Instance.jugadores)
        {
            if (j.valorenergiaactual < 60)
            {
                totalJugadoresPocaEnergia++;
            }
        }
        if (totalJugadoresPocaEnergia >= 8)
        {
            if (Singleton<Manager>.Instance.esEmpateDerrota)
            {
                // While the draw/defeat flag stays set, the coroutine polls every 0.1 s, so the
                // bottle window opens only after that flag is cleared.
                while (Singleton<Manager>.Instance.esEmpateDerrota)
                {
                    yield return new WaitForSeconds(0.1f);
                }
                this.guiHeaderLogic.MostrarVentanaMensaje("windowredbottle", false);
            }
            else
            {
                this.guiHeaderLogic.MostrarVentanaMensaje("windowredbottle", false);
            }
        }
        else if (totalJugadoresPocaEnergia >= 3)
        {
            if (Singleton<Manager>.Instance.esEmpateDerrota)
            {
                while (Singleton<Manager>.Instance.esEmpateDerrota)
                {
                    yield return new WaitForSeconds(0.1f);
                }
                this.guiHeaderLogic.MostrarVentanaMensaje("windowbluebottle", false);
            }
            else
            {
                this.guiHeaderLogic.MostrarVentanaMensaje("windowbluebottle", false);
            }
        }
        yield break;
    }

    /// <summary>
    /// First half of a card flip: the card grows to 1.3 times its size and turns to -90 degrees in
    /// 0.3 s, and iTween then calls VoltearCartaGestion2 on this object by name.
    /// </summary>
    public void VoltearCartaGestion()
    {
        iTween.ScaleTo(this.spCardGestion, iTween.Hash(new object[]
        {
            "scale",
            1.3f * Vector3.one,
            "time",
            0.3f,
            "easetype",
            iTween.EaseType.easeInOutSine
        }));
        iTween.RotateTo(this.spCardGestion, iTween.Hash(new object[]
        {
            "y",
            -90f,
            "time",
            0.3f,
            "easetype",
            iTween.EaseType.easeInOutSine,
            "oncomplete",
            "VoltearCartaGestion2",
            "oncompletetarget",
            base.gameObject
        }));
    }

    public void VoltearCartaGestion2()
    {
        // Snaps the card to +90 degrees so the second half turns it from 90 back to 0. Its content
        // is swapped while it is edge-on.
        this.spCardGestion.transform.rotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));
        // Swaps the faces: if attributes were showing they are hidden and the skills are shown,
        // and the other way round.
        bool atributosVisibles = this.cnAtributos.activeSelf;
        NGUITools.SetActive(this.cnAtributos, !atributosVisibles);
        NGUITools.SetActive(this.infoHabilidades, atributosVisibles);
        iTween.ScaleTo(this.spCardGestion, iTween.Hash(new object[]
        {
            "scale",
            Vector3.one,
            "time",
            0.3f,
            "easetype",
            iTween.EaseType.easeInOutSine
        }));
        iTween.RotateTo(this.spCardGestion, iTween.Hash(new object[]
        {
            "y",
            0f,
            "time",
            0.3f,
            "easetype",
            iTween.EaseType.easeInOutSine
        }));
    }

    /// <summary>
    /// Same two-step flip as VoltearCartaGestion, for a market card; the card is stored in
    /// spCardFichaje so the callback can find it.
    /// </summary>
    public void VoltearCartaFichaje(GameObject spCardFichajeRecibido)
    {
        this.spCardFichaje = spCardFichajeRecibido;
        iTween.ScaleTo(this.spCardFichaje, iTween.Hash(new object[]
        {
            "scale",
            1.3f * Vector3.one,
            "time",
            0.3f,
            "easetype",
            iTween.EaseType.easeInOutSine
        }));
        iTween.RotateTo(this.spCardFichaje, iTween.Hash(new object[]
        {
            "y",
            -90f,
            "time",
            0.3f,
            "easetype",
            iTween.EaseType.easeInOutSine,
            "oncomplete",
            "VoltearCartaFichaje2",
            "oncompletetarget",
            base.gameObject
        }));
    }

    public void VoltearCartaFichaje2()
    {
        this.spCardFichaje.transform.rotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));
        // Each market card carries its own ContenedorVariablesFichaje child holding its attribute
        // and skill containers, so the swap acts on that card only.
        ContenedorVariablesFichaje contenedorVariablesFichaje = this.spCardFichaje.transform.Find("ContenedorVariablesFichaje").GetComponent<ContenedorVariablesFichaje>();
        bool atributosVisibles = contenedorVariablesFichaje.cnAtributosFichaje.activeSelf;
        NGUITools.SetActive(contenedorVariablesFichaje.cnAtributosFichaje, !atributosVisibles);
        NGUITools.SetActive(contenedorVariablesFichaje.infoHabilidadesFichaje, atributosVisibles);
        iTween.ScaleTo(this.spCardFichaje, iTween.Hash(new object[]
        {
            "scale",
            Vector3.one,
            "time",
            0.3f,
            "easetype",
            iTween.EaseType.easeInOutSine
        }));
        iTween.RotateTo(this.spCardFichaje, iTween.Hash(new object[]
        {
            "y",
            0f,
            "time",
            0.3f,
            "easetype",
            iTween.EaseType.easeInOutSine
        }));
    }

    /// <summary>
    /// Works out how much of the energy countdown is left and starts the one-second tick. With a
    /// saved remaining time, the time since the last save is subtracted. Without one, the countdown
    /// length comes from a tournament's minutos and is saved with the current time of day.
    /// </summary>
    public void CalcularTiempoRestanteParaLlenarEnergia()
    {
        TimeSpan tiempoCalculado = new TimeSpan();
        if (PlayerPrefs.HasKey("tiemporestante"))
        {
            string timeLastTime = PlayerPrefs.GetString("ultimotiempoguardado");
            this.tiempoRestantePlayerPref = PlayerPrefs.GetString("tiemporestante");
            // The hour, minute and second are passed as strings, and D2 has no effect on strings,
            // so 9:05:03 is written as 9:5:3; TimeSpan.Parse reads either form.
            string currentTime = string.Format("{0:D2}:{1:D2}:{2:D2}", new object[]
            {
                DateTime.Now.Hour.ToString(),
                DateTime.Now.Minute.ToString(),
                DateTime.Now.Second.ToString()
            });
            this.tiempoRestante = TimeSpan.Parse(this.tiempoRestantePlayerPref);
            TimeSpan ts_Now = TimeSpan.Parse(currentTime);
            TimeSpan ts_Before = TimeSpan.Parse(timeLastTime);
            // Only the hour, minute and second of each moment are stored, so the time away is
            // measured between two times of day; a save before midnight read after it adds a day.
            TimeSpan ts_Diff = ts_Now - ts_Before;
            if (ts_Diff < TimeSpan.Zero) ts_Diff += TimeSpan.FromDays(1);
            // Example: 00:10:00 left, saved at 14:00:00 and read at 14:03:30, gives a difference
            // of 3:30 and 6:30 left. Saved at 23:59:00 and read at 00:01:00, the difference of
            // -23:58 plus one day gives 2 minutes.
            tiempoCalculado = this.tiempoRestante - ts_Diff;
            TimeSpan ts_tempCero = TimeSpan.Parse(CONST_TIEMPO_IGUAL_CERO);
            string dbTiempoMaxTorneo = string.Empty;
            // Away longer than the time that was left: the countdown restarts from the minutos of
            // the last tournament in the list with activo equal to 1, and every player's energy is
            // refilled.
            if (tiempoCalculado < ts_tempCero)
            {
                foreach (Torneo DatosTorneo in Singleton<Manager>.Instance.torneos)
                {
                    if (DatosTorneo.activo == 1)
                    {
                        dbTiempoMaxTorneo = DatosTorneo.minutos.ToString();
                    }
                }
                tiempoCalculado = TimeSpan.Parse(dbTiempoMaxTorneo);
                this.tiempoParaLabel = string.Format("{0:D2}:{1:D2}", new object[]
                {
                    tiempoCalculado.Minutes,
                    tiempoCalculado.Seconds
                });
                this.lbCuentaAtrasEnergia.text = this.tiempoParaLabel;
                this.LlenarEnergiaTodosLosJugadores();
            }
            // Only the minutes and seconds parts are shown, so any hours part of the TimeSpan does
            // not appear in the label.
            this.tiempoParaLabel = string.Format("{0:D2}:{1:D2}", new object[]
            {
                tiempoCalculado.Minutes,
                tiempoCalculado.Seconds
            });
            this.lbCuentaAtrasEnergia.text = this.tiempoParaLabel;
        }
        else
        {
            string dbTiempoMaxTorneo = string.Empty;
            foreach (Torneo DatosTorneo in Singleton<Manager>.Instance.torneos)
            {
                if (DatosTorneo.mercadodesbloqueado == 0)
                {
                    dbTiempoMaxTorneo = DatosTorneo.minutos.ToString();
                }
            }
            this.tiempoRestante = TimeSpan.Parse(dbTiempoMaxTorneo);
            this.tiempoParaLabel = string.Format("{0:D2}:{1:D2}", new object[]
            {
                this.tiempoRestante.Minutes,
                this.tiempoRestante.Seconds
            });
            this.lbCuentaAtrasEnergia.text = this.tiempoParaLabel;
            // Saves the new length and the time of day, so the next call can subtract the time
            // spent away.
            PlayerPrefs.SetString("tiemporestante", this.tiempoRestante.ToString());
            string stString = string.Format("{0:D2}:{1:D2}:{2:D2}", new object[]
            {
                DateTime.Now.Hour.ToString(),
                DateTime.Now.Minute.ToString(),
                DateTime.Now.Second.ToString()
            });
            PlayerPrefs.SetString("ultimotiempoguardado", stString);
        }
        // In the branch without saved data tiempoCalculado is still zero here, so the first tick
        // one second later goes through RealizarCuentaAtras's expiry path, which loads the
        // tournament time.
        this._segundosRestantes = tiempoCalculado.Seconds;
        this._minutosRestantes = tiempoCalculado.Minutes;
        // Each call starts another repeating tick; OnApplicationPause cancels the tick on pause
        // before calling this again on resume.
        base.InvokeRepeating("RealizarCuentaAtras", 1f, 1f);
    }

    /// <summary>
    /// Runs once a second. For example 01:00 becomes 00:59, while 00:00 wraps to 59 seconds and -1
    /// minutes, which triggers the refill and restart path.
    /// </summary>
    private void RealizarCuentaAtras()
    {
        this._segundosRestantes--;

        if (this._segundosRestantes == -1)
        {
            this._segundosRestantes = 59;
            this._minutosRestantes--;
            if (this._minutosRestantes < 0)
            {
                base.CancelInvoke("RealizarCuentaAtras");
                // The first expiry on a device only sets primeravezcargatiempo; later expiries
                // refill every player's energy.
                if (PlayerPrefs.HasKey("primeravezcargatiempo"))
                {
                    this.LlenarEnergiaTodosLosJugadores();
                }
                else
                {
                    PlayerPrefs.SetInt("primeravezcargatiempo", 1);
                }
                // The last tournament in the list with mercadodesbloqueado equal to 0 gives the
                // new countdown length.
                string dbTiempoMaxTorneo = string.Empty;
                foreach (Torneo DatosTorneo in Singleton<Manager>.Instance.torneos)
                {
                    if (DatosTorneo.mercadodesbloqueado == 0)
                    {
                        dbTiempoMaxTorneo = DatosTorneo.minutos.ToString();
                    }
                }
                this.tiempoRestante = TimeSpan.Parse(dbTiempoMaxTorneo);
                this.tiempoParaLabel = string.Format("{0:D2}:{1:D2}", new object[]
                {
                    this.tiempoRestante.Minutes,
                    this.tiempoRestante.Seconds
                });

                // The tick was cancelled above, so it is started again here with the fresh minutes
                // and seconds.
                this._minutosRestantes = this.tiempoRestante.Minutes;
                this._segundosRestantes = this.tiempoRestante.Seconds;
                base.InvokeRepeating("RealizarCuentaAtras", 1f, 1f);
            }
        }
        // The label is rewritten every tick; after a restart it shows the new length.
        this.tiempoParaLabel = string.Format("{0:D2}:{1:D2}", this._minutosRestantes, this._segundosRestantes);
        this.lbCuentaAtrasEnergia.text = this.tiempoParaLabel;
    }

    /// <summary>
    /// Finds the header power and coin labels by object name and shows the stored totals. A bottle
    /// count of zero is shown as "+", and FillBlueBottle and FillRedBottle test for that text to
    /// open the bottle panel instead of using a bottle.
    /// </summary>
    private void InicializarObjetos()
    {
        this.lbPoder = GameObject.Find("lbPower").GetComponent<UILabel>();
        this.lbMonedas = GameObject.Find("lbCoins").GetComponent<UILabel>();
        this.lbPoder.text = this.objPlayer.poder.ToString();
        this.lbMonedas.text = this.objPlayer.monedas.ToString();
        if (this.objPlayer.botellasrojas > 0)
        {
            this.lbBotellasRojas.text = this.objPlayer.botellasrojas.ToString();
        }
        else
        {
            this.lbBotellasRojas.text = "+";
        }
        if (this.objPlayer.botellasazules > 0)
        {
            this.lbBotellasAzules.text = this.objPlayer.botellasazules.ToString();
        }
        else
        {
            this.lbBotellasAzules.text = "+";
        }
        if (PlayerPrefs.HasKey("idJugadorRecompensa"))
        {
            if (PlayerPrefs.GetInt("idJugadorRecompensa") > 0 && Singleton<Manager>.Instance.objetoFinPartido.numeroCampo != 16)
            {
                this.objNewMarket.SetActive(false);
            }
            else
            {
                this.objNewMarket.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Buys blue bottles if power covers the price. For example, 30 power and a price of 20 leaves
    /// 10, so the purchase goes through; a price of 40 would leave -10, so the store opens instead.
    /// On success it records an analytics event, updates the three labels and saves power and
    /// bottle count.
    /// </summary>
    public void BuyBlueBottle(int botellasRecibidas, int precioPoderRecibido)
    {
        if (this.objPlayer.poder - precioPoderRecibido >= 0)
        {
            string eventName = "Compra botella azul";
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            dictionary.Add("Botella azul :", botellasRecibidas);
            UnityEngine.Analytics.Analytics.CustomEvent(eventName, dictionary);
            Singleton<Manager>.Instance.PlaySound(AUDIO_BOTELLA);
            this.objPlayer.botellasazules += botellasRecibidas;
            this.objPlayer.poder -= precioPoderRecibido;
            this.lbPoder.text = this.objPlayer.poder.ToString();
            this.lbBotellasAzules.text = this.objPlayer.botellasazules.ToString();
            this.lbBotellaAzulesTotales.text = this.objPlayer.botellasazules.ToString();
            Singleton<Manager>.Instance.ActualizarPlayerPrefPoder(this.objPlayer.poder);
            Singleton<Manager>.Instance.ActualizarPlayerPrefBotellaAzul(this.objPlayer.botellasazules);
        }
        else
        {
            // Not enough power: the header is switched to its store state and its message window
            // is hidden. Manager.esTienda is set, which also stops Update from handling Escape.
            // The store panel is opened and the store kit is linked.
            this.guiHeaderLogic.tipoPanel = GUIHeaderLogic.panelActual.esTienda;
            this.guiHeaderLogic.HideMessageWindowPanel();
            Singleton<Manager>.Instance.esTienda = true;
            Singleton<Manager>.Instance.PlaySound(AUDIO_CARTA_APARECER);
            this.guiHeaderLogic.ShowPanelTienda();
            GameObject.Find("StoreSoccerKit").GetComponent<SoccerHeroesStoreKit>().Enlazar();
        }
    }

    /// <summary>
    /// Same flow as BuyBlueBottle, for exactly one red bottle.
    /// </summary>
    public void BuyRedBottle(int precioPoderRecibido)
    {
        if (this.objPlayer.poder - precioPoderRecibido >= 0)
        {
            string eventName = "Compra botella roja";
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            dictionary.Add("Botella roja :", 1);
            UnityEngine.Analytics.Analytics.CustomEvent(eventName, dictionary);
            Singleton<Manager>.Instance.PlaySound(AUDIO_BOTELLA);
            this.objPlayer.botellasrojas++;
            this.objPlayer.poder -= precioPoderRecibido;
            this.lbPoder.text = this.objPlayer.poder.ToString();
            this.lbBotellasRojas.text = this.objPlayer.botellasrojas.ToString();
            this.lbBotellaRojasTotales.text = this.objPlayer.botellasrojas.ToString();
            Singleton<Manager>.Instance.ActualizarPlayerPrefPoder(this.objPlayer.poder);
            Singleton<Manager>.Instance.ActualizarPlayerPrefBotellaRoja(this.objPlayer.botellasrojas);
        }
        else
        {
            this.guiHeaderLogic.tipoPanel = GUIHeaderLogic.panelActual.esTienda;
            this.guiHeaderLogic.HideMessageWindowPanel();
            Singleton<Manager>.Instance.esTienda = true;
            Singleton<Manager>.Instance.PlaySound(AUDIO_CARTA_APARECER);
            this.guiHeaderLogic.ShowPanelTienda();
            GameObject.Find("StoreSoccerKit").GetComponent<SoccerHeroesStoreKit>().Enlazar();
        }
    }

    public void ActualizarBotellasRojasTotales()
    {
        this.lbBotellaRojasTotales.text = this.objPlayer.botellasrojas.ToString();
    }

    /// <summary>
    /// Uses one blue bottle on the card's player. With full energy and bottles left it only plays
    /// the cancel sound; with the "+" label it opens the bottle panel. Otherwise it starts
    /// LlenarBotellaCarta every 0.001 s, which adds one energy point and one step of 1 /
    /// EnergiaMaxima per tick until the card bar is full.
    /// </summary>
    public void FillBlueBottle()
    {
        if (this.j.valorenergiaactual == this.j.valorenergiamaxima && this.lbBotellasAzules.text != "+")
        {
            Singleton<Manager>.Instance.PlaySound("052 Cancelar");
            return;
        }
        if (this.lbBotellasAzules.text != "+")
        {
            if (this.objPlayer.botellasazules > 0 && !this.comprandoBotella)
            {
                this.llenandobotella = true;
                this.comprandoBotella = true;
                Singleton<Manager>.Instance.PlaySound(AUDIO_BOTELLA);
                // Example: a maximum of 100 gives a step of 0.01, so a bar standing at 0.4 needs
                // about 60 ticks to fill.
                this.EnergiaMaxima = this.j.valorenergiamaxima;
                this.energiafilledvalue = 1f / this.EnergiaMaxima;
                this.energiaActual = this.j.valorenergiaactual;
                this.nivelActual = this.j.valornivelactual;
                this.experienciaActual = this.j.valorexperienciaactual;
                this.objPlayer.botellasazules--;
                this.lbBotellasAzules.text = this.objPlayer.botellasazules.ToString();
                Singleton<Manager>.Instance.ActualizarPlayerPrefBotellaAzul(this.objPlayer.botellasazules);
                // The player is saved with valorenergiamaxima in the energy position, so the
                // stored energy is full at once while the bars catch up.
                Singleton<Manager>.Instance.ActualizarJugadorAlSubirExperiencia(this.j.idjugador, this.experienciaActual, this.j.valorenergiamaxima, this.nivelActual);
                base.InvokeRepeating("LlenarBotellaCarta", 0.001f, 0.001f);
            }
            // Switches the label back to "+" when the last bottle is used, so the next tap opens
            // the bottle panel.
            if (this.objPlayer.botellasazules == 0)
            {
                this.lbBotellasAzules.text = "+";
            }
        }
        else
        {
            this.ShowPanelBottle();
        }
    }

    /// <summary>
    /// Uses one red bottle to refill every player through LlenarEnergiaTodosLosJugadores. The count
    /// is lowered and saved whenever the label is not "+", and it is shown as "+" again at zero.
    /// </summary>
    public void FillRedBottle()
    {
        if (this.lbBotellasRojas.text != "+")
        {
            if (this.objPlayer.botellasrojas > 0)
            {
                Singleton<Manager>.Instance.PlaySound(AUDIO_BOTELLA);
                this.llenandobotella = true;
                this.LlenarEnergiaTodosLosJugadores();
            }
            this.objPlayer.botellasrojas--;
            this.lbBotellasRojas.text = this.objPlayer.botellasrojas.ToString();
            Singleton<Manager>.Instance.ActualizarPlayerPrefBotellaRoja(this.objPlayer.botellasrojas);
            if (this.objPlayer.botellasrojas == 0)
            {
                this.lbBotellasRojas.text = "+";
            }
        }
        else
        {
            this.ShowPanelBottle();
        }
    }

    /// <summary>
    /// Animates every bar tagged BarraEnergia, each through its own LlenarBotellaCampo coroutine.
    /// It then has Manager save full energy for all players and starts LlenarBotellaCarta for the
    /// open card. The shared fields are set to 100, 0 and 1 before each coroutine's first step,
    /// which runs at once; they are set back to j's values after the loop for the card tick.
    /// </summary>
    private void LlenarEnergiaTodosLosJugadores()
    {
        GameObject[] equiposLlenarEnergia = GameObject.FindGameObjectsWithTag("BarraEnergia");
        for (int i = 0; i < equiposLlenarEnergia.Length; i++)
        {
            this.spEnergiaCampo = equiposLlenarEnergia[i].GetComponent<UISprite>();
            this.EnergiaMaxima = 100f;
            this.energiafilledvalue = 0f;
            this.energiaActual = 1;
            base.StartCoroutine(this.LlenarBotellaCampo(this.spEnergiaCampo));
        }
        Singleton<Manager>.Instance.ActualizarEnergiaTodosLosJugadores();
        base.InvokeRepeating("LlenarBotellaCarta", 0.01f, 0.01f);
        this.EnergiaMaxima = this.j.valorenergiamaxima;
        this.energiafilledvalue = 1f / this.EnergiaMaxima;
        this.energiaActual = this.j.valorenergiaactual;
    }

    /// <summary>
    /// Adds 0.1 to the bar and then starts a fresh copy of itself 0.01 s later until the bar is
    /// full; a bar at 0.3 is full after 7 steps. Each step also raises energiaActual, up to
    /// EnergiaMaxima.
    /// </summary>
    private IEnumerator LlenarBotellaCampo(UISprite spEnergiaJugador)
    {
        if (spEnergiaJugador.fillAmount < 1f)
        {
            if (this.energiaActual < this.EnergiaMaxima)
            {
                this.energiaActual++;
            }
            spEnergiaJugador.fillAmount += 0.1f;
            if (spEnergiaJugador.fillAmount < 1f)
            {
                yield return new WaitForSeconds(0.01f);
                base.StartCoroutine(this.LlenarBotellaCampo(spEnergiaJugador));
            }
            else
            {
                yield return null;
            }
        }
        else
        {
            yield return null;
        }
        yield break;
    }

    /// <summary>
    /// Repeating tick for the card energy bars. It stops once the main card bar is full, clears
    /// both refill flags, which lets UpLevel and FillBlueBottle work again, and reads the refilled
    /// player again for the next training.
    /// </summary>
    private void LlenarBotellaCarta()
    {
        if (this.flEnergia.fillAmount < 1f)
        {
            if (this.energiaActual < this.EnergiaMaxima)
            {
                this.energiaActual++;
            }
            // All three bars move by the same step, but the stop test only reads flEnergia.
            this.flEnergia.fillAmount += this.energiafilledvalue;
            this.flEnergiaAtributo.fillAmount += this.energiafilledvalue;
            this.flEnergiaCampo.fillAmount += this.energiafilledvalue;
            this.lbCounterEnergia.text = this.energiaActual + " / " + this.j.valorenergiamaxima;
        }
        else
        {
            this.comprandoBotella = false;
            this.llenandobotella = false;
            base.CancelInvoke("LlenarBotellaCarta");
            this.j = Singleton<Manager>.Instance.RecuperarJugador(this.j.numerocampo, false);
        }
    }

    /// <summary>
    /// Buys or equips kit numEquipacion. Kit 1 is marked as bought the first time this runs. A kit
    /// already bought is equipped for free. Otherwise the price is paid in coins: 500 coins and a
    /// price of 300 leave 200, while a price of 600 opens the store. Purchases are kept in
    /// PlayerPrefs as "Equipacion"+n set to "comprada", and the kit in use as "Equipada".
    /// </summary>
    public void comprarEquipacion(int precioequipacion, int numEquipacion)
    {
        if (!PlayerPrefs.HasKey("Equipacion1"))
        {
            PlayerPrefs.SetString("Equipacion1", "comprada");
        }
        if (PlayerPrefs.GetString("Equipacion" + numEquipacion) != "comprada")
        {
            if (this.objPlayer.monedas - precioequipacion >= 0)
            {
                this.objPlayer.monedas -= precioequipacion;
                this.lbMonedas.text = this.objPlayer.monedas.ToString();
                Singleton<Manager>.Instance.ActualizarPlayerPrefMonedas(this.objPlayer.monedas);
                Singleton<CargarBBDD>.Instance.CambiarEquipacion(numEquipacion);
                this.guiHeaderLogic.MostrarVentanaMensaje("compra_realizada", false);
                PlayerPrefs.SetString("Equipacion" + numEquipacion, "comprada");
                PlayerPrefs.SetInt("Equipada", numEquipacion);
            }
            else
            {
                this.guiHeaderLogic.tipoPanel = GUIHeaderLogic.panelActual.esTienda;
                this.guiHeaderLogic.HideMessageWindowPanel();
                Singleton<Manager>.Instance.esTienda = true;
                Singleton<Manager>.Instance.PlaySound(AUDIO_CARTA_APARECER);
                this.guiHeaderLogic.ShowPanelTienda();
                GameObject.Find("StoreSoccerKit").GetComponent<SoccerHeroesStoreKit>().Enlazar();
            }
        }
        else
        {
            Singleton<CargarBBDD>.Instance.CambiarEquipacion(numEquipacion);
            PlayerPrefs.SetInt("Equipada", numEquipacion);
            this.guiHeaderLogic.MostrarVentanaMensaje("Equipacion_cambiada", false);
        }
    }

    /// <summary>
    /// Matches objects tagged equipacion to kit numbers by array position, so the object at index
    /// i-1 stands for kit i. Bought kits are marked, and only the one stored in Equipada (1 by
    /// default) is set active.
    /// </summary>
    public void CheckEquipaciones()
    {
        GameObject[] equipaciones = GameObject.FindGameObjectsWithTag("equipacion");
        if (!PlayerPrefs.HasKey("Equipada"))
        {
            PlayerPrefs.SetInt("Equipada", 1);
        }
        for (int i = 1; i <= equipaciones.Length; i++)
        {
            if (PlayerPrefs.GetString("Equipacion" + i) == "comprada")
            {
                equipaciones[i - 1].GetComponent<GestionEquipacion>().SetEquipacionComprada();
                if (PlayerPrefs.GetInt("Equipada") == i)
                {
                    equipaciones[i - 1].GetComponent<GestionEquipacion>().setEstado(true);
                }
                else
                {
                    equipaciones[i - 1].GetComponent<GestionEquipacion>().setEstado(false);
                }
            }
        }
    }

    public void showEquipaciones()
    {
        NGUITools.SetActive(this.PanelEquipaciones.gameObject, true);
    }

    public void hidePanelEquipaciones()
    {
        NGUITools.SetActive(this.PanelEquipaciones.gameObject, false);
    }

    public void HidePanelMercado()
    {
        NGUITools.SetActive(this.PanelMercado.gameObject, false);
    }

    public void HideMessageWindowPanel()
    {
        NGUITools.SetActive(this.PanelMessageWindow.gameObject, false);
    }

    public void ShowMenu()
    {
        this.HidePanelMercado();
    }

    /// <summary>
    /// Setting tipoPanel lets Escape close this panel; the totals are read fresh from objPlayer
    /// each time it opens.
    /// </summary>
    public void ShowPanelBottle()
    {
        this.tipoPanel = GUIGestionLogic.panelActual.esPanelBotella;
        NGUITools.SetActive(this.PanelBottle.gameObject, true);
        this.lbBotellaAzulesTotales.text = this.objPlayer.botellasazules.ToString();
        this.lbBotellaRojasTotales.text = this.objPlayer.botellasrojas.ToString();
    }

    public void HidePanelBottle()
    {
        NGUITools.SetActive(this.PanelBottle.gameObject, false);
    }

    /// <summary>
    /// Slides the card off to local x -1000 over 0.5 s, then QuitarPanel starts DelayPanel.
    /// </summary>
    public void HidePanelSubirNivel()
    {
        iTween.MoveTo(this.spCard, iTween.Hash(new object[]
        {
            "x",
            -1000,
            "time",
            0.5f,
            "easetype",
            "easeoutback",
            "islocal",
            true,
            "oncompletetarget",
            base.gameObject,
            "oncomplete",
            "QuitarPanel"
        }));
    }

    /// <summary>
    /// Turns the three star sprites back on, so the next level up starts from all three and
    /// ShowPanelSubirNivel hides the extra ones, then closes the panel 0.1 s later.
    /// </summary>
    private IEnumerator DelayPanel()
    {
        this.spEstrellasNivel1.gameObject.SetActive(true);
        this.spEstrellasNivel2.gameObject.SetActive(true);
        this.spEstrellasNivel3.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        NGUITools.SetActive(this.PanelSubirNivel.gameObject, false);
        yield break;
    }

    /// <summary>
    /// Shows as many stars as totalEstrellas: 1 hides the second and third, 2 hides the third, and
    /// 3 leaves all of them. At the maximum level the label reads "Level MAX" in red, otherwise
    /// "Level n / max" in white, and the card slides back into view.
    /// </summary>
    public void ShowPanelSubirNivel()
    {
        NGUITools.SetActive(this.PanelSubirNivel.gameObject, true);
        switch (this.totalEstrellas)
        {
            case 1:
                this.spEstrellasNivel3.gameObject.SetActive(false);
                this.spEstrellasNivel2.gameObject.SetActive(false);
                break;
            case 2:
                this.spEstrellasNivel3.gameObject.SetActive(false);
                break;
        }
        if (this.j.valornivelmaximo == this.nivelActual)
        {
            GameObject.Find("lbLevelAtributo").GetComponent<UILabel>().text = "Level MAX " + this.j.posicion;
            GameObject.Find("lbLevelAtributo").GetComponent<UILabel>().color = new Color(1f, 0.3f, 0.3f, 1f);
        }
        else
        {
            GameObject.Find("lbLevelAtributo").GetComponent<UILabel>().text = string.Concat(new object[]
            {
                "Level ",
                this.nivelActual,
                " / ",
                this.j.valornivelmaximo,
                "  ",
                this.j.posicion
            });
            GameObject.Find("lbLevelAtributo").GetComponent<UILabel>().color = Color.white;
        }
        iTween.MoveTo(this.spCard, iTween.Hash(new object[]
        {
            "position",
            new Vector3(0f, -39.89685f, 0f),
            "time",
            0.5f,
            "easetype",
            "easeoutback",
            "islocal",
            true
        }));
    }

    public void ShowPanel()
    {
        NGUITools.SetActive(this.PanelSubirNivel.gameObject, true);
    }

    private void QuitarPanel()
    {
        base.StartCoroutine(this.DelayPanel());
    }

    /// <summary>
    /// Switches the market to selling. MostrarVenta(false) runs at once, and again when the
    /// slide-down tween ends through oncomplete with oncompleteparams false. PanelWait stays up
    /// until EsperaCargaFichajes hides it.
    /// </summary>
    public void ShowSell()
    {
        this.PanelWait.SetActive(true);
        NGUITools.SetActive(this.spCompra, false);
        NGUITools.SetActive(this.spVenta, true);
        iTween.MoveTo(this.ScrollCompra.gameObject, iTween.Hash(new object[]
        {
            "y",
            -1000,
            "time",
            0.3f,
            "easetype",
            iTween.EaseType.easeInOutSine,
            "oncomplete",
            "MostrarVenta",
            "oncompletetarget",
            base.gameObject,
            "islocal",
            true,
            "oncompleteparams",
            false
        }));
        this.MostrarVenta(false);
    }

    /// <summary>
    /// Switches the market to buying; when botonMercadoFichaje is true the slide-down tween is
    /// skipped and only the direct rebuild runs.
    /// </summary>
    public void ShowBuy(bool botonMercadoFichaje = false)
    {
        this.PanelWait.SetActive(true);
        NGUITools.SetActive(this.spCompra, true);
        NGUITools.SetActive(this.spVenta, false);
        if (!botonMercadoFichaje)
        {
            iTween.MoveTo(this.ScrollCompra.gameObject, iTween.Hash(new object[]
            {
                "y",
                -1000,
                "time",
                0.3f,
                "easetype",
                iTween.EaseType.easeInOutSine,
                "oncomplete",
                "MostrarVenta",
                "oncompletetarget",
                base.gameObject,
                "islocal",
                true,
                "oncompleteparams",
                true
            }));
        }
        this.MostrarVenta(true);
    }

    /// <summary>
    /// Keeps at most 50 cards by destroying children from the start of the grid's child list; the
    /// loop ends only because childCount drops as each child is destroyed.
    /// </summary>
    private void OrganizarJugadores()
    {
        while (this.GridFichajes.transform.childCount > 50)
        {
            NGUITools.Destroy(this.GridFichajes.transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Rebuilds the grid in order: clear all cards, relabel the buttons, load the buy or sell list,
    /// trim to 50, then slide the list back in.
    /// </summary>
    private void MostrarVenta(bool Comprar)
    {
        while (this.GridFichajes.transform.childCount > 0)
        {
            NGUITools.Destroy(this.GridFichajes.transform.GetChild(0).gameObject);
        }
        this.CambiarKeys(Comprar);
        this.CargarMercadoFichajes(Comprar);
        this.OrganizarJugadores();
        base.StartCoroutine(this.EsperaCargaFichajes());
    }

    /// <summary>
    /// Sets the localization key of every object tagged lbBuy, so the button text matches buy or
    /// sell mode.
    /// </summary>
    public void CambiarKeys(bool comp)
    {
        GameObject[] lbsJugador = GameObject.FindGameObjectsWithTag("lbBuy");
        foreach (GameObject lbJugador in lbsJugador)
        {
            if (comp)
            {
                lbJugador.GetComponent<UILocalize>().key = "Buy";
            }
            else
            {
                lbJugador.GetComponent<UILocalize>().key = "Sell";
            }
        }
    }

    /// <summary>
    /// Waits 0.2 s for the new cards, slides the list to y 0 in 0.3 s, then waits 0.31 s so the
    /// slide has ended before the grid is repositioned and PanelWait is hidden.
    /// </summary>
    private IEnumerator EsperaCargaFichajes()
    {
        yield return new WaitForSeconds(0.2f);
        iTween.MoveTo(this.ScrollCompra.gameObject, iTween.Hash(new object[]
        {
            "y",
            0f,
            "time",
            0.3f,
            "easetype",
            iTween.EaseType.easeInOutSine,
            "islocal",
            true
        }));
        yield return new WaitForSeconds(0.31f);
        this.GridFichajes.Reposition();
        this.PanelWait.SetActive(false);
        yield break;
    }

    /// <summary>
    /// Opens the market panel with an empty grid. Every star filter is reset to on and marked
    /// inactive, and all three star classes are shown.
    /// </summary>
    public void ShowPanelMercado()
    {
        this.tipoPanel = GUIGestionLogic.panelActual.esMercadoFichaje;
        while (this.GridFichajes.transform.childCount > 0)
        {
            NGUITools.Destroy(this.GridFichajes.transform.GetChild(0).gameObject);
        }
        NGUITools.SetActive(this.PanelMercado.gameObject, true);
        GameObject[] estrellasFiltro = GameObject.FindGameObjectsWithTag("estrellas");
        for (int i = 0; i < estrellasFiltro.Length; i++)
        {
            GameObject estrella = estrellasFiltro[i];
            estrella.GetComponent<UIToggle>().value = true;
            estrella.GetComponent<GestionButton>().estrellaActiva = false;
        }
        this.FiltrarStar(1, true);
        this.FiltrarStar(2, true);
        this.FiltrarStar(3, true);
        this.GridFichajes.Reposition();
        this.GridFichajes.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// Starts training the card's player: BajarExperiencia runs every 0.01 s until StopUpLevel or a
    /// level up stops it. It does not start while a bottle refill is running, because the two share
    /// the counters and bars.
    /// </summary>
    public void UpLevel()
    {
        if (this.j != null && !this.llenandobotella)
        {
            float experienciaMaxima = this.j.valorexperienciamaxima;
            this.experienciaActual = this.j.valorexperienciaactual;
            this.nivelActual = this.j.valornivelactual;
            this.energiaActual = this.j.valorenergiaactual;
            this.EnergiaMaxima = this.j.valorenergiamaxima;
            this.experienciafilledvalue = 1f / experienciaMaxima;
            this.energiafilledvalue = 1f / this.EnergiaMaxima;
            base.InvokeRepeating("BajarExperiencia", 0.01f, 0.01f);
        }
    }

    /// <summary>
    /// Saves the counters reached so far, stops the tick and reloads j. It is skipped right after a
    /// level up, because that path has already saved through ActualizarJugadorAlSubirNivel.
    /// </summary>
    public void StopUpLevel()
    {
        if (!this.NivelSubido)
        {
            Singleton<Manager>.Instance.ActualizarJugadorAlSubirExperiencia(this.j.idjugador, this.experienciaActual, this.energiaActual, this.nivelActual);
            Singleton<Manager>.Instance.ActualizarPlayerPrefPoder(this.objPlayer.poder);
            base.CancelInvoke("BajarExperiencia");
            this.j = Singleton<Manager>.Instance.RecuperarJugadorActual(this.j.numerocampo);
        }
    }

    /// <summary>
    /// One training tick. It adds one experience point and costs one power, and every 8th tick also
    /// costs one energy. Example: with a maximum of 100 experience, the bar fills after 100 ticks,
    /// about one second, costing 100 power and 12 energy. The tick stops when energy or power runs
    /// out or the player is already at the maximum level.
    /// </summary>
    private void BajarExperiencia()
    {
        if (this.flEnergia.fillAmount > 0f && this.objPlayer.poder > 0 && this.j.valornivelactual < this.j.valornivelmaximo)
        {
            this.contadorEnergia++;
            if (this.contadorEnergia >= 8)
            {
                this.energiaActual--;
                this.flEnergia.fillAmount -= this.energiafilledvalue;
                this.flEnergiaAtributo.fillAmount -= this.energiafilledvalue;
                this.flEnergiaCampo.fillAmount -= this.energiafilledvalue;
                if (this.energiaActual >= 0)
                {
                    this.lbCounterEnergia.text = this.energiaActual + " / " + this.j.valorenergiamaxima;
                    this.lbCounterEnergiaAtributo.text = this.energiaActual + " / " + this.j.valorenergiamaxima;
                }
                this.contadorEnergia = 0;
            }
            // Rounds to 4 places so that float sums landing just below 1 after many steps still
            // count as a full bar.
            if (System.Math.Round(this.flExperiencia.fillAmount, 4) < 1.0)
            {
                this.flExperiencia.fillAmount += this.experienciafilledvalue;
                this.lbCounterExperiencia.text = this.experienciaActual + " / " + this.j.valorexperienciamaxima;
                this.experienciaActual++;
                this.objPlayer.poder--;
                this.lbPoder.text = this.objPlayer.poder.ToString();
            }
            else
            {
                // Level gained: experience resets to 0 and the new level is saved. NivelSubido
                // keeps StopUpLevel from overwriting it. The stars to spend come from j, the tick
                // stops and the level-up panel opens.
                this.nivelActual++;
                this.flExperiencia.fillAmount = 0f;
                this.experienciaActual = 0;
                this.lbCounterExperiencia.text = this.experienciaActual + " / " + this.j.valorexperienciamaxima;
                this.NivelSubido = true;
                Singleton<Manager>.Instance.ActualizarJugadorAlSubirNivel(this.j.idjugador, this.experienciaActual, this.energiaActual, this.nivelActual);
                Singleton<Manager>.Instance.ActualizarPlayerPrefPoder(this.objPlayer.poder);
                if (this.j.valornivelmaximo == this.nivelActual)
                {
                    this.lbNivelActual.text = "Level MAX " + this.j.posicion;
                    this.lbNivelActual.color = new Color(1f, 0.3f, 0.3f, 1f);
                }
                else
                {
                    this.lbNivelActual.text = string.Concat(new object[]
                    {
                        "Level ",
                        this.nivelActual,
                        " / ",
                        this.j.valornivelmaximo,
                        "  ",
                        this.j.posicion
                    });
                    this.lbNivelActual.color = Color.white;
                }
                Singleton<Manager>.Instance.PlaySound(AUDIO_CARTA_APARECER);
                this.totalEstrellas = this.j.valorEstrellas;
                base.CancelInvoke("BajarExperiencia");
                UnityEngine.Analytics.Analytics.CustomEvent("Sube de nivel");
                this.ShowPanelSubirNivel();
            }
        }
        else
        {
            // Each failed condition opens its own message window, so several windows can be
            // requested from one tick.
            this.StopUpLevel();
            Singleton<Manager>.Instance.PlaySound("052 Cancelar");
            if (this.flEnergia.fillAmount <= 0f)
            {
                this.guiHeaderLogic.MostrarVentanaMensaje("windowexperience", false);
            }
            if (this.objPlayer.poder <= 0)
            {
                this.guiHeaderLogic.MostrarVentanaMensaje("windowpower", false);
            }
            if (this.j.valornivelactual == this.j.valornivelmaximo)
            {
                this.guiHeaderLogic.MostrarVentanaMensaje("windowlevel", false);
            }
        }
    }

    /// <summary>
    /// Spends one star to raise the named attribute by 5, clamped to 999. For example velocidad 62
    /// becomes 67, and 997 becomes 999. An attribute already at 999 plays the cancel sound and
    /// keeps the star; an unknown name starts from 0.
    /// </summary>
    public void SubirAtributo(string textoatributo)
    {
        int atributoActual = 0;
        if (this.totalEstrellas > 0)
        {
            int valorActualAtributo = 0;
            switch (textoatributo)
            {
                case "pase":
                    valorActualAtributo = this.j.valorpase;
                    break;
                case "velocidad":
                    valorActualAtributo = this.j.valorvelocidad;
                    break;
                case "defensa":
                    valorActualAtributo = this.j.valordefensa;
                    break;
                case "regate":
                    valorActualAtributo = this.j.valorregate;
                    break;
                case "disparo":
                    valorActualAtributo = this.j.valordisparo;
                    break;
            }
            if (valorActualAtributo == 999)
            {
                Singleton<Manager>.Instance.PlaySound("052 Cancelar");
                return;
            }
            Singleton<Manager>.Instance.PlaySound(AUDIO_EVENTO);
            int aumentoAtributo = Mathf.Clamp(valorActualAtributo + CANTIDAD_AUMENTO_ATRIBUTO, 0, 999);
            atributoActual = Singleton<Manager>.Instance.ActualizarAtributoJugador(this.j.idjugador, textoatributo, aumentoAtributo);
            this.lbValorGlobal.text = atributoActual.ToString();
            // Reloads j so the card and later raises see the saved attribute value.
            this.j = Singleton<Manager>.Instance.RecuperarJugador(this.j.numerocampo, false);
            this.totalEstrellas--;
            // Hides the stars already spent: 2 left hides the third, 1 left hides the second and
            // third, and 0 left hides the first.
            switch (this.totalEstrellas)
            {
                case 0:
                    this.spEstrellasNivel1.gameObject.SetActive(false);
                    break;
                case 1:
                    this.spEstrellasNivel2.gameObject.SetActive(false);
                    this.spEstrellasNivel3.gameObject.SetActive(false);
                    break;
                case 2:
                    this.spEstrellasNivel3.gameObject.SetActive(false);
                    break;
            }
            this.ScriptCarta.RellenarCamposCarta(this.j.nombre, this.j.valorvelocidad, this.j.valordefensa, this.j.valorpase, this.j.valorregate, this.j.valordisparo, this.j.valorglobal, this.j.valorexperienciaactual, this.j.valorexperienciamaxima, this.j.valorenergiaactual, this.j.valorenergiamaxima, this.j.valornivelactual, this.j.valornivelmaximo, this.j.posicion, this.j.valorfoto, this.j.valorEstrellas, this.lbValorGlobal);
        }
        // When no stars are left, the level-up state ends, the attribute total is written to the
        // database, and the panel slides away after 0.5 s.
        if (this.totalEstrellas == 0)
        {
            this.NivelSubido = false;
            Singleton<Manager>.Instance.ActualizarAtributoJugadorBBDD(this.j.idjugador, atributoActual);
            base.Invoke("HidePanelSubirNivel", 0.5f);
        }
    }

    /// <summary>
    /// Loads the player in field slot JugadorRecibido onto the card. Energy is clamped between 0
    /// and the maximum for display only. Then up to two skills are shown by matching idHabilidad1
    /// and idHabilidad2 against the loaded list, and the field energy bar is kept for the ticks.
    /// </summary>
    public void FillCard(int JugadorRecibido, UISprite filledJugadorActual, UILabel lbValorGlobalAux)
    {
        this.j = Singleton<Manager>.Instance.RecuperarJugador(JugadorRecibido, true);
        this.lbValorGlobal = lbValorGlobalAux;
        int EnergiaActualCalculada = Mathf.Clamp(this.j.valorenergiaactual, 0, this.j.valorenergiamaxima);
        if (this.j != null)
        {
            this.ScriptCarta.RellenarCamposCarta(this.j.nombre, this.j.valorvelocidad, this.j.valordefensa, this.j.valorpase, this.j.valorregate, this.j.valordisparo, this.j.valorglobal, this.j.valorexperienciaactual, this.j.valorexperienciamaxima, EnergiaActualCalculada, this.j.valorenergiamaxima, this.j.valornivelactual, this.j.valornivelmaximo, this.j.posicion, this.j.valorfoto, this.j.valorEstrellas, null);
            // A matched first skill sets the count to "1" and hides the second skill's sprite and
            // label; a matched second skill below then raises the count to "2" and shows them
            // again.
            if (this.j.idHabilidad1 != 0)
            {
                foreach (Habilidad habilidadJugadorCarta in this.habilidades)
                {
                    if (habilidadJugadorCarta.idhabilidad == this.j.idHabilidad1)
                    {
                        GameObject.Find("lbCantidadHabilidades").GetComponent<UILabel>().text = "1";
                        this.spHabilidad1.enabled = true;
                        this.lbHabilidad1.enabled = true;
                        this.spHabilidad1.spriteName = habilidadJugadorCarta.poder.ToString();
                        // Skill text reads as "+" plus the bonus, a percent sign and the localized
                        // attribute, such as "+15% " followed by the translation of the atributo
                        // key.
                        this.lbHabilidad1.text = "+" + habilidadJugadorCarta.bonificacion + "% " + Localization.Get(habilidadJugadorCarta.atributo);
                        this.spHabilidad2.enabled = false;
                        this.lbHabilidad2.enabled = false;
                    }
                }
            }
            if (this.j.idHabilidad2 != 0)
            {
                foreach (Habilidad habilidadJugadorCarta2 in this.habilidades)
                {
                    if (habilidadJugadorCarta2.idhabilidad == this.j.idHabilidad2)
                    {
                        GameObject.Find("lbCantidadHabilidades").GetComponent<UILabel>().text = "2";
                        this.spHabilidad2.enabled = true;
                        this.lbHabilidad2.enabled = true;
                        this.spHabilidad2.spriteName = habilidadJugadorCarta2.poder.ToString();
                        this.lbHabilidad2.text = "+" + habilidadJugadorCarta2.bonificacion + "% " + Localization.Get(habilidadJugadorCarta2.atributo);
                    }
                }
            }
            if (this.j.idHabilidad2 == 0 && this.j.idHabilidad1 == 0)
            {
                GameObject.Find("lbCantidadHabilidades").GetComponent<UILabel>().text = "0";
                this.spHabilidad1.enabled = false;
                this.lbHabilidad1.enabled = false;
                this.spHabilidad2.enabled = false;
                this.lbHabilidad2.enabled = false;
            }
            this.flEnergiaCampo = filledJugadorActual;
        }
    }

    /// <summary>
    /// Fills the grid with market cards, highest valorglobal first, stopping after 50. Each card's
    /// GestionButton children get the player id: index 0 flips the card and index 1 buys or sells.
    /// In buy mode one locked-tournament card is added at the end, for the first tournament with
    /// mercadodesbloqueado equal to 1.
    /// </summary>
    public void CargarMercadoFichajes(bool Comprar)
    {
        List<Jugador> listMercado;
        if (Comprar)
        {
            listMercado = Singleton<Manager>.Instance.CargarDatosMercado();
        }
        else
        {
            listMercado = Singleton<Manager>.Instance.RecuperarJugadoresVenta();
        }
        listMercado = listMercado.OrderByDescending((Jugador p) => p.valorglobal).ToList<Jugador>();
        int i = 0;
        foreach (Jugador jugadorMercado in listMercado)
        {
            GameObject CartaInstancia = NGUITools.AddChild(this.GridFichajes.gameObject, this.CartaPrefab);
            GestionButton[] componenteGestionFichajes = CartaInstancia.transform.GetComponentsInChildren<GestionButton>();
            if (Comprar)
            {
                componenteGestionFichajes[1].function = GestionButton.MenuButtonFunction.BuyPlayer;
            }
            else
            {
                componenteGestionFichajes[1].function = GestionButton.MenuButtonFunction.SellPlayer;
            }

            componenteGestionFichajes[0].function = GestionButton.MenuButtonFunction.VoltearCartaFichaje;

            for (int j = 0; j < componenteGestionFichajes.Length; j++)
            {
                componenteGestionFichajes[j].IdJugador = jugadorMercado.idjugador;
            }
            // The card is named by player id, so DestruirPlayerMercadoFichaje can find it by name
            // after a sale or purchase.
            CartaInstancia.name = jugadorMercado.idjugador.ToString();
            // The reward player from the last match gets the NewFichaje marker.
            if (jugadorMercado.idjugador == Singleton<Manager>.Instance.objetoFinPartido.idJugadorRecompensa)
            {
                CartaInstancia.transform.Find("NewFichaje").gameObject.SetActive(true);
            }
            ContenedorVariablesFichaje contenedorVariablesFichaje = CartaInstancia.transform.Find("ContenedorVariablesFichaje").GetComponent<ContenedorVariablesFichaje>();
            if (jugadorMercado.idHabilidad1 != 0)
            {
                foreach (Habilidad habilidadMercado in this.habilidades)
                {
                    if (habilidadMercado.idhabilidad == jugadorMercado.idHabilidad1)
                    {
                        contenedorVariablesFichaje.lbContadorHabilidadFichaje.text = "1";
                        contenedorVariablesFichaje.spHabilidad1Fichaje.enabled = true;
                        contenedorVariablesFichaje.lbHabilidad1Fichaje.enabled = true;
                        contenedorVariablesFichaje.spHabilidad1Fichaje.spriteName = habilidadMercado.poder.ToString();
                        contenedorVariablesFichaje.lbHabilidad1Fichaje.text = "+" + habilidadMercado.bonificacion + "% " + Localization.Get(habilidadMercado.atributo);
                        contenedorVariablesFichaje.spHabilidad2Fichaje.enabled = false;
                        contenedorVariablesFichaje.lbHabilidad2Fichaje.enabled = false;
                    }
                }
            }
            if (jugadorMercado.idHabilidad2 != 0)
            {
                foreach (Habilidad habilidadMercado in this.habilidades)
                {
                    if (habilidadMercado.idhabilidad == jugadorMercado.idHabilidad2)
                    {
                        contenedorVariablesFichaje.lbContadorHabilidadFichaje.text = "2";
                        contenedorVariablesFichaje.spHabilidad2Fichaje.enabled = true;
                        contenedorVariablesFichaje.lbHabilidad2Fichaje.enabled = true;
                        contenedorVariablesFichaje.spHabilidad2Fichaje.spriteName = habilidadMercado.poder.ToString();
                        contenedorVariablesFichaje.lbHabilidad2Fichaje.text = "+" + habilidadMercado.bonificacion + "% " + Localization.Get(habilidadMercado.atributo);
                    }
                }
            }
            if (jugadorMercado.idHabilidad2 == 0 && jugadorMercado.idHabilidad1 == 0)
            {
                contenedorVariablesFichaje.lbContadorHabilidadFichaje.text = "0";
                contenedorVariablesFichaje.spHabilidad1Fichaje.enabled = false;
                contenedorVariablesFichaje.lbHabilidad1Fichaje.enabled = false;
                contenedorVariablesFichaje.spHabilidad2Fichaje.enabled = false;
                contenedorVariablesFichaje.lbHabilidad2Fichaje.enabled = false;
            }
            CartaInstancia.GetComponent<MostrarDatosFichaje>().valorNombre.text = jugadorMercado.nombre.ToString();
            CartaInstancia.GetComponent<MostrarDatosFichaje>().valorDefensa.text = jugadorMercado.valordefensa.ToString();
            CartaInstancia.GetComponent<MostrarDatosFichaje>().valorVelocidad.text = jugadorMercado.valorvelocidad.ToString();
            CartaInstancia.GetComponent<MostrarDatosFichaje>().valorRegate.text = jugadorMercado.valorregate.ToString();
            CartaInstancia.GetComponent<MostrarDatosFichaje>().valorPase.text = jugadorMercado.valorpase.ToString();
            CartaInstancia.GetComponent<MostrarDatosFichaje>().valorDisparo.text = jugadorMercado.valordisparo.ToString();
            CartaInstancia.GetComponent<MostrarDatosFichaje>().valorGlobal.text = jugadorMercado.valorglobal.ToString();
            CartaInstancia.GetComponent<MostrarDatosFichaje>().valorEnergia.text = jugadorMercado.valorenergiaactual.ToString();

            CartaInstancia.GetComponent<MostrarDatosFichaje>().valorPrecioMoneda.text = jugadorMercado.valorPrecioMoneda.ToString();
            CartaInstancia.GetComponent<MostrarDatosFichaje>().valorPrecioPoder.text = jugadorMercado.valorPrecioPoder.ToString();

            CartaInstancia.GetComponent<MostrarDatosFichaje>().valorFoto.spriteName = jugadorMercado.valorfoto + "_fron";
            CartaInstancia.GetComponent<MostrarDatosFichaje>().totalEstrellas = jugadorMercado.valorEstrellas;
            CartaInstancia.GetComponent<MostrarDatosFichaje>().valorPosicion.text = string.Concat(new object[]
            {
                "Level ",
                jugadorMercado.valornivelactual,
                " / ",
                jugadorMercado.valornivelmaximo,
                " ",
                jugadorMercado.posicion
            });
            CartaInstancia.GetComponent<MostrarDatosFichaje>().valorCuerpo.spriteName = Singleton<Manager>.Instance.RetornarCuerpo(jugadorMercado.valorfoto, jugadorMercado.posicion);
            if (Comprar)
            {
                CartaInstancia.GetComponent<MostrarDatosFichaje>().lbBuy.text = "Buy";
            }
            else
            {
                CartaInstancia.GetComponent<MostrarDatosFichaje>().lbBuy.text = "Sell";
            }
            // Star sprite by star count; a count outside 1 to 3 keeps the prefab's sprite.
            switch (jugadorMercado.valorEstrellas)
            {
                case 1:
                    CartaInstancia.GetComponent<MostrarDatosFichaje>().valorEstrellas.spriteName = "estrellasCarta_01";
                    break;
                case 2:
                    CartaInstancia.GetComponent<MostrarDatosFichaje>().valorEstrellas.spriteName = "estrellasCarta_02";
                    break;
                case 3:
                    CartaInstancia.GetComponent<MostrarDatosFichaje>().valorEstrellas.spriteName = "estrellasCarta_03";
                    break;
            }
            i++;
            if (i >= 50)
            {
                break;
            }
        }
        if (Comprar)
        {
            foreach (Torneo datosTorneo in Singleton<Manager>.Instance.torneos)
            {
                if (datosTorneo.mercadodesbloqueado == 1)
                {
                    GameObject TorneoFichajeInstancia = NGUITools.AddChild(this.GridFichajes.gameObject, this.CartaPrefabTorneo);
                    TorneoFichajeInstancia.transform.Find("lbPowerTorneo").GetComponent<UILabel>().text = datosTorneo.preciodesbloqueo.ToString();
                    TorneoFichajeInstancia.transform.Find("lbCardTorneo").GetComponent<UILabel>().text = "Complete " + datosTorneo.nombre + " or UNLOCK NOW!";
                    TorneoFichajeInstancia.transform.Find("spTrophy").GetComponent<UISprite>().spriteName = "Torneo_" + datosTorneo.idTorneo;
                    TorneoFichajeInstancia.transform.Find("spUnlock").GetComponent<GestionButton>().torneoFichaje = datosTorneo.idTorneo;
                    TorneoFichajeInstancia.transform.Find("spUnlock").GetComponent<GestionButton>().poderAumentado = datosTorneo.preciodesbloqueo;
                    break;
                }
            }
        }
        this.GridFichajes.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        this.GridFichajes.Reposition();
    }

    private void Update()
    {
        // Escape is ignored while the store is open. Otherwise it goes back a level: from the main
        // screen it loads scene 1, and from the market or bottle panel it closes that panel and
        // returns to esGestionInicial.
        if (Input.GetKeyDown(KeyCode.Escape) && !Singleton<Manager>.Instance.esTienda)
        {
            switch (this.tipoPanel)
            {
                case GUIGestionLogic.panelActual.esGestionInicial:
                    {
                        Singleton<Manager>.Instance.CargarEscena(1);
                        break;
                    }
                case GUIGestionLogic.panelActual.esMercadoFichaje:
                    {
                        this.HidePanelMercado();
                        this.tipoPanel = GUIGestionLogic.panelActual.esGestionInicial;
                        break;
                    }
                case GUIGestionLogic.panelActual.esPanelBotella:
                    {
                        this.HidePanelBottle();
                        this.tipoPanel = GUIGestionLogic.panelActual.esGestionInicial;
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Shows or hides every card with the given star count. Children without MostrarDatosFichaje,
    /// such as the tournament card, are left alone.
    /// </summary>
    public void FiltrarStar(int estrellas, bool estrellaActiva)
    {
        for (int i = 0; i < this.GridFichajes.transform.childCount; i++)
        {
            MostrarDatosFichaje jugadorFiltro = this.GridFichajes.transform.GetChild(i).gameObject.GetComponent<MostrarDatosFichaje>();
            if (jugadorFiltro && jugadorFiltro.totalEstrellas == estrellas)
            {
                NGUITools.SetActive(this.GridFichajes.transform.GetChild(i).gameObject, estrellaActiva);
            }
        }
        this.GridFichajes.Reposition();
        this.ScrollCompra.ResetPosition();
    }


    /// <summary>
    /// Unlocks a tournament's players. The tournament is marked unlocked in memory and in the
    /// database, and the player's fichajetorneo only moves upward: stored 2 and unlocking 3 gives
    /// 3, while unlocking 1 keeps 2. The new cards are marked NewFichaje, the tapped lock card is
    /// destroyed, and the next locked tournament card is appended. Filters are reset and the grid
    /// is trimmed to 50.
    /// </summary>
    public void AddPlayers(int torneoFichajeRecibido, GameObject objetoCarta)
    {
        List<Jugador> listTorneoFichaje = Singleton<Manager>.Instance.RecuperarJugadorTorneo(torneoFichajeRecibido);
        foreach (Torneo datosTorneo in Singleton<Manager>.Instance.torneos)
        {
            if (datosTorneo.idTorneo == torneoFichajeRecibido)
            {
                datosTorneo.mercadodesbloqueado = 0;
                Singleton<CargarBBDD>.Instance.TorneoFichajeDesbloqueado(datosTorneo.idTorneo);
                if (Singleton<Manager>.Instance.objetoplayer.fichajetorneo < datosTorneo.idTorneo)
                {
                    Singleton<Manager>.Instance.objetoplayer.fichajetorneo = datosTorneo.idTorneo;
                    Singleton<CargarBBDD>.Instance.ActualizarPlayerPrefTorneoFichaje(datosTorneo.idTorneo);
                }
            }
        }
        foreach (Jugador jugadorMercado in listTorneoFichaje)
        {
            GameObject CartaInstancia = NGUITools.AddChild(this.GridFichajes.gameObject, this.CartaPrefab);
            CartaInstancia.transform.Find("NewFichaje").gameObject.SetActive(true);
            CartaInstancia.name = jugadorMercado.idjugador.ToString();
            CartaInstancia.GetComponent<MostrarDatosFichaje>().rellenocarta.GetComponentInChildren<GestionButton>().IdJugador = int.Parse(CartaInstancia.name);
            CartaInstancia.GetComponent<MostrarDatosFichaje>().valorNombre.text = jugadorMercado.nombre.ToString();
            CartaInstancia.GetComponent<MostrarDatosFichaje>().valorDefensa.text = jugadorMercado.valordefensa.ToString();
            CartaInstancia.GetComponent<MostrarDatosFichaje>().valorRegate.text = jugadorMercado.valorregate.ToString();
            CartaInstancia.GetComponent<MostrarDatosFichaje>().valorPase.text = jugadorMercado.valorpase.ToString();
            CartaInstancia.GetComponent<MostrarDatosFichaje>().valorDisparo.text = jugadorMercado.valordisparo.ToString();
            CartaInstancia.GetComponent<MostrarDatosFichaje>().valorGlobal.text = jugadorMercado.valorglobal.ToString();
            CartaInstancia.GetComponent<MostrarDatosFichaje>().valorEnergia.text = jugadorMercado.valorenergiaactual.ToString();
            CartaInstancia.GetComponent<MostrarDatosFichaje>().valorPrecioMoneda.text = jugadorMercado.valorPrecioMoneda.ToString();
            CartaInstancia.GetComponent<MostrarDatosFichaje>().valorPrecioPoder.text = jugadorMercado.valorPrecioPoder.ToString();

            CartaInstancia.GetComponent<MostrarDatosFichaje>().valorFoto.spriteName = jugadorMercado.valorfoto + "_fron";
            CartaInstancia.GetComponent<MostrarDatosFichaje>().totalEstrellas = jugadorMercado.valorEstrellas;
            CartaInstancia.GetComponent<MostrarDatosFichaje>().valorVelocidad.text = jugadorMercado.valorvelocidad.ToString();
            CartaInstancia.GetComponent<MostrarDatosFichaje>().valorPosicion.text = string.Concat(new object[]
            {
                "Level ",
                jugadorMercado.valornivelactual,
                " / ",
                jugadorMercado.valornivelmaximo,
                " ",
                jugadorMercado.posicion
            });
            CartaInstancia.GetComponent<MostrarDatosFichaje>().valorCuerpo.spriteName = Singleton<Manager>.Instance.RetornarCuerpo(jugadorMercado.valorfoto, jugadorMercado.posicion);
            switch (jugadorMercado.valorEstrellas)
            {
                case 1:
                    CartaInstancia.GetComponent<MostrarDatosFichaje>().valorEstrellas.spriteName = "Lista_star01";
                    break;
                case 2:
                    CartaInstancia.GetComponent<MostrarDatosFichaje>().valorEstrellas.spriteName = "Lista_star02";
                    break;
                case 3:
                    CartaInstancia.GetComponent<MostrarDatosFichaje>().valorEstrellas.spriteName = "Lista_star03";
                    break;
            }
        }
        NGUITools.Destroy(objetoCarta);
        foreach (Torneo datosTorneo in Singleton<Manager>.Instance.torneos)
        {
            if (datosTorneo.mercadodesbloqueado == 1)
            {
                GameObject TorneoFichajeInstancia = NGUITools.AddChild(this.GridFichajes.gameObject, this.CartaPrefabTorneo);
                TorneoFichajeInstancia.transform.Find("lbPowerTorneo").GetComponent<UILabel>().text = datosTorneo.preciodesbloqueo.ToString();
                TorneoFichajeInstancia.transform.Find("lbCardTorneo").GetComponent<UILabel>().text = "Complete " + datosTorneo.nombre + " or UNLOCK NOW!";
                TorneoFichajeInstancia.transform.Find("spTrophy").GetComponent<UISprite>().spriteName = "Torneo_" + datosTorneo.idTorneo;
                TorneoFichajeInstancia.transform.Find("spUnlock").GetComponent<GestionButton>().torneoFichaje = datosTorneo.idTorneo;
                TorneoFichajeInstancia.transform.Find("spUnlock").GetComponent<GestionButton>().poderAumentado = datosTorneo.preciodesbloqueo;
                break;
            }
        }
        GameObject[] estrellasFiltro = GameObject.FindGameObjectsWithTag("estrellas");
        for (int i = 0; i < estrellasFiltro.Length; i++)
        {
            GameObject estrella = estrellasFiltro[i];
            estrella.GetComponent<UIToggle>().value = true;
            estrella.GetComponent<GestionButton>().estrellaActiva = false;
        }
        this.FiltrarStar(1, true);
        this.FiltrarStar(2, true);
        this.FiltrarStar(3, true);
        this.OrganizarJugadores();
        this.GridFichajes.Reposition();
        this.GridFichajes.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// Sells a player if the team has more than 11. The static estaVendiendo flag blocks another
    /// sale until DestruirPlayerMercadoFichaje clears it 0.2 s later. The card then shows the first
    /// player with idEquipo 1, and when the returned field slot is above 0 that slot object, found
    /// by its number, is emptied.
    /// </summary>
    public void SellPlayer(int JugadorRecibido)
    {
        if (!GestionCambio.estaVendiendo)
        {
            int jugadoresEquipo = Singleton<Manager>.Instance.CalcularJugadoresEquipoUsuario();
            if (jugadoresEquipo > 11)
            {
                int numeroCampoActualizado = Singleton<Manager>.Instance.BorrarYActualizarJugadorAlVender(JugadorRecibido);
                foreach (Jugador jugadorTemporal in Singleton<Manager>.Instance.jugadores)
                {
                    if (jugadorTemporal.idEquipo == 1)
                    {
                        this.j = Singleton<Manager>.Instance.RecuperarJugador(jugadorTemporal.numerocampo, true);
                        UISprite flEnergiaJugadorActual = GameObject.Find("spEnergyCard").GetComponent<UISprite>();
                        UILabel lbValorGlobalAux = GameObject.Find("lbValueCard").GetComponent<UILabel>();
                        this.FillCard(this.j.numerocampo, flEnergiaJugadorActual, lbValorGlobalAux);
                        break;
                    }
                }
                if (numeroCampoActualizado > 0)
                {
                    GestionCambio.estaVendiendo = true;
                    this.lbPoder.text = Singleton<Manager>.Instance.objetoplayer.poder.ToString();
                    this.lbMonedas.text = Singleton<Manager>.Instance.objetoplayer.monedas.ToString();
                    base.StartCoroutine(this.DestruirPlayerMercadoFichaje(JugadorRecibido));
                    CampoDragDropItem DejarCampoVacio = GameObject.Find(numeroCampoActualizado.ToString()).GetComponent<CampoDragDropItem>();
                    DejarCampoVacio.DejarVacioJugadorCampo();
                }
            }
            else
            {
                this.guiHeaderLogic.MostrarVentanaMensaje("ventanavender", false);
            }
        }
    }

    /// <summary>
    /// Buys a player. A result of 999 from ActualizarCompraFichaje opens the ventanacomprar
    /// message. A positive slot, while no purchase is pending, places the player on the field,
    /// clears the reward marker if this was the reward player, refreshes the totals and unlocks
    /// achievement 8. Any other result opens the store.
    /// </summary>
    public void BuyPlayer(int JugadorRecibido)
    {
        int numeroCampoOcupado = Singleton<Manager>.Instance.ActualizarCompraFichaje(JugadorRecibido);
        if (numeroCampoOcupado != 999)
        {
            if (numeroCampoOcupado > 0 && !GestionCambio.estaComprando)
            {
                GestionCambio.estaComprando = true;
                if (JugadorRecibido == PlayerPrefs.GetInt("idJugadorRecompensa"))
                {
                    PlayerPrefs.SetInt("idJugadorRecompensa", 0);
                    this.objNewMarket.SetActive(false);
                }
                Singleton<Manager>.Instance.ActualizarJugadorComprado(JugadorRecibido);
                this.j = Singleton<Manager>.Instance.RecuperarJugadorActual(numeroCampoOcupado);
                CampoDragDropItem PonerCampoOcupado = GameObject.Find(this.j.numerocampo.ToString()).GetComponent<CampoDragDropItem>();
                PonerCampoOcupado.RellenarHuecoJugador(this.j);
                this.lbPoder.text = Singleton<Manager>.Instance.objetoplayer.poder.ToString();
                this.lbMonedas.text = Singleton<Manager>.Instance.objetoplayer.monedas.ToString();
                base.StartCoroutine(this.DestruirPlayerMercadoFichaje(JugadorRecibido));
                GameObject.Find("Manager").GetComponent<Google_Play_Games_Manager>().DesbloquearLogro(8);
            }
            else
            {
                Singleton<Manager>.Instance.PlaySound("052 Cancelar");
                this.guiHeaderLogic.tipoPanel = GUIHeaderLogic.panelActual.esTienda;
                this.guiHeaderLogic.HideMessageWindowPanel();
                Singleton<Manager>.Instance.esTienda = true;
                Singleton<Manager>.Instance.PlaySound(AUDIO_CARTA_APARECER);
                this.guiHeaderLogic.ShowPanelTienda();
                GameObject.Find("StoreSoccerKit").GetComponent<SoccerHeroesStoreKit>().Enlazar();
            }
        }
        else
        {
            this.guiHeaderLogic.MostrarVentanaMensaje("ventanacomprar", false);
        }
    }

    /// <summary>
    /// After 0.2 s both static buy and sell flags are cleared, and the card named by the player id
    /// under objetoFichajes is removed from the grid.
    /// </summary>
    private IEnumerator DestruirPlayerMercadoFichaje(int JugadorRecibido)
    {
        yield return new WaitForSeconds(0.2f);
        GestionCambio.estaVendiendo = false;
        GestionCambio.estaComprando = false;
        Transform jugadorMercadoBorrar = this.objetoFichajes.transform.FindChild(JugadorRecibido.ToString());
        if (jugadorMercadoBorrar.gameObject != null)
        {
            NGUITools.Destroy(jugadorMercadoBorrar.gameObject);
            this.GridFichajes.transform.parent.GetComponent<UIScrollView>().ResetPosition();
            this.GridFichajes.Reposition();
        }
        yield break;
    }

    /// <summary>
    /// Saves the countdown as "00:mm:ss" with the current time of day, then loads scene 1. The
    /// minutes and seconds are ints, so D2 pads them: 4 minutes 7 seconds is saved as 00:04:07.
    /// </summary>
    public void GoToMenu()
    {
        base.CancelInvoke("RealizarCuentaAtras");
        string timeAllLeft = string.Format("{0:D2}:{1:D2}:{2:D2}", new object[]
        {
            "00",
            this._minutosRestantes,
            this._segundosRestantes
        });
        string currentTime = string.Format("{0:D2}:{1:D2}:{2:D2}", new object[]
        {
            DateTime.Now.Hour.ToString(),
            DateTime.Now.Minute.ToString(),
            DateTime.Now.Second.ToString()
        });
        PlayerPrefs.SetString("ultimotiempoguardado", currentTime);
        PlayerPrefs.SetString("tiemporestante", timeAllLeft);
        Singleton<Manager>.Instance.CargarEscena(1);
    }

    /// <summary>
    /// Needs 11 players on the field; with fewer the ventana11 message opens. Otherwise the
    /// countdown is saved as in GoToMenu and scene 3 loads. The interstitial is cached before the
    /// check.
    /// </summary>
    public void GoToMatch()
    {
        AdsLibManager.CacheInterstitial(base.name);
        int jugadoresEnCampo = Singleton<Manager>.Instance.RecuperarJugadoresCampo();
        if (jugadoresEnCampo < 11)
        {
            this.guiHeaderLogic.MostrarVentanaMensaje("ventana11", false);
        }
        else
        {
            string timeAllLeft = string.Format("{0:D2}:{1:D2}:{2:D2}", new object[]
            {
                "00",
                this._minutosRestantes,
                this._segundosRestantes
            });
            string currentTime = string.Format("{0:D2}:{1:D2}:{2:D2}", new object[]
            {
                DateTime.Now.Hour.ToString(),
                DateTime.Now.Minute.ToString(),
                DateTime.Now.Second.ToString()
            });
            PlayerPrefs.SetString("ultimotiempoguardado", currentTime);
            PlayerPrefs.SetString("tiemporestante", timeAllLeft);
            Singleton<Manager>.Instance.CargarEscena(3);
        }
    }

    /// <summary>
    /// Same as GoToMatch, but loads scene 5.
    /// </summary>
    public void GoToMatchOnline()
    {
        AdsLibManager.CacheInterstitial(base.name);
        int jugadoresEnCampo = Singleton<Manager>.Instance.RecuperarJugadoresCampo();
        if (jugadoresEnCampo < 11)
        {
            this.guiHeaderLogic.MostrarVentanaMensaje("ventana11", false);
        }
        else
        {
            string timeAllLeft = string.Format("{0:D2}:{1:D2}:{2:D2}", new object[]
            {
                "00",
                this._minutosRestantes,
                this._segundosRestantes
            });
            string currentTime = string.Format("{0:D2}:{1:D2}:{2:D2}", new object[]
            {
                DateTime.Now.Hour.ToString(),
                DateTime.Now.Minute.ToString(),
                DateTime.Now.Second.ToString()
            });
            PlayerPrefs.SetString("ultimotiempoguardado", currentTime);
            PlayerPrefs.SetString("tiemporestante", timeAllLeft);
            Singleton<Manager>.Instance.CargarEscena(5);
        }
    }

    /// <summary>
    /// On resume the remaining time is worked out again from PlayerPrefs, which starts a new tick.
    /// On pause the tick is cancelled and the current countdown is saved, so the time away is
    /// subtracted on return.
    /// </summary>
    private void OnApplicationPause(bool Pausa)
    {
        if (!Pausa)
        {
            this.CalcularTiempoRestanteParaLlenarEnergia();
        }
        else
        {
            base.CancelInvoke("RealizarCuentaAtras");
            string timeAllLeft = string.Format("{0:D2}:{1:D2}:{2:D2}", new object[]
            {
                "00",
                this._minutosRestantes,
                this._segundosRestantes
            });
            string currentTime = string.Format("{0:D2}:{1:D2}:{2:D2}", new object[]
            {
                DateTime.Now.Hour.ToString(),
                DateTime.Now.Minute.ToString(),
                DateTime.Now.Second.ToString()
            });
            PlayerPrefs.SetString("ultimotiempoguardado", currentTime);
            PlayerPrefs.SetString("tiemporestante", timeAllLeft);
        }
    }

    /// <summary>
    /// Panel state used by Update; nothing has no Escape action.
    /// </summary>
    public enum panelActual
    {
        esGestionInicial,
        esMercadoFichaje,
        esPanelBotella,
        nothing
    }
}
