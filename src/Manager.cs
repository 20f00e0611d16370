using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game's state for the whole run, on the scene-0 object "Manager": the player's wallet, the
/// squad and the tournaments read from CargarBBDD, the current match and the shared flags. Players
/// of the user's team (idEquipo 1) are found by their field number, 1 to 15; the market's players
/// are team 0.
/// </summary>
public class Manager : Singleton<Manager>
{
	private const int CAMPOS_EQUIPO = 15;

	private const int SIN_CAMPO_LIBRE = 999;

	public ObjetoPlayerPref objetoplayer;

	// Every player of the database, in id order.
	public List<Jugador> jugadores;

	// Skills by id.
	public Dictionary<int, Habilidad> habilidades;

	public List<Torneo> torneos;

	public int actualIdTorneo;

	public List<Equipo> partidosDelActualTorneo;

	public Equipo partidoActualDelTorneo;

	// The rival whose prize and power a won match pays. Online, the rank tier sets them.
	public Equipo equipoActual;

	public ObscuredInt idEquipoCPU;

	public bool isPartidoGanado;

	public ObjetoFinPartido objetoFinPartido;

	// The last tournament completed.
	public ObscuredInt torneoRegalo;

	public ObscuredBool esOnline;

	// Set while the store or the daily reward is open, so the back key leaves the screen alone.
	public bool esTienda;

	public ObscuredBool esEmpateDerrota;

	public ObscuredString nombreequipo;

	// Online prize amount of the player's rank tier.
	public ObscuredInt division;

	public int ScoreOnline;

	public string GPG_myName;

	public Google_Play_Games_Manager gpgm
	{
		get { return Google_Play_Games_Manager.Instance; }
	}

	void Awake()
	{
		objetoplayer = new ObjetoPlayerPref();
		CargarJugadores();
		habilidades = CargarBBDD.Instance.CargarHabilidadesLista().ToDictionary(h => h.idhabilidad);
		CargarTorneos();
		partidosDelActualTorneo = new List<Equipo>();
		equipoActual = new Equipo(0, string.Empty, 0, string.Empty, 0, string.Empty, 0, string.Empty, string.Empty, false);
		objetoFinPartido = new ObjetoFinPartido(0, 0, false, PlayerPrefs.GetInt("idJugadorRecompensa"), 16);
		nombreequipo = PlayerPrefs.GetString("NombreEquipo", CargarBBDD.Instance.RecuperarEquipo(1).nombre);
	}

	void Start()
	{
		// Scene 0 holds only the objects that live for the whole run; the menu comes next.
		CargarEscena(1);
	}

	//-------------------
	// Wallet
	//-------------------

	public void ActualizarPlayerPrefPoder(int poder)
	{
		objetoplayer.poder = poder;
		PlayerPrefs.SetInt("poder", poder);
	}

	public void ActualizarPlayerPrefMonedas(int monedas)
	{
		objetoplayer.monedas = monedas;
		PlayerPrefs.SetInt("monedas", monedas);
	}

	public void ActualizarPlayerPrefBotellaAzul(int botellas)
	{
		objetoplayer.botellasazules = botellas;
		PlayerPrefs.SetInt("botellasazules", botellas);
	}

	public void ActualizarPlayerPrefBotellaRoja(int botellas)
	{
		objetoplayer.botellasrojas = botellas;
		PlayerPrefs.SetInt("botellasrojas", botellas);
	}

	/// <summary>
	/// Moves on to the next daily reward; after the last one of the database's list the first comes
	/// again.
	/// </summary>
	public void ActualizarPlayerPrefIdDaily()
	{
		objetoplayer.idDaily = CargarBBDD.Instance.RecuperarDailyReward(objetoplayer.idDaily + 1) != null ? objetoplayer.idDaily + 1 : 1;
		PlayerPrefs.SetInt("idDaily", objetoplayer.idDaily);
	}

	/// <summary>
	/// Credits the coins of a purchase.
	/// </summary>
	public void HacerCompra(int monedas)
	{
		ActualizarPlayerPrefMonedas(objetoplayer.monedas + monedas);
	}

	//-------------------
	// Squad and market
	//-------------------

