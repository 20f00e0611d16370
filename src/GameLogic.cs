/*
 * Runs a match between the user's team and a CPU or online opponent, as one scene-wide instance
 * reached through SingletonGameLogic. Awake loads both squads, builds a radar marker for each
 * player and starts the match clock, and Start picks the attack and defence music. Kickoff,
 * possession changes and the half-time and full-time coroutines queue clips on the
 * AnimationManager and wait for one-shot aviso flags that ConsumirAviso clears. The duel resolvers
 * for pass interception, shots, and dribbles against a tackle or a hold blend weighted attributes,
 * add skill bonuses from playerController and iaController, and settle the outcome with GanaProb1.
 * The shared flags esperando and tiempoParado gate both the energy drain and the clock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Clase para guardar el estado general del juego.
/// </summary>
public class GameLogic : SingletonGameLogic<GameLogic> {
	
	public bool latieneportero;

    public IAController iaController;

	#region Ofensivos, Defensivos y Regate
	/// <summary>
	/// Each action value blends a main attribute with speed using weights that add up to 1. For a
	/// pass with valorpase 80 and valorvelocidad 60 the value is 80*0.7 + 60*0.3 = 74.
	/// </summary>
	private const float ATRB_PAS_PARA_PASAR = 0.7f;
    private const float ATRB_VEL_PARA_PASAR = 0.3f;
    private const float ATRB_DEF_PARA_INTERCEPTAR_PASE = 0.7f;
    private const float ATRB_VEL_PARA_INTERCEPTAR_PASE = 0.3f;

    private const float ATRB_ATQ_PARA_CHUTAR = 0.7f;
    private const float ATRB_VEL_PARA_CHUTAR = 0.3f;

    private const float ATRB_DEF_PARA_EVITAR_GOL = 0.7f;
    private const float ATRB_VEL_PARA_EVITAR_GOL = 0.3f;

    private const float ATRB_REG_PARA_REGATE = 0.7f;
    private const float ATRB_VEL_PARA_REGATE = 0.3f;
    private const float ATRB_DEF_PARA_INTERCEPTAR_REGATE = 0.7f;
    private const float ATRB_VEL_PARA_INTERCEPTAR_REGATE = 0.3f;
    #endregion

    private const float VALOR_MIN_PENALIZACION_PARA_PASE = 0.7f;
    /// <summary>
    /// Lowest multiplier a shot keeps in ConsigueAtajar when taken from the far end of the distance
    /// range, so a long shot keeps 8% of its value.
    /// </summary>
    private const float VALOR_MIN_PENALIZACION_PARA_CHUTAR = 0.08f;

    public const string JUGADORES_PARENT_NAME = "Jugadores";
	/// <summary>
	/// Radius of the trigger sphere given to every outfield radar marker.
	/// </summary>
	public const float RADIUS_SPHERE_COLLIDER = 20;
    public const float RADIO_CENTRO_JUGADOR = 9;
	public const float DURACION_REAL_PARTE_EN_SEGUNDOS = 90;
	public const float DURACION_PARTE_JUEGO_EN_MINUTOS = 45;

	/// <summary>
	/// Energy costs used as thresholds: in the duels below, a side whose valorenergiaactual is
	/// under its cost loses without a roll.
	/// </summary>
	public const int GASTO_ENERGIA_POR_SEG_CORRER = 1;
	public const int GASTO_ENERGIA_PASE_NORMAL = 5;
	public const int GASTO_ENERGIA_REGATE = 5;
	public const int GASTO_ENERGIA_CHUTAR_NORMAL = 10;
	public const int GASTO_ENERGIA_ATAJAR = 5;
	public const int GASTO_ENERGIA_AGUANTAR = 0;
    public const int GASTO_ENERGIA_ENTRAR = 5;

    /// <summary>
    /// Seconds between ActualizaTiempo calls. Awake sets it to 2 before InitPartido schedules the
    /// repeat, so each game minute takes 2 real seconds.
    /// </summary>
    public float actualizacionTiempo;
    /// <summary>
    /// Clamp bounds for distances. In each pair the MAX_PROB constant is the shorter distance,
    /// where the chance is highest, and the MIN_PROB constant is the longer one.
    /// </summary>
    private const float DIST_MAX_PROB_CAPTURAR_PASE = 0.0035f;
    private const float DIST_MIN_PROB_CAPTURAR_PASE = 0.0176f;
    private const float DIST_MAX_PROB_MARCAR_GOL = 0.0869f;
    private const float DIST_MIN_PROB_MARCAR_GOL = 0.3163f;
    /// <summary>
    /// Multiplies the keeper's defence when the keeper's action is PorteroDespejar, so 50 becomes
    /// 57.5.
    /// </summary>
    private const float BONIFICACION_PORTERO_DESPEJANDO = 1.15f;
    /// <summary>
    /// Radius around the keeper within which CalculaJugadorRechace considers players for a rebound.
    /// </summary>
    private const float DIST_MAX_RECOGER_DESPEJE = 0.2937f;
    public int golesJugador;
	public int golesCPU;
	JugadorCampo _jugadorPosesion;
	public JugadorCampo jugadorTarjeta;
    [HideInInspector]
	public bool esFinPartido = false;
    [HideInInspector]
    public bool esDescanso = false;
    public JugadorCampo jugadorObjetivoPase;
    public JugadorCampo oponenteActual;
    public PlayerController.TiposAccion accionActual;
    /// <summary>
    /// Match minutes counted across both halves. ActualizaTiempo caps the count at 45 in the first
    /// half and at 90 in the second.
    /// </summary>
    public int tiempoPartido;

    public GUIIngameHeaderLogic guiHeader;
    public GUIIngameLogic gui;
    public UISprite campoRadar;
    public AnimationManager aniManager;
    public bool isGolDeOro;
    public bool isEntrada;
    public bool isFinParte;
    public bool actualizarGoles;
    [HideInInspector]
    public bool esGol;

    /// <summary>
    /// One-shot signals, one per animation clip. ConsumirAviso reads and clears them, and
    /// ResetAvisos clears them all.
    /// </summary>
    public bool avisoCorrerFrente = false;
    public bool avisoPorteroQuieto = false;
    public bool avisoCampoScroll = false;
    public bool avisoJugadorQuieto = false;
    public bool avisoGol = false;
    public bool avisoPorteroSiDespeja = false;
    public bool avisoEntradaSueloResolucion = false;
    public bool avisoTransicionResolucion = false;

    public bool animacionTerminada;
    public bool rompered;
    public bool porteroensuelo;

    public List<Jugador> datosJugadoresEquipoJugador;

    public PlayerController playerController = new PlayerController();
    
    /// <summary>
    /// True while play is held for animations or breaks. SetEsperando keeps it in step with the
    /// energy-drain coroutine.
    /// </summary>
    bool esperando = true;
    /// <summary>
    /// While true, the match clock does not advance and the keeper get-up countdown does not tick.
    /// </summary>
    public bool tiempoParado = true;
    public bool SaqueInicial = true;
    public int numeroParte = 1;
    int NUM_MAX_CANDIDATOS = 3;

    public List<Transform> oponentesEnTrayectoriaPase = new List<Transform>();
    public List<Tuple<JugadorCampo, PlayerController.TiposAccion, Habilidad>> oponentesQueEntran = new List<Tuple<JugadorCampo, PlayerController.TiposAccion, Habilidad>>();
    public List<JugadorCampo> jugadoresEquipoJugador = new List<JugadorCampo>();
    public List<JugadorCampo> jugadoresEquipoCPU = new List<JugadorCampo>();
    public Equipo equipoJugador = new Equipo(0, string.Empty, 0, string.Empty, 0, string.Empty, 0, string.Empty, string.Empty, false);
	public Equipo equipoCPU = new Equipo(0, string.Empty, 0, string.Empty, 0, string.Empty, 0, string.Empty, string.Empty, false);
    public Dictionary<JugadorCampo, PlayerController.TiposAccion> accionesPorJugador = new Dictionary<JugadorCampo, PlayerController.TiposAccion>();
    List<Vector2> pointsDraw = new List<Vector2>();

    string musicaAtaque = string.Empty;
    string musicaDefensa = string.Empty;

    /// <summary>
    /// Read once when the instance is constructed, so a later change to Manager.esOnline is not
    /// seen here.
    /// </summary>
    bool esOnline = Singleton<Manager>.Instance.esOnline;

    /// <summary>
    /// Protected so the only instance comes from the singleton base, not from new.
    /// </summary>
    protected GameLogic() {}

    /// <summary>
    /// Writes go through SetJugadorPosesion, which updates the radar sprites and the holder state.
    /// The setter must not receive null, because it reads the new holder's sprite straight away.
    /// </summary>
    public JugadorCampo jugadorPosesion
    {
        get { return _jugadorPosesion; }
        set { SetJugadorPosesion(value); }
    }

    /// <summary>
    /// Reads through jugadorPosesion, so it throws if nobody holds the ball yet.
    /// </summary>
    public int idEquipoPosesion
    {
        get { return jugadorPosesion.datos.idEquipo; }
    }

    /// <summary>
    /// The user's team takes the left side in the first half and the right side in the second, as
    /// ReposicionaJugadores applies.
    /// </summary>
    public bool estaJugadorEnLadoIzquierdo
    {
        get { return numeroParte == 1; }
    }
	
	
	/// <summary>
	/// Passing true restarts the get-up countdown from the beginning, because the named coroutine
	/// is stopped before it is started again. Passing false cancels the countdown.
	/// </summary>
	public void setPorteroensuelo(bool activo)
	{
		if (activo)
		{
			StopCoroutine("PorteroLevantarse");
			porteroensuelo=true;
			StartCoroutine("PorteroLevantarse");
		}
		else
		{
			porteroensuelo=false;
			StopCoroutine("PorteroLevantarse");	
		}
	}
	
	
	/// <summary>
	/// Counts 15 one-second steps but only decrements while the clock runs, so pauses lengthen the
	/// time the keeper stays down. At the end it clears the flag through setPorteroensuelo(false).
	/// </summary>
	IEnumerator PorteroLevantarse() 
	{
		//reutilizo esta rutina para aguantar al protero,mietras no se levanta y pasado el tiempo lo devuelvo al estado inicial
		int cuentaatras=15;
		while (cuentaatras>0)
		{
			if (tiempoParado==false)
			{
				yield return new WaitForSeconds(1.0f);
				cuentaatras--;
			}
			else
			{
				yield return new WaitForSeconds(1.0f);	
			}
		}
		setPorteroensuelo(false);
		
		
	}

    /// <summary>
    /// The opposing keeper of whoever holds the ball, found by PorteroObjetivo.
    /// </summary>
    public JugadorCampo porteroAChutar
    {
        get { return PorteroObjetivo(jugadorPosesion); }
    }

    /// <summary>
    /// Subscribing only while enabled keeps AnimacionTerminada from firing on a disabled instance.
    /// OnDisable removes the same handler.
    /// </summary>
    void OnEnable() {
        AnimAvisoFinalSecuencia.OnSequenceFinished += AnimacionTerminada;
    }

    void OnDisable() {
        AnimAvisoFinalSecuencia.OnSequenceFinished -= AnimacionTerminada;
    }

	/// <summary>
	/// gui and campoRadar must be found before InitPartido, because building the players parents
	/// them to the radar and repositioning calls into gui.
	/// </summary>
	void Awake()
	{
        actualizacionTiempo = 2.0f;
        guiHeader = GameObject.FindObjectOfType<GUIIngameHeaderLogic> ();
		gui = GameObject.FindObjectOfType<GUIIngameLogic>();
        campoRadar = gui.campo.GetComponent<UISprite>();
		InitPartido();
        aniManager = GameObject.FindObjectOfType<AnimationManager>();
        iaController = gui.GetComponent<IAController>();
	}
	
	// Use this for initialization
	void Start () 
	{
        // Refreshes the header and starts the crowd sound, then chooses the attack and defence
        // track pair. Offline the pair follows the CPU difficulty; online it is random. An unknown
        // difficulty leaves both names empty.
        guiHeader.UpdateGUIHeader();
        Singleton<Manager>.Instance.PlaySoundOnPlayList("Estadio");

        if (!esOnline) {
            switch (equipoCPU.dificultad) {
                case "dificultadfacil":
                    musicaAtaque = "Attack!";
                    musicaDefensa = "Defense";
                    break;
                case "dificultadmedia":
                    musicaAtaque = "C'mon Guys!";
                    musicaDefensa = "Troubles";
                    break;
                case "dificultaddificil":
                    musicaAtaque = "Rookie Star";
                    musicaDefensa = "Eternal Rivals";
                    break;
                default:
                    break;
            }
        } else {
            // With int bounds the upper bound is excluded, so this yields 1, 2 or 3 and every case
            // is covered.
            switch (UnityEngine.Random.Range(1, 4)) {
                case 1:
                    musicaAtaque = "Attack!";
                    musicaDefensa = "Defense";
                    break;
                case 2:
                    musicaAtaque = "C'mon Guys!";
                    musicaDefensa = "Troubles";
                    break;
                case 3:
                    musicaAtaque = "Rookie Star";
                    musicaDefensa = "Eternal Rivals";
                    break;
            }
        }        
	}
	/// <summary>
	/// Loads both squads and builds their radar players, then places the players and starts the
	/// clock. The user's team is always id 1.
	/// </summary>
	protected void InitPartido()
	{
		// The user's starters are built first, so jugadoresEquipoJugador is filled before
		// jugadoresEquipoCPU.
		equipoJugador = CargarBBDD.Instance.RecuperarEquipo(1);
        if (esOnline)
        {
            // Online, the opponent team comes from Equipo(true) and its squad from SaveLoadTeam.
            equipoCPU = new Equipo(true);
        } else
        {
            equipoCPU = CargarBBDD.Instance.RecuperarEquipo(Manager.Instance.idEquipoCPU);
        }
        
		// When both shirts match, the CPU shirt is replaced so the two teams can be told apart.
		if(equipoJugador.camiseta==equipoCPU.camiseta)
		{
			equipoCPU.camiseta="color001";	
		}
		datosJugadoresEquipoJugador = CargarBBDD.Instance.RecuperarTitularesPorEquipo(1);
		foreach (Jugador jugador in datosJugadoresEquipoJugador) 
		{
			
				InicializaJugadorEnCampo(jugador);
		}
		
		int idEquipoCPU;
		List<Jugador> datosJugadoresEquipoCPU = new List<Jugador>();
        if (!esOnline) {
            idEquipoCPU = Singleton<Manager>.Instance.idEquipoCPU;
            datosJugadoresEquipoCPU = CargarBBDD.Instance.RecuperarTitularesPorEquipo(idEquipoCPU);
        } else {
            // Online squad entries with an empty name are filled in. The first source is the
            // Manager's record for that idjugador, then a fixed table for idjugador 1 to 11, and
            // otherwise a pick by shirt-number range.
            for (int i = 0; i < SaveLoadTeam.SavedTeam.Count; i++) {
                datosJugadoresEquipoCPU = SaveLoadTeam.SavedTeam;

                if (datosJugadoresEquipoCPU[i].nombre == string.Empty) {
                    Jugador j = Singleton<Manager>.Instance.RecuperarJugadorPorId(datosJugadoresEquipoCPU[i].idjugador);

                    if (j.nombre != string.Empty) {
                        datosJugadoresEquipoCPU[i].valorfoto = j.valorfoto;
                        datosJugadoresEquipoCPU[i].nombre = j.nombre;
                    } else {
                        switch (datosJugadoresEquipoCPU[i].idjugador) {
                            case 1:
                                datosJugadoresEquipoCPU[i].valorfoto = "cara005";
                                datosJugadoresEquipoCPU[i].nombre = "Steven Lennon";
                                break;
                            case 2:
                                datosJugadoresEquipoCPU[i].valorfoto = "cara002";
                                datosJugadoresEquipoCPU[i].nombre = "Wanma Good";
                                break;
                            case 3:
                                datosJugadoresEquipoCPU[i].valorfoto = "cara003";
                                datosJugadoresEquipoCPU[i].nombre = "Django COleman";
                                break;
                            case 4:
                                datosJugadoresEquipoCPU[i].valorfoto = "cara046";
                                datosJugadoresEquipoCPU[i].nombre = "Mika Harper";
                                break;
                            case 5:
                                datosJugadoresEquipoCPU[i].valorfoto = "cara001";
                                datosJugadoresEquipoCPU[i].nombre = "Sergei Popov";
                                break;
                            case 6:
                                datosJugadoresEquipoCPU[i].valorfoto = "cara004";
                                datosJugadoresEquipoCPU[i].nombre = "Nathan Figueroa";
                                break;
                            case 7:
                                datosJugadoresEquipoCPU[i].valorfoto = "cara054";
                                datosJugadoresEquipoCPU[i].nombre = "Isack Martinson";
                                break;
                            case 8:
                                datosJugadoresEquipoCPU[i].valorfoto = "cara049";
                                datosJugadoresEquipoCPU[i].nombre = "Israel Zosco";
                                break;
                            case 9:
                                datosJugadoresEquipoCPU[i].valorfoto = "cara055";
                                datosJugadoresEquipoCPU[i].nombre = "Marco Vitale";
                                break;
                            case 10:
                                datosJugadoresEquipoCPU[i].valorfoto = "cara047";
                                datosJugadoresEquipoCPU[i].nombre = "Nico Takahashi";
                                break;
                            case 11:
                                datosJugadoresEquipoCPU[i].valorfoto = "cara004";
                                datosJugadoresEquipoCPU[i].nombre = "Ivan Miller";
                                break;
                            default:
                                if (datosJugadoresEquipoCPU[i].numerocampo == 1) {
                                    datosJugadoresEquipoCPU[i].valorfoto = "cara001";
                                    datosJugadoresEquipoCPU[i].nombre = "Sean Brown";
                                } else if (datosJugadoresEquipoCPU[i].numerocampo >= 2 && datosJugadoresEquipoCPU[i].numerocampo <= 5) {
                                    // Range(2, 5) yields 2, 3 or 4, matching the three cases.
                                    switch (UnityEngine.Random.Range(2, 5)) {
                                        case 2:
                                            datosJugadoresEquipoCPU[i].valorfoto = "cara004";
                                            datosJugadoresEquipoCPU[i].nombre = "Oliver Perez";
                                            break;
                                        case 3:
                                            datosJugadoresEquipoCPU[i].valorfoto = "cara003";
                                            datosJugadoresEquipoCPU[i].nombre = "Scott Simpson";
                                            break;
                                        case 4:
                                            datosJugadoresEquipoCPU[i].valorfoto = "cara003";
                                            datosJugadoresEquipoCPU[i].nombre = "Allan Payne";
                                            break;
                                    }
                                } else if (datosJugadoresEquipoCPU[i].numerocampo >= 6 && datosJugadoresEquipoCPU[i].numerocampo <= 9) {
                                    switch (UnityEngine.Random.Range(2, 5)) {
                                        case 2:
                                            datosJugadoresEquipoCPU[i].valorfoto = "cara001";
                                            datosJugadoresEquipoCPU[i].nombre = "Karl Dern";
                                            break;
                                        case 3:
                                            datosJugadoresEquipoCPU[i].valorfoto = "cara005";
                                            datosJugadoresEquipoCPU[i].nombre = "Daniel Peterson";
                                            break;
                                        case 4:
                                            datosJugadoresEquipoCPU[i].valorfoto = "cara003";
                                            datosJugadoresEquipoCPU[i].nombre = "Rick Roman";
                                            break;
                                    }
                                } else if (datosJugadoresEquipoCPU[i].numerocampo == 10 || datosJugadoresEquipoCPU[i].numerocampo == 11) {
                                    datosJugadoresEquipoCPU[i].valorfoto = "cara002";
                                    datosJugadoresEquipoCPU[i].nombre = "Piotr Berson";
                                }
                                break;
                        }
                    }
                }
            }
        }
		foreach (Jugador jugador in datosJugadoresEquipoCPU) 
		{
			InicializaJugadorEnCampo(jugador);
        }
        
        ReposicionaJugadores();
        // The first tick runs at once, then one every actualizacionTiempo seconds.
        InvokeRepeating("ActualizaTiempo", 0f, actualizacionTiempo);
	}
	
	/// <summary>
	/// Builds one player's radar marker, a GUI-layer object named idEquipo_numerocampo under the
	/// radar sprite. It carries the control, collider, button and sprite components that the rest
	/// of the class reads.
	/// </summary>
	protected virtual void InicializaJugadorEnCampo(Jugador j)
	{
		GameObject goJugador = new GameObject (j.idEquipo.ToString () + "_" + j.numerocampo.ToString ());
		goJugador.layer = LayerMask.NameToLayer ("GUI");
		goJugador.transform.parent = campoRadar.transform;
		
		JugadorCampo jc;
		
		if (j.idEquipo != 1)
		{
			goJugador.tag = "equiporival";
		}
		else
		{
			// User-team markers get a ping-pong scale tween that starts disabled. The player with
			// idjugador 1 keeps the default tag.
			TweenScale ts = goJugador.AddComponent<TweenScale>();
			if (j.idjugador != 1) 
			{
				goJugador.tag = "equipousuario";
			}
			ts.to = new Vector3(1.2f, 1.2f, 1.2f);
			ts.duration = 0.5f;
			ts.style = UITweener.Style.PingPong;
			ts.enabled = false;
		}
		// Shirt number 1 is treated as the keeper throughout this class. It gets keeper control
		// and a PorteroCampo, while every other player gets NPCPlayerControl and a plain
		// JugadorCampo.
		if (j.numerocampo != 1)
		{
            goJugador.AddComponent<NPCPlayerControl>();
            jc = goJugador.AddComponent<JugadorCampo>();
        } else {
            goJugador.AddComponent<NPCKeeperControl>();
            jc = goJugador.AddComponent<PorteroCampo>();
        }
        
		// Keepers get no sphere collider, so the raycasts that look for players on a pass line
		// never hit a keeper.
		if (j.numerocampo != 1)
		{
			SphereCollider sc = goJugador.AddComponent<SphereCollider>();
			sc.isTrigger = true;
			sc.radius = RADIUS_SPHERE_COLLIDER;
		}
		// A kinematic Rigidbody without gravity lets the trigger collider report contacts while
		// the marker moves only by having its position set.
		Rigidbody rb = goJugador.AddComponent<Rigidbody>();
		rb.isKinematic = true;
		rb.useGravity = false;
		if (j.idEquipo == 1)
		{
			// Only user-team markers act as buttons for choosing a pass target.
			GUIGameButton gb = goJugador.AddComponent<GUIGameButton>();
			gb.function = GUIGameButton.GameButtonFunction.SeleccionJugadorPase;
		}
		UISprite sp = goJugador.AddComponent<UISprite>();
		sp.atlas = campoRadar.atlas;
		if (j.idEquipo == 1)
		{
			sp.spriteName = "jugadorPlayer";
		}
		else
		{
			sp.spriteName = "jugadorPlayer2";
		}
		sp.depth = 10;
		sp.height = 14;
		sp.width = 14;
		goJugador.transform.localScale = Vector3.one;
        if (j.idEquipo == 1) {
            jc.datos = j;
            jugadoresEquipoJugador.Add(jc);
        } else {
            jc.datos = j;
            jugadoresEquipoCPU.Add(jc);
        }
	}
	
	/// <summary>
	/// Keepers carry NPCKeeperControl instead of NPCPlayerControl, so they are skipped.
	/// </summary>
	public void NotificaJugadoresContinuar()
	{
		foreach (JugadorCampo jugadorCampo in jugadoresEquipoJugador) 
		{
			if(jugadorCampo.datos.numerocampo!=1)
            {
                jugadorCampo.GetComponent<NPCPlayerControl>().continuar = true;
			}
		}
		foreach (JugadorCampo jugadorCampo in jugadoresEquipoCPU) 
		{
			if(jugadorCampo.datos.numerocampo!=1)
            {
                jugadorCampo.GetComponent<NPCPlayerControl>().continuar = true;
			}
		}
	}
	
	/// <summary>
	/// Order matters here. The outgoing holder is restored while _jugadorPosesion and
	/// idEquipoPosesion still refer to it, and only then is the new holder stored.
	/// </summary>
	void SetJugadorPosesion(JugadorCampo jc)
	{
		// A user-team pass target loses its highlight whenever possession changes.
		if(jugadorObjetivoPase && jugadorObjetivoPase.datos.idEquipo==1)
		{
			UISprite spriteBtObjetivoPase = jugadorObjetivoPase.GetComponent<UISprite>();
            gui.PonerSpriteJugadorPlayer(spriteBtObjetivoPase);
		}
        if(_jugadorPosesion!=null)// cambio en el poseedor de balon
        {
            
            
            UISprite s = _jugadorPosesion.GetComponent<UISprite>();
            s.SetDimensions(14, 14);
            // idEquipoPosesion still reads the outgoing holder at this point, so the sprite chosen
            // matches that holder's team.
            if (idEquipoPosesion==1)
            {
            
            s.spriteName = "jugadorPlayer";
            }
            else
       	    {
		
            s.spriteName = "jugadorPlayer2";
            }
            //list de jugadore cercanos al q se la pasa
            _jugadorPosesion.listaJugadoresCercanos.Clear();
            _jugadorPosesion.CancelarActualizarEntrada();
        }
        
		_jugadorPosesion= jc;
		// The holder is drawn as the ball at 24 by 24 instead of the 14 by 14 player marker.
		_jugadorPosesion.GetComponent<UISprite>().spriteName = "ball";
		_jugadorPosesion.GetComponent<UISprite>().SetDimensions(24, 24);
		gui.RefreshDatosTarjetaJugador(jc);

		// An outfield holder's sphere collider is switched off while its nearby list is cleared
		// and switched back on afterwards, so it ends enabled.
		if (_jugadorPosesion.datos.numerocampo != 1)
		{
			_jugadorPosesion.GetComponent<SphereCollider>().enabled = false;
		}
		if (_jugadorPosesion.listaJugadoresCercanos != null)
		{
			_jugadorPosesion.listaJugadoresCercanos.Clear();
		}
		if (_jugadorPosesion.datos.numerocampo != 1)
		{
			_jugadorPosesion.GetComponent<SphereCollider>().enabled = true;
		}
	}

    /// <summary>
    /// Cambia el sonido de ataque a defensa y de defensa a ataque dependiendo los poseedores del balón.
    /// </summary>
    /// <param name="nuevoJC"></param>
    public void CambiarAudioAtaqueDefensa(JugadorCampo nuevoJC, bool force = false) {
        // Call this before jugadorPosesion is assigned, because it compares the new holder's team
        // with the current holder's. The music changes only when the team changes, when nobody
        // held the ball, or when force is set.
        if (nuevoJC) {
            if (force || (_jugadorPosesion && _jugadorPosesion.datos.idEquipo != nuevoJC.datos.idEquipo || !_jugadorPosesion)) {
                if (nuevoJC.datos.idEquipo == 1) {
                    Singleton<Manager>.Instance.PlaySoundOnPlayList(musicaAtaque);
                } else {
                    Singleton<Manager>.Instance.PlaySoundOnPlayList(musicaDefensa);
                }
            }
        }
    }

	/// <summary>
	/// gui prepares the field first. Then both teams' regions are recomputed for their side in the
	/// current half, and every player returns to posicionInicial.
	/// </summary>
	public void ReposicionaJugadores()
	{
        gui.PrepararCampoParaReposicionado();
        
        if (estaJugadorEnLadoIzquierdo)
		{
			foreach (JugadorCampo jc in jugadoresEquipoJugador) 
			{
                jc.ActualizaRegiones(Campo.LadoCampo.Izquierdo);
                jc.transform.position = jc.posicionInicial;
            }
			foreach (JugadorCampo jc in jugadoresEquipoCPU) 
			{
                jc.ActualizaRegiones(Campo.LadoCampo.Derecho);
				jc.transform.position = jc.posicionInicial;
			}
		}
		else
		{
			foreach (JugadorCampo jc in jugadoresEquipoJugador) 
			{
                jc.ActualizaRegiones(Campo.LadoCampo.Derecho);
                jc.transform.position = jc.posicionInicial;
            }
			foreach (JugadorCampo jc in jugadoresEquipoCPU) 
			{
                jc.ActualizaRegiones(Campo.LadoCampo.Izquierdo);
				jc.transform.position = jc.posicionInicial;
			}
		}
	}

	/// <summary>
	/// Returns the foot of the perpendicular from P onto the line through A and B. n is AB turned
	/// 90 degrees, and m finds where P + m*n meets that line. Example: A=(0,0), B=(2,0), P=(1,3)
	/// give AB=(2,0), n=(0,2) and m=6/(-4)=-1.5, so the result is (1,0). A and B must differ, or
	/// the denominator is zero.
	/// </summary>
	public static Vector2 PuntoDeCorteEntreDosRectasPerpendiculares(Vector2 A, Vector2 B, Vector2 P)
	{
		Vector2 AB = B - A;
		/*find n, not normalized unit normal vector*/
		Debug.DrawRay(A,AB);
		Vector2 n = new Vector2(-AB.y, AB.x);
		/*see http://mathworld.wolfram.com/Line-LineIntersection.html*/
		
		float m = (-P.x*AB.y + A.x*AB.y-A.y*AB.x+P.y*AB.x)/(n.x*AB.y - n.y*AB.x);
		float X = P.x + m*n.x;
		float Y = P.y + m*n.y;
		return new Vector2(X, Y);
	}

    /// <summary>
    /// Starts play: the user's team kicks off in the first half and the CPU in the second, and an
    /// empty possession goes to that team's number 8. The queued clips are the referee, a short
    /// pass from number 10, the holder receiving it, the end-of-sequence signal, and the holder
    /// running forward.
    /// </summary>
    public void Sacar() {

        // Calling SetEsperando with true and then false around the queueing stops the energy drain
        // and restarts one copy of it.
        SetEsperando(true);
        tiempoParado = false;
        aniManager.EncolarAnimacion(AnimationManager.AnimClip.Arbitro);
        List<JugadorCampo> jugadoresEquipo;
        if (numeroParte == 1)
        {
            jugadoresEquipo = jugadoresEquipoJugador;
        }
        else
        {
            jugadoresEquipo = jugadoresEquipoCPU;
        }

        if (!jugadorPosesion) {
            for (int i = 0; i < jugadoresEquipo.Count; i++) {
                if (jugadoresEquipo[i].datos.numerocampo == 8) {
                    CambiarAudioAtaqueDefensa(jugadoresEquipo[i]);
                    jugadorPosesion = jugadoresEquipo[i];
                    break;
                }
            }
        }
        
        // Null if the holder's team has no number 10.
        JugadorCampo jugadorApoyo = CalculaJugadorApoyoSaque();
        aniManager.EncolarAnimacion(AnimationManager.AnimClip.PaseCorto, jugadorApoyo, -1);
        aniManager.EncolarAnimacion(AnimationManager.AnimClip.RecibirPase, jugadorPosesion);
        
        aniManager.EncolarAnimacion(AnimationManager.AnimClip.AvisoFinalSecuencia);
        aniManager.EncolarAnimacion(AnimationManager.AnimClip.CorrerFrente, jugadorPosesion);

        isFinParte = false;
        SetEsperando(false);

		GameLogic.Instance.gui.ShowBotonSacar(false);
		GameLogic.Instance.esGol=false;
        SaqueInicial = false;
    }

    /// <summary>
    /// Returns the first player with shirt number 10 in the holder's team, or null if there is
    /// none.
    /// </summary>
    JugadorCampo CalculaJugadorApoyoSaque()
    {
        JugadorCampo jugadorApoyo = null;        
        List<JugadorCampo> jugadoresEquipo;
        if (idEquipoPosesion == 1)
        {
            jugadoresEquipo = jugadoresEquipoJugador;            
        }
        else
        {
            jugadoresEquipo = jugadoresEquipoCPU;        
        }
        foreach (JugadorCampo jugador in jugadoresEquipo)
        {
            if (jugador.datos.numerocampo == 10)
            {
                jugadorApoyo = jugador;
                break;
            }
        }
        return jugadorApoyo;
    }

	/// <summary>
	/// Draws the points stored in pointsDraw as small red spheres in the editor.
	/// </summary>
	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		foreach(Vector2 v in pointsDraw)
		{
			Gizmos.DrawSphere(v, 0.01f);
		}
	}

	public bool IsEsperando()
	{
		return esperando;
	}

	/// <summary>
	/// Always stops the drain coroutine first, so at most one copy runs. The coroutine is restarted
	/// only when play resumes.
	/// </summary>
	public void SetEsperando(bool esperar)
	{
		StopCoroutine ("GastaEnergiaCorrer");
		
		if (!esperar)
		{
			StartCoroutine("GastaEnergiaCorrer");
		}
		esperando = esperar;
	}


	//Compara probabilidad de éxito de prob1 sobre prob2, 
	//En caso favorable retorna 'true' en caso contrario retorna 'false'	
    public static bool GanaProb1(float prob1, float prob2)
    {
        // Draws uniformly from 0 to prob1 + prob2, so prob1 wins with chance prob1/(prob1+prob2).
        // For 74 against 46 the roll falls below 74 about 62% of the time. The call also clears
        // isEntrada on the shared instance.
        float tirada = UnityEngine.Random.Range(0, prob1 + prob2);
        SingletonGameLogic<GameLogic>.Instance.isEntrada = false;
        if (tirada < prob1) return true;
        return false;
    }

    /// <summary>
    /// Each aviso returns true at most once per setting and is cleared as it is read. Clips without
    /// a flag return false, and MarcarGol and MeMarcan share avisoGol.
    /// </summary>
    public bool ConsumirAviso(AnimationManager.AnimClip clip)
    {
        bool avisoConsumido = false;
        switch(clip)
        {
            case AnimationManager.AnimClip.CampoScroll01:
                avisoConsumido = avisoCampoScroll;
                if(avisoConsumido)
                {
                    avisoCampoScroll = false;
                }
                break;
            case AnimationManager.AnimClip.CorrerFrente:
                avisoConsumido = avisoCorrerFrente;
                if (avisoConsumido)
                {
                    avisoCorrerFrente = false;
                }
                break;
                case AnimationManager.AnimClip.EsperandoAtacantesQuietos:
                avisoConsumido = avisoJugadorQuieto;
                if (avisoConsumido)
                {
                    avisoJugadorQuieto = false;
                }
                break;
            case AnimationManager.AnimClip.MarcarGol://No hay animacion; se hace dentro de la animacion de recibir balon
            case AnimationManager.AnimClip.MeMarcan://la misma
                avisoConsumido = avisoGol;
                if (avisoConsumido)
                {
                    avisoGol = false;
                }
                break;
                case AnimationManager.AnimClip.PorteroQuieto:
                avisoConsumido = avisoPorteroQuieto;
                if (avisoConsumido)
                {
                    avisoPorteroQuieto = false;
                }
                break;
            case AnimationManager.AnimClip.EntradaSueloResolucion:
                avisoConsumido = avisoEntradaSueloResolucion;
                if(avisoConsumido)
                {
                    avisoEntradaSueloResolucion = false;
                }
                break;
            case AnimationManager.AnimClip.PorteroDespejaSi:
                avisoConsumido = avisoPorteroSiDespeja;
                if(avisoConsumido)
                {
                    avisoPorteroSiDespeja = false;
                }
                break;
            case AnimationManager.AnimClip.TransicionResolucion:
                avisoConsumido = avisoTransicionResolucion;
                if(avisoConsumido)
                {
                    avisoTransicionResolucion = false;
                }
                break;
        }
        return avisoConsumido;
    }

    public void ResetAvisos()
    {
        avisoCampoScroll = false;
        avisoCorrerFrente = false;
        avisoJugadorQuieto = false;
        avisoPorteroQuieto = false;
        avisoGol = false;
        avisoPorteroSiDespeja = false;
        avisoEntradaSueloResolucion = false;
        avisoTransicionResolucion = false;
    }

    public void ActualizarMarcador()
    {
        guiHeader.ActualizarMarcador();
    }

    /// <summary>
    /// Sets animacionTerminada when an animation sequence reports that it has finished.
    /// </summary>
    protected void AnimacionTerminada() {
        animacionTerminada = true;
    }

    /// <summary>
    /// Finds the opponents of origen that a ray from origen toward destino hits, stopping 0.1 short
    /// of destino, and returns them nearest first. Each opponent's distance is measured from origen
    /// to that opponent's perpendicular foot on the pass line, not to the opponent itself.
    /// </summary>
    public virtual List<Transform> CalcularOponentesEnTrayectoria(JugadorCampo origen, JugadorCampo destino) {
        List<Transform> candidatos = new List<Transform>();
        Vector2 origenPase = origen.transform.position;
        Vector2 destinoPase = destino.transform.position;
        Vector2 trayectoria = destinoPase - origenPase;
        RaycastHit[] hits = Physics.RaycastAll(origenPase, trayectoria.normalized, trayectoria.magnitude - 0.1f);

        foreach (RaycastHit hit in hits) {
            Transform hitTransform = hit.transform;
            // Only objects with a JugadorCampo on another team count, and origen and destino are
            // excluded.
            if (hitTransform != origen.transform && hitTransform != destino.transform && hitTransform.gameObject.GetComponent<JugadorCampo>().datos.idEquipo != origen.datos.idEquipo) {
                candidatos.Add(hitTransform);                
            }
        }        
        List<Transform> listaOrdenada = new List<Transform>();//Lista de devolución ordenada por distancia al origen
        // A selection sort: each outer pass picks the not-yet-listed candidate with the smallest
        // distance, so the result has as many entries as candidates. Feet at 0.3, 0.1 and 0.2 from
        // origen come out in the order 0.1, 0.2, 0.3.
        for (int i = 0; i != candidatos.Count; i++)
        {
            Transform transformTarget = null;
            Vector2 distMin = Vector2.zero;
            for (int index = 0; index != candidatos.Count; index++)
            {
                Transform potencialApoyo = candidatos[index];
                Vector2 posicionCruceMasCercano = GameLogic.PuntoDeCorteEntreDosRectasPerpendiculares(origenPase, destinoPase, potencialApoyo.position);
                Vector2 distOrigenApoyo = posicionCruceMasCercano - (Vector2)origen.transform.position;
                if(transformTarget == null && !listaOrdenada.Contains(potencialApoyo))
                {
                    transformTarget = potencialApoyo;
                    distMin = distOrigenApoyo;
                }
                else
                {
                    if(distOrigenApoyo.magnitude < distMin.magnitude  && !listaOrdenada.Contains(potencialApoyo))
                    {
                        transformTarget = potencialApoyo;
                        distMin = distOrigenApoyo;
                    }
                }
            }
            listaOrdenada.Add(transformTarget);
            transformTarget = null;
        }
        
        return (listaOrdenada);
    }
	
	/// <summary>
	/// Returns true when the keeper stops the shot. A shooter below GASTO_ENERGIA_CHUTAR_NORMAL is
	/// always stopped, and this is checked before the keeper's GASTO_ENERGIA_ATAJAR, whose
	/// shortfall means a goal. Otherwise the shot blends shooting 0.7 with speed 0.3 and the keeper
	/// blends defence 0.7 with speed 0.3. Then come the distance penalty, the clearing bonus and
	/// skills, and GanaProb1 decides with the keeper as prob1.
	/// </summary>
	public virtual bool ConsigueAtajar(JugadorCampo portero, JugadorCampo jugador, PlayerController.TiposAccion accionPortero)
    {
        if (jugador.datos.valorenergiaactual < GASTO_ENERGIA_CHUTAR_NORMAL) {
            return true;
        }
		if (portero.datos.valorenergiaactual < GASTO_ENERGIA_ATAJAR) {
            return false;
        }

 		Habilidad habilidadUsada = null;

        float valorOfJugador = jugador.datos.valordisparo * ATRB_ATQ_PARA_CHUTAR + jugador.datos.valorvelocidad * ATRB_VEL_PARA_CHUTAR;
		float valorDefPortero = portero.datos.valordefensa * ATRB_DEF_PARA_EVITAR_GOL + portero.datos.valorvelocidad * ATRB_VEL_PARA_EVITAR_GOL;

        //Penalización para chutar en función de cuán lejos está del a puerta contraria
        float distFromGoal = Mathf.Abs(Vector2.Distance(jugador.transform.position, portero.transform.position));
        // The distance is clamped into [0.0869, 0.3163]. tmp is 1 at the near end and 0 at the far
        // end, then mapped onto [0.08, 1]. At 0.2016, the midpoint, tmp 0.5 becomes 0.08 +
        // 0.5*0.92 = 0.54, so the shot keeps 54% of its value.
        distFromGoal = Mathf.Clamp(distFromGoal, DIST_MAX_PROB_MARCAR_GOL, DIST_MIN_PROB_MARCAR_GOL);
        float tmp = 1 - (distFromGoal - DIST_MAX_PROB_MARCAR_GOL) / (DIST_MIN_PROB_MARCAR_GOL - DIST_MAX_PROB_MARCAR_GOL);
        tmp = VALOR_MIN_PENALIZACION_PARA_CHUTAR + tmp * (1 - VALOR_MIN_PENALIZACION_PARA_CHUTAR);
        valorOfJugador *= tmp;

        if (accionPortero == PlayerController.TiposAccion.PorteroDespejar) valorDefPortero *= BONIFICACION_PORTERO_DESPEJANDO;
        // A playerController skill helps the user's side: it boosts the keeper if the keeper is on
        // team 1 and the shooter otherwise, by bonificacion percent, so 20 turns 50 into 60. If
        // the boosted side lacks the skill's energia, that side loses the duel at once.
        if (playerController.habilidadUsada != null) {
            habilidadUsada = playerController.habilidadUsada;
            if (portero.datos.idEquipo == 1) {
                if (portero.datos.valorenergiaactual < habilidadUsada.energia) {
                    return false;
                }
                valorDefPortero += (valorDefPortero * habilidadUsada.bonificacion) / 100;
            } else {
                if (jugador.datos.valorenergiaactual < habilidadUsada.energia) {
                    return true;
                }
                valorOfJugador += (valorOfJugador * habilidadUsada.bonificacion) / 100;
            }
        }
        // The same rule applies to an iaController skill on the CPU side. Both skills can apply in
        // one call, and the playerController skill is checked first.
        if (iaController.habilidadUsada != null)
        {
            habilidadUsada = iaController.habilidadUsada;
            if (portero.datos.idEquipo != 1)
            {
                if (portero.datos.valorenergiaactual < habilidadUsada.energia)
                {
                    return false;
                }
                valorDefPortero += (valorDefPortero * habilidadUsada.bonificacion) / 100;
            }
            else
            {
                if (jugador.datos.valorenergiaactual < habilidadUsada.energia)
                {
                    return true;
                }
                valorOfJugador += (valorOfJugador * habilidadUsada.bonificacion) / 100;
            }
        }
        // A shot valued above 40 after bonuses sets rompered on half of its rolls, before the
        // outcome is known.
        if (valorOfJugador > 40 && UnityEngine.Random.Range(1, 3) == 1) rompered = true;
		return GanaProb1 (valorDefPortero, valorOfJugador);
    }

    /// <summary>
    /// Picks a pass receiver. Candidates are outfield players with an enabled sphere collider whose
    /// x lies strictly between the holder and the opposing keeper. Of these, the one with the
    /// fewest opponents on the ray from the holder wins, and ties go to the earliest entry. The
    /// strict comparison leaves out the holder itself, and the result is null when nobody
    /// qualifies.
    /// </summary>
    public virtual JugadorCampo CalculaJugadorMasCercano(JugadorCampo jPosesion, bool soloLosDelMismoEquipo = true)
    {
        List<JugadorCampo> candidatos = new List<JugadorCampo>();
        if (soloLosDelMismoEquipo)
        {
            if (jPosesion.datos.idEquipo == 1)
            {
                candidatos.AddRange(jugadoresEquipoJugador);
            }
            else
            {
                candidatos.AddRange(jugadoresEquipoCPU);
            }
        }
        else
        {
            candidatos.AddRange(jugadoresEquipoJugador);
            candidatos.AddRange(jugadoresEquipoCPU);
        }

        // The opposing keeper's x bounds the search range, so that keeper must exist.
        JugadorCampo portero = PorteroObjetivo(jPosesion);

        ListaJugadoresCercanos listaJugadoresCercanos = new ListaJugadoresCercanos(jPosesion);
        Transform minTransform;
        Transform maxTransform;
        if (jPosesion.transform.position.x < portero.transform.position.x)
        {
            minTransform = jPosesion.transform;
            maxTransform = portero.transform;
        }
        else
        {
            minTransform = portero.transform;
            maxTransform = jPosesion.transform;
        }
        foreach (JugadorCampo jugador in candidatos)
        {
            if (jugador.datos.numerocampo != 1 && jugador.GetComponent<SphereCollider>().enabled)
            {
                if (minTransform.position.x < jugador.transform.position.x)
                {
                    if (jugador.transform.position.x < maxTransform.position.x)
                    {
                        listaJugadoresCercanos.Add(jugador.transform);
                    }

                }
            }
        }
        

        List<int> numeroOponentesEnTrayectoriaPorJugador = new List<int>();
        foreach (Transform jugador in listaJugadoresCercanos)
        {
            Vector2 destinoPase = jugador.position;
            Vector2 trayectoria = destinoPase - (Vector2)jPosesion.transform.position;

            JugadorCampo origen = jPosesion;
            JugadorCampo destino = jugador.GetComponent<JugadorCampo>();

            List<Transform> opTrayectoria = new List<Transform>();
            // Unlike CalcularOponentesEnTrayectoria, this ray runs the full distance and opponents
            // are only counted.
            RaycastHit[] hits = Physics.RaycastAll(jPosesion.transform.position, trayectoria.normalized, trayectoria.magnitude);
            foreach (RaycastHit hit in hits)
            {
                Transform hitTransform = hit.transform;
                if (hitTransform != origen.transform && hitTransform != destino.transform && hitTransform.gameObject.GetComponent<JugadorCampo>().datos.idEquipo != origen.datos.idEquipo)
                {
                    opTrayectoria.Add(hitTransform);
                }
            }
            numeroOponentesEnTrayectoriaPorJugador.Add(opTrayectoria.Count);

        }

        // Starting at int.MaxValue makes the first count always replace the minimum.
        int indiceMinimo = 0;
        int minimo = int.MaxValue;
        for (int i = 0; i < numeroOponentesEnTrayectoriaPorJugador.Count; i++)
        {
            int tmp = numeroOponentesEnTrayectoriaPorJugador[i];
            if (tmp < minimo)
            {
                minimo = tmp;
                indiceMinimo = i;
            }
        }

        // indiceMinimo is used only when the list is non-empty, since otherwise it stays 0.
        if (listaJugadoresCercanos.Count > 0) return listaJugadoresCercanos[indiceMinimo].GetComponent<JugadorCampo>();

        return null;
    }
    /// <summary>
    /// Returns the first shirt-number-1 player of the other team, or null when there is none.
    /// </summary>
    JugadorCampo PorteroObjetivo(JugadorCampo jugadorCampo)
    {
		JugadorCampo portero = null;
        List<JugadorCampo> jugadoresEquipo = jugadorCampo.datos.idEquipo == 1 ? jugadoresEquipoCPU : jugadoresEquipoJugador;
		foreach(JugadorCampo jugador in jugadoresEquipo)
		{
			if(jugador.datos.numerocampo == 1)
			{
				portero = jugador;
				break;
			}
		}
        return portero;
    }

    /// <summary>
    /// Chooses who collects a keeper's clearance. Every player on either team within
    /// DIST_MAX_RECOGER_DESPEJE of the keeper has an equal chance, and if none is that close the
    /// shooter keeps the ball. The loop pairs the i-th entries of both team lists, so both lists
    /// must hold at least as many entries as jugadoresEquipoJugador.
    /// </summary>
    protected virtual JugadorCampo CalculaJugadorRechace(JugadorCampo porteroChutado, JugadorCampo jugadorQueChuta)
    {
        JugadorCampo jugadorReposesionando;
        List<JugadorCampo> jugadoresCandidatos = new List<JugadorCampo>();

            {
                for (int i = 0; i != SingletonGameLogic<GameLogic>.Instance.jugadoresEquipoJugador.Count; i++)
                {
                    JugadorCampo jugadorCPU = SingletonGameLogic<GameLogic>.Instance.jugadoresEquipoCPU[i];
                    JugadorCampo jugadorUsuario = SingletonGameLogic<GameLogic>.Instance.jugadoresEquipoJugador[i];
                    
                    float distJugadorCPU = Mathf.Abs(Vector2.Distance(jugadorCPU.transform.position, porteroChutado.transform.position));
                    float distJugadorUsuario = Mathf.Abs(Vector2.Distance(jugadorUsuario.transform.position, porteroChutado.transform.position));
                    
                    if(distJugadorCPU < DIST_MAX_RECOGER_DESPEJE)
                    {
                        jugadoresCandidatos.Add(jugadorCPU);
                    }
                    if(distJugadorUsuario < DIST_MAX_RECOGER_DESPEJE)
                    {
                        jugadoresCandidatos.Add(jugadorUsuario);
                    }
                }
                if(jugadoresCandidatos.Count > 0)
                {
                    // With int bounds the upper bound is excluded, so the index stays within the
                    // list.
                    int indRandom = UnityEngine.Random.Range(0, jugadoresCandidatos.Count);
                    jugadorReposesionando = jugadoresCandidatos[indRandom];
                }
                else
                {
                    jugadorReposesionando = jugadorQueChuta;
                }

            }

        return jugadorReposesionando;
    }

    /// <summary>
    /// Returns true when the opponent takes the pass. If the current holder, read from
    /// jugadorPosesion rather than origen, is below GASTO_ENERGIA_PASE_NORMAL, the pass is always
    /// taken. Otherwise the passer's CalculaProbPase value meets the opponent's blend of defence
    /// 0.7 and speed 0.3.
    /// </summary>
    public virtual bool InterceptaBalon(JugadorCampo origen, JugadorCampo destino, JugadorCampo oponente, Habilidad habilidadUsada)
	{
		if (jugadorPosesion.datos.valorenergiaactual < GASTO_ENERGIA_PASE_NORMAL) {
            return true;
        }
        float valorOfJugador = CalculaProbPase(origen, habilidadUsada);
        Vector2 puntoCrucePase = GameLogic.PuntoDeCorteEntreDosRectasPerpendiculares(origen.transform.position, destino.transform.position, oponente.transform.position);
		float distOponenteAPase = Mathf.Abs(Vector2.Distance(oponente.transform.position, puntoCrucePase));
		float valorDefOponente = oponente.datos.valordefensa * ATRB_DEF_PARA_INTERCEPTAR_PASE + oponente.datos.valorvelocidad * ATRB_VEL_PARA_INTERCEPTAR_PASE;
        distOponenteAPase = Mathf.Clamp(distOponenteAPase, DIST_MAX_PROB_CAPTURAR_PASE, DIST_MIN_PROB_CAPTURAR_PASE);

        // The passer is prob1, and a win for the passer means no interception, hence the negation.
        return !GameLogic.GanaProb1(valorOfJugador, valorDefOponente);
    }

    /// <summary>
    /// Returns the weighted pass value, raised by the skill's bonificacion percent when a skill is
    /// given. valorpase 80 with speed 60 gives 74, and a 10 percent skill raises that to 81.4.
    /// </summary>
    public static float CalculaProbPase(JugadorCampo jugador, Habilidad habilidadUsada = null)
    {
        float valorOfJugador = jugador.datos.valorpase * ATRB_PAS_PARA_PASAR + jugador.datos.valorvelocidad * ATRB_VEL_PARA_PASAR;
        if (habilidadUsada != null)
        {
            valorOfJugador += (valorOfJugador * habilidadUsada.bonificacion) / 100;
        }
        return valorOfJugador;
    }

    /// <summary>
    /// Returns true when the tackler wins. A dribbler below GASTO_ENERGIA_REGATE loses at once, and
    /// this is checked before the tackler's GASTO_ENERGIA_ENTRAR. The skill rules mirror
    /// ConsigueAtajar: the playerController skill boosts whichever side is on team 1, the
    /// iaController skill boosts the CPU side, and a boosted side without enough energia loses at
    /// once.
    /// </summary>
    public virtual bool ResolverRegateVsEntrada(JugadorCampo jugadorRegate, JugadorCampo jugadorQueEntra)
    {
        if (jugadorRegate.datos.valorenergiaactual < GASTO_ENERGIA_REGATE)
        {
            return true;
        }
        if (jugadorQueEntra.datos.valorenergiaactual < GASTO_ENERGIA_ENTRAR)
        {
            return false;
        }
        float valorOfJugador = jugadorRegate.datos.valorregate * ATRB_REG_PARA_REGATE + jugadorRegate.datos.valorvelocidad * ATRB_VEL_PARA_REGATE;
        float valorDefJugador = jugadorQueEntra.datos.valordefensa * ATRB_DEF_PARA_INTERCEPTAR_REGATE + jugadorQueEntra.datos.valorvelocidad * ATRB_VEL_PARA_INTERCEPTAR_REGATE;
        if (playerController.habilidadUsada != null)
        {
            if(jugadorRegate.datos.idEquipo == 1)
            {
                if (jugadorRegate.datos.valorenergiaactual < playerController.habilidadUsada.energia)
                {
                    return true;
                }              
                valorOfJugador += (valorOfJugador * playerController.habilidadUsada.bonificacion) / 100;
            }
            else
            {
                if (jugadorQueEntra.datos.valorenergiaactual < playerController.habilidadUsada.energia)
                {
                    return false;
                }   
                valorDefJugador += (valorDefJugador* playerController.habilidadUsada.bonificacion) / 100;
            }
        }
        if (iaController.habilidadUsada != null)
        {
            if (jugadorRegate.datos.idEquipo != 1)
            {
                if (jugadorRegate.datos.valorenergiaactual < iaController.habilidadUsada.energia)
                {
                    return true;
                }
                valorOfJugador += (valorOfJugador * iaController.habilidadUsada.bonificacion) / 100;
            }
            else
            {
                if (jugadorQueEntra.datos.valorenergiaactual < iaController.habilidadUsada.energia)
                {
                    return false;
                }
                valorDefJugador += (valorDefJugador * iaController.habilidadUsada.bonificacion) / 100;
            }
        }
        // The dribbler is prob1, so the result is negated to report the tackler's win.
        return !GanaProb1(valorOfJugador, valorDefJugador);
    }

    /// <summary>
    /// Returns true when the holding player keeps the ball. That player's value is a third of its
    /// defence, so 60 gives 20, and no energy check applies to it. Only one skill applies: the
    /// user's when the dribbler is on team 1, otherwise the CPU's. The percentage added comes from
    /// the skill's energia field, and a CPU dribbler with zero energy loses at once.
    /// </summary>
    public virtual bool ResolverRegateVsAguantar(JugadorCampo jugadorRegate, JugadorCampo jugadorQueAguanta) {
        if (jugadorRegate.datos.valorenergiaactual < GASTO_ENERGIA_REGATE) {
            return true;
        }
        float valorOfJugador = jugadorRegate.datos.valorregate * ATRB_REG_PARA_REGATE + jugadorRegate.datos.valorvelocidad * ATRB_VEL_PARA_REGATE;
        float valorDefJugador = jugadorQueAguanta.datos.valordefensa / 3;
        if (playerController.habilidadUsada != null && jugadorRegate.datos.idEquipo == 1) {
            if (jugadorRegate.datos.valorenergiaactual < playerController.habilidadUsada.energia) {
                return true;
            }
            valorOfJugador += (valorOfJugador * playerController.habilidadUsada.energia) / 100;
        } else if(iaController.habilidadUsada != null && jugadorRegate.datos.idEquipo != 1){
            if (jugadorRegate.datos.valorenergiaactual == 0) {
                return true;
            }
            valorOfJugador += (valorOfJugador * iaController.habilidadUsada.energia) / 100;
        }

        return !GanaProb1(valorOfJugador, valorDefJugador);
    }

    /// <summary>
    /// Drains GASTO_ENERGIA_POR_SEG_CORRER from the holder and refreshes the holder's card at once.
    /// After a 2-second wait it restarts itself unless play is held.
    /// </summary>
    IEnumerator GastaEnergiaCorrer()
	{
		if (jugadorPosesion)
		{
			jugadorPosesion.GastaEnergia(GASTO_ENERGIA_POR_SEG_CORRER);
			gui.RefreshDatosTarjetaJugador(jugadorPosesion);
		}

		yield return new WaitForSeconds(2.0f);
		if (!esperando)
		{
			StopCoroutine("GastaEnergiaCorrer");
			StartCoroutine("GastaEnergiaCorrer");
		}
	}


	/// <summary>
	/// Runs from InvokeRepeating and adds one game minute per call while the clock runs, up to
	/// numeroParte*45. The count then stays at 45 or 90 until CompruebaFinParte acts.
	/// </summary>
	protected void ActualizaTiempo()
	{
		//se comprueba si el reloj está parado, caso sacar de banda o porteria falta....
		if (!tiempoParado && tiempoPartido < (numeroParte * DURACION_PARTE_JUEGO_EN_MINUTOS))
		{			
			tiempoPartido++;
		}
	}
	
	/// <summary>
	/// Once tiempoPartido reaches the half's limit, this starts the break after half 1 or the final
	/// sequence after half 2, and returns true. Before that it returns false.
	/// </summary>
	public bool CompruebaFinParte()
	{		
		bool finParte = false;
		if (tiempoPartido >= (numeroParte * DURACION_PARTE_JUEGO_EN_MINUTOS))
		{
			finParte = true;
			switch (numeroParte)
			{
				case 1:
			    StartCoroutine(Descanso());
				break;
				
				case 2:
				StartCoroutine(FinTiempo());
				break;			
			}

		}
		return finParte;
	}
	
	/// <summary>
	/// Runs half-time. It holds play, clears queued clips, fixes the clock at 45, restores the user
	/// sprites and removes the NPCPartido component. It waits for the scroll aviso, switches to
	/// half 2 and waits for the kickoff button, then resumes with the CPU's number 8 holding the
	/// ball.
	/// </summary>
	protected IEnumerator Descanso()
	{
        esDescanso = true;
		SetEsperando(true);
		tiempoParado = true;
        aniManager.ResetearCola();
		tiempoPartido = 45;
        foreach(JugadorCampo jugador in jugadoresEquipoJugador)
        {
            jugador.GetComponent<UISprite>().spriteName = "jugadorPlayer";
        }
		
		// The GameObject is kept so the same component type can be added back after the break.
		// DestroyImmediate removes only the component.
		GameObject maquina = GameObject.FindObjectOfType<NPCPartido>().gameObject;		
		GameObject.DestroyImmediate(GameObject.FindObjectOfType<NPCPartido>());
		
        aniManager.ResetearCola();
		gui.ShowPanelComentarista();
		esGol = true;
		aniManager.EncolarAnimacion(AnimationManager.AnimClip.Arbitro);
            ResetAvisos();

        // The code polls every 0.1 seconds until the scroll clip raises its aviso. Avisos are
        // cleared before and after the wait, so a stale flag cannot end it early.
        aniManager.EncolarAnimacion(AnimationManager.AnimClip.CampoScroll01, null, -1, "CommentDescanso1");
        while (!ConsumirAviso(AnimationManager.AnimClip.CampoScroll01)) yield return new WaitForSeconds(0.1f);
        ResetAvisos();

        // numeroParte must change before ReposicionaJugadores runs, so that the teams swap sides.
        numeroParte = 2;
		esGol = false;	
		gui.ShowBotonSacar(true);
		while(!GameLogic.Instance.playerController.botonSacarPulsado )
		{
			yield return new WaitForSeconds(0.1f);	
		}
		SetEsperando(false);
		
		maquina.AddComponent<NPCPartido>();
		
		foreach (JugadorCampo jugador in jugadoresEquipoCPU)
		{
			if (jugador.datos.numerocampo == 8)
			{
				jugadorPosesion = jugador;
				break;
			}
		}

        ReposicionaJugadores();
        esDescanso = false;
        yield return null;
	
	}

    /// <summary>
    /// Runs full time. It holds play, clears the queue, removes NPCPartido, turns the kickoff
    /// button into the final button and queues a win, draw or loss comment. After the button is
    /// pressed it hides the field, shows the final screen, finishes the match offline or online
    /// with the score, and saves the user team's energy.
    /// </summary>
    public IEnumerator FinTiempo()
    {
        SetEsperando(true);//Espera a que termine la animación
        aniManager.ResetearCola();//Elimina animaciones que aún estén por hacerse
        gui.ShowPanelComentarista();
        esFinPartido = true;
        GameObject maquina = GameObject.FindObjectOfType<NPCPartido>().gameObject;
        GameObject.DestroyImmediate(GameObject.FindObjectOfType<NPCPartido>());


        GameLogic.Instance.gui.ShowBotonSacar(true);

        // Changing the UILocalize key and toggling the label off and on makes it show the text for
        // the "final" key.
        GameObject.Find("btSacar").transform.GetChild(0).GetComponent<UILocalize>().key = "final";//usamos siempre boton sacar;
        GameObject.Find("btSacar").transform.GetChild(0).gameObject.SetActive(false);
        GameObject.Find("btSacar").transform.GetChild(0).gameObject.SetActive(true);

        Comentarista comentarista = GameObject.FindObjectOfType<Comentarista>();
        string keyComentario = string.Empty;
        // The score is compared from the user's side to pick one of three sets of comment keys.
        if (golesJugador > golesCPU) {
            keyComentario = comentarista.EscogeComentario(null, Singleton<Manager>.Instance.nombreequipo, new string[] { "CommentFinVictoria1", "CommentFinVictoria2", "CommentFinVictoria3" });
        } else if (golesJugador == golesCPU) {
            keyComentario = comentarista.EscogeComentario(null, Singleton<Manager>.Instance.nombreequipo, new string[] { "CommentFinEmpate1", "CommentFinEmpate2", "CommentFinEmpate3" });
        } else {
            keyComentario = comentarista.EscogeComentario(null, Singleton<Manager>.Instance.nombreequipo, new string[] { "CommentFinDerrota1", "CommentFinDerrota2", "CommentFinDerrota3" });
        }

        aniManager.EncolarAnimacion(AnimationManager.AnimClip.Arbitro);
        aniManager.EncolarAnimacion(AnimationManager.AnimClip.CampoScroll01, null, -1, keyComentario);

        // Each 0.1-second poll re-applies the held state and the stopped clock, so play cannot
        // restart while the final comment is shown.
        while (!GameLogic.Instance.playerController.botonSacarPulsado)
        {
            SetEsperando(true);
            tiempoParado = true;
            gui.ShowPanelComentarista();
            yield return new WaitForSeconds(0.1f);
        }

        gui.ShowCampo(false);

        maquina.AddComponent<NPCPartido>();

        gui.ShowFinalPartido();
        if (!esOnline) {
            gui.FinalizarPartido();
        } else {
            gui.FinalizarPartidoOnline(golesJugador, golesCPU);
        }
        

        ActualizarEnergiaFinPartido();
    }

    /// <summary>
    /// Saves the remaining energy for the user's team only, through Manager, keyed by idjugador.
    /// </summary>
    public void ActualizarEnergiaFinPartido()
    {
        foreach(JugadorCampo jugador in jugadoresEquipoJugador)
        {
            Singleton<Manager>.Instance.ActualizarEnergiaDespuesPartido(jugador.datos.idjugador, jugador.datos.valorenergiaactual);
        }
    }

    /// <summary>
    /// Only sets isGolDeOro.
    /// </summary>
    protected void PreparaGolDeOro()
    {
       
        isGolDeOro = true;
    }

    /// <summary>
    /// Holds play and leaves the match scene: online matches with esPartidoVuelta equal to 1 load
    /// scene 6, and all others load scene 1.
    /// </summary>
    public void FinPartido()
    {
        esperando = true;
		if (Singleton<Manager>.Instance.esOnline && SaveLoadTeam.esPartidoVuelta == 1) {
            Singleton<Manager>.Instance.CargarEscena(6);
        } else {
            Singleton<Manager>.Instance.CargarEscena(1);
        }
    }
    
}