	/// <summary>
	/// The user's player on that field number, or null for an empty place. With desdeBBDD the
	/// players are read again from the database first; without it the copies in memory are used,
	/// which keep the attributes ActualizarAtributoJugador has raised but not yet saved.
	/// </summary>
	public Jugador RecuperarJugador(int numeroCampo, bool desdeBBDD)
	{
		if (desdeBBDD)
		{
			CargarJugadores();
		}
		return jugadores.Find(j => j.idEquipo == 1 && j.numerocampo == numeroCampo);
	}

	/// <summary>
	/// The user's player on that field number, as the database has it now.
	/// </summary>
	public Jugador RecuperarJugadorActual(int numeroCampo)
	{
		return RecuperarJugador(numeroCampo, true);
	}

	public Jugador RecuperarJugadorPorId(int idJugador)
	{
		return jugadores.Find(j => j.idjugador == idJugador);
	}

	/// <summary>
	/// The market's players whose tournament market is unlocked, and the gift player waiting there.
	/// </summary>
	public List<Jugador> CargarDatosMercado()
	{
		return CargarBBDD.Instance.LeerJugadores("WHERE idEquipo = 0 AND (idjugador = @p0 OR idTorneo IN (SELECT idTorneo FROM Torneo WHERE mercadodesbloqueado = 0))", objetoFinPartido.idJugadorRecompensa);
	}

	/// <summary>
	/// The market's players of one tournament.
	/// </summary>
	public List<Jugador> RecuperarJugadorTorneo(int idTorneo)
	{
		return CargarBBDD.Instance.LeerJugadores("WHERE idEquipo = 0 AND idTorneo = @p0", idTorneo);
	}

	/// <summary>
	/// The user's players, all of whom can be sold.
	/// </summary>
	public List<Jugador> RecuperarJugadoresVenta()
	{
		return jugadores.FindAll(j => j.idEquipo == 1);
	}

	public int CalcularJugadoresEquipoUsuario()
	{
		return RecuperarJugadoresVenta().Count;
	}

	/// <summary>
	/// How many of the user's players are on the pitch (field numbers 1 to 11).
	/// </summary>
	public int RecuperarJugadoresCampo()
	{
		return jugadores.Count(j => j.idEquipo == 1 && j.numerocampo >= 1 && j.numerocampo <= 11);
	}

	/// <summary>
	/// Whether a market player can be bought. Returns 999 when every field number is taken,
	/// 0 when the prices cannot be paid, and otherwise the field number the player will take.
	/// </summary>
	public int ActualizarCompraFichaje(int idJugador)
	{
		int campoLibre = PrimerCampoLibre();
		if (campoLibre == SIN_CAMPO_LIBRE)
		{
			return SIN_CAMPO_LIBRE;
		}
		Jugador fichaje = RecuperarJugadorPorId(idJugador);
		if (objetoplayer.monedas < fichaje.valorPrecioMoneda || objetoplayer.poder < fichaje.valorPrecioPoder)
		{
			return 0;
		}
		return campoLibre;
	}

	/// <summary>
	/// The player is paid with coins and power and joins the user's team on the first free field number.
	/// </summary>
	public void ActualizarJugadorComprado(int idJugador)
	{
		Jugador fichaje = RecuperarJugadorPorId(idJugador);
		ActualizarPlayerPrefMonedas(objetoplayer.monedas - fichaje.valorPrecioMoneda);
		ActualizarPlayerPrefPoder(objetoplayer.poder - fichaje.valorPrecioPoder);
		MoverJugador(idJugador, 1, PrimerCampoLibre());
	}

	/// <summary>
	/// The player goes back to the market and his prices are credited. Returns the field number
	/// he leaves empty.
	/// </summary>
	public int BorrarYActualizarJugadorAlVender(int idJugador)
	{
		Jugador vendido = RecuperarJugadorPorId(idJugador);
		ActualizarPlayerPrefMonedas(objetoplayer.monedas + vendido.valorPrecioMoneda);
		ActualizarPlayerPrefPoder(objetoplayer.poder + vendido.valorPrecioPoder);
		MoverJugador(idJugador, 0, 0);
		return vendido.numerocampo;
	}

	/// <summary>
	/// A card dragged from one field number onto another: the two players swap numbers, or the one
	/// player moves when the other place is empty.
	/// </summary>
	public void ActualizarNumeroCampo(int numeroCampo, int numeroCampoDestino, bool destinoVacio, bool origenVacio)
	{
		Jugador arrastrado = RecuperarJugador(numeroCampo, false);
		Jugador desplazado = RecuperarJugador(numeroCampoDestino, false);
		if (!origenVacio)
		{
			MoverJugador(arrastrado.idjugador, 1, numeroCampoDestino);
		}
		if (!destinoVacio)
		{
			MoverJugador(desplazado.idjugador, 1, numeroCampo);
		}
	}

	/// <summary>
	/// Raises an attribute in memory only; ActualizarAtributoJugadorBBDD saves it once the level-up
	/// stars are spent. Returns the new valorglobal, the mean of the five attributes.
	/// </summary>
	public int ActualizarAtributoJugador(int idJugador, string atributo, int valor)
	{
		Jugador jugador = RecuperarJugadorPorId(idJugador);
		switch (atributo)
		{
			case "pase":
				jugador.valorpase = valor;
				break;
			case "velocidad":
				jugador.valorvelocidad = valor;
				break;
			case "defensa":
				jugador.valordefensa = valor;
				break;
			case "regate":
				jugador.valorregate = valor;
				break;
			case "disparo":
				jugador.valordisparo = valor;
				break;
		}
		jugador.valorglobal = (jugador.valorvelocidad + jugador.valordefensa + jugador.valorpase + jugador.valorregate + jugador.valordisparo) / 5;
		return jugador.valorglobal;
	}

	/// <summary>
	/// Saves the attributes held in memory. They are taken from the player rather than from
	/// valorGlobal, which the caller passes as 0 when no star was spent.
	/// </summary>
	public void ActualizarAtributoJugadorBBDD(int idJugador, int valorGlobal)
	{
		Jugador jugador = RecuperarJugadorPorId(idJugador);
		CargarBBDD.Instance.Ejecutar("UPDATE Jugador SET valorvelocidad = @p1, valordefensa = @p2, valorpase = @p3, valorregate = @p4, valordisparo = @p5, valorglobal = @p6 WHERE idjugador = @p0",
			idJugador, jugador.valorvelocidad, jugador.valordefensa, jugador.valorpase, jugador.valorregate, jugador.valordisparo, jugador.valorglobal);
	}

	public void ActualizarJugadorAlSubirExperiencia(int? idJugador, int experiencia, int energia, int nivel)
	{
		CargarBBDD.Instance.Ejecutar("UPDATE Jugador SET valorexperienciaactual = @p1, valorenergiaactual = @p2, valornivelactual = @p3 WHERE idjugador = @p0",
			idJugador, experiencia, energia, nivel);
		CargarJugadores();
	}

	public void ActualizarJugadorAlSubirNivel(int idJugador, int experiencia, int energia, int nivel)
	{
		ActualizarJugadorAlSubirExperiencia(idJugador, experiencia, energia, nivel);
	}

	public void ActualizarEnergiaDespuesPartido(int idJugador, int energia)
	{
		CargarBBDD.Instance.Ejecutar("UPDATE Jugador SET valorenergiaactual = @p1 WHERE idjugador = @p0", idJugador, energia);
		CargarJugadores();
	}

	/// <summary>
	/// Fills the energy of every player of the user's team.
	/// </summary>
	public void ActualizarEnergiaTodosLosJugadores()
	{
		CargarBBDD.Instance.Ejecutar("UPDATE Jugador SET valorenergiaactual = valorenergiamaxima WHERE idEquipo = 1");
		CargarJugadores();
	}

	/// <summary>
	/// The gift player of a won match. With a full squad he waits in the market, marked as new;
	/// otherwise he joins the team on the first free field number, which the team screen marks as new.
	/// </summary>
	public void ActualizarJugadorRecompensa(int idJugador, bool alMercado, int numeroCampo)
	{
		objetoFinPartido.idJugadorRecompensa = idJugador;
		objetoFinPartido.numeroCampo = alMercado ? numeroCampo : PrimerCampoLibre();
		if (alMercado)
		{
			PlayerPrefs.SetInt("idJugadorRecompensa", idJugador);
		}
		else
		{
			MoverJugador(idJugador, 1, objetoFinPartido.numeroCampo);
		}
	}

	/// <summary>
	/// The body sprite that goes with a face: keepers wear their own kit.
	/// </summary>
	public string RetornarCuerpo(string valorfoto, string posicion)
	{
		return valorfoto + (posicion == "GK" ? "_portero" : "_cuerpo");
	}

	//-------------------
	// Tournaments
	//-------------------

	public void InitializePartidosParaElTorneoActual()
	{
		partidosDelActualTorneo = CargarBBDD.Instance.LeerEquipos("WHERE idTorneo = @p0 ORDER BY idEquipo", actualIdTorneo);
	}

	/// <summary>
	/// The match just won keeps its place on the map, its reward becomes collected ("nulo") and the
	/// next match opens. Winning a tournament's last match also opens its transfer market and
	/// unlocks the next tournament.
	/// </summary>
	public void ActualizarPartidoGanado()
	{
		Equipo ganado = CargarBBDD.Instance.RecuperarEquipo(objetoFinPartido.idPartidoActual);
		Equipo siguiente = CargarBBDD.Instance.RecuperarEquipo(ganado.idEquipo + 1);
		CargarBBDD.Instance.Ejecutar("UPDATE Equipo SET ganado = 1, premio = 'nulo' WHERE idEquipo = @p0", ganado.idEquipo);
		if (siguiente != null)
		{
			CargarBBDD.Instance.Ejecutar("UPDATE Equipo SET ganado = 1 WHERE idEquipo = @p0", siguiente.idEquipo);
		}
		if (siguiente == null || siguiente.idTorneo != ganado.idTorneo)
		{
			torneoRegalo = ganado.idTorneo;
			CargarBBDD.Instance.TorneoFichajeDesbloqueado(ganado.idTorneo);
			if (objetoplayer.fichajetorneo < ganado.idTorneo)
			{
				objetoplayer.fichajetorneo = ganado.idTorneo;
				CargarBBDD.Instance.ActualizarPlayerPrefTorneoFichaje(ganado.idTorneo);
			}
			CargarBBDD.Instance.Ejecutar("UPDATE Torneo SET bloqueado = 0, activo = 1 WHERE idTorneo = @p0", ganado.idTorneo + 1);
		}
		CargarTorneos();
	}

	//-------------------
	// Online
	//-------------------

	public int getScoreOnline()
	{
		return ScoreOnline;
	}

	//-------------------
	// Scenes and sound
	//-------------------

	public void CargarEscena(int escena)
	{
		SceneManager.LoadScene(escena);
	}

	public void PlaySound(string sonido)
	{
		GameObject.Find("AudioFx").GetComponent<AudioSource>().PlayOneShot(Resources.Load<AudioClip>(sonido));
	}

	public void PlaySoundOnPlayList(string musica)
	{
		AudioSource audioMusica = GameObject.Find("AudioMusic").GetComponent<AudioSource>();
		audioMusica.clip = Resources.Load<AudioClip>(musica);
		audioMusica.Play();
	}

	//-------------------
	// Database reads
	//-------------------

	private void CargarJugadores()
	{
		jugadores = CargarBBDD.Instance.LeerJugadores("ORDER BY idjugador");
	}

	private void CargarTorneos()
	{
		torneos = CargarBBDD.Instance.Leer("SELECT preciodesbloqueo, mercadodesbloqueado, activo, minutos, bloqueado, idTorneo, nombre, premio FROM Torneo ORDER BY idTorneo",
			l => new Torneo(l.GetInt32(0), l.GetInt32(1), l.GetInt32(2), l.GetString(3), l.GetInt32(4), l.GetInt32(5), l.GetString(6), l.GetInt32(7)));
	}

	/// <summary>
	/// Puts a player in a team on a field number; 1 to 11 make him a starter.
	/// </summary>
	private void MoverJugador(int idJugador, int idEquipo, int numeroCampo)
	{
		CargarBBDD.Instance.Ejecutar("UPDATE Jugador SET idEquipo = @p1, numerocampo = @p2, valorEsTitular = @p3 WHERE idjugador = @p0",
			idJugador, idEquipo, numeroCampo, numeroCampo >= 1 && numeroCampo <= 11 ? "si" : "no");
		CargarJugadores();
	}

	private int PrimerCampoLibre()
	{
		for (int numeroCampo = 1; numeroCampo <= CAMPOS_EQUIPO; numeroCampo++)
		{
			if (RecuperarJugador(numeroCampo, false) == null)
			{
				return numeroCampo;
			}
		}
		return SIN_CAMPO_LIBRE;
	}
}
