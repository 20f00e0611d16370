using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;

/// <summary>
/// Google Play Games for the game, on the scene-0 object "Manager": sign-in, the online leaderboard and its rank
/// tiers, achievements, and the online matches. An online match has two legs between two players: whoever starts
/// it plays the first leg, and ChangeTurn hands the turn over with his line-up, his online score and the leg's
/// goals; the other player plays the return leg against that line-up (SaveLoadTeam) and ChangeTurn finishes the
/// match. The match data is text: a first line "online score,goals,rival goals" of the first leg, to which the
/// return leg adds ",goals,rival goals" of its player, and then one line a player of the line-up with the 21
/// numbers that Jugador's short constructor takes.
/// </summary>
public class Google_Play_Games_Manager : Singleton<Google_Play_Games_Manager>
{
	//-------------------
	// Public Properties
	//-------------------

	[HideInInspector]
	public long PosicionEnRankingOnline;
	[HideInInspector]
	public long TotalJugadoresRankingOnline;
	// Rank tier, 1 (heroes) to 6 (amateur), set by GUIMenuLogic.
	[HideInInspector]
	public int rango;
	[HideInInspector]
	public bool terminaMatchCheck;
	[HideInInspector]
	public int totalInvitacionesYCompletados;
	[HideInInspector]
	public string displayNameOpponent;
	// Online score of the side the player faces in the current match.
	[HideInInspector]
	public int PuntuacionRival;

	//-------------------
	// Private Properties
	//-------------------

	private const uint VARIANTE = 1;
	private const string CLAVE_NOTIFICADOS = "idsNotificados";

	// DesbloquearLogro's index: 0-8 the game's achievements (ids 01 to 09, 8 the investor's for a player bought),
	// then the new ranges from amateur up and soccer heroes, so that 10 to 14 are the online tiers promesa to heroes.
	private static readonly string[] logros = {
		GPGSIds.achievement_best_rookie,
		GPGSIds.achievement_the_fun_begins,
		GPGSIds.achievement_medal_of_honor,
		GPGSIds.achievement_you_are_a_star,
		GPGSIds.achievement_the_god_of_thunder,
		GPGSIds.achievement_fireball,
		GPGSIds.achievement_goodbye_to_the_jungle,
		GPGSIds.achievement_soccer_heroes,
		GPGSIds.achievement_investor,
		GPGSIds.achievement_new_range__amateur,
		GPGSIds.achievement_new_range__junior,
		GPGSIds.achievement_new_range__professional,
		GPGSIds.achievement_new_range__senior,
		GPGSIds.achievement_new_range__legend,
		GPGSIds.achievement_soccer_heroes
	};

	// The match being played.
	private TurnBasedMatch partidoActual;
	// What the notification panel shows: an invitation or a match, never both.
	private Invitation invitacionNotificada;
	private TurnBasedMatch partidoNotificado;

	//-------------------
	// Account
	//-------------------

	public void Autentificar()
	{
		Social.localUser.Authenticate((bool conectado) => {
			if (conectado)
			{
				Singleton<Manager>.Instance.GPG_myName = Social.localUser.userName;
				CargarRanking();
				ActualizarMenu();
			}
		});
	}

	public void LogOut()
	{
		PlayGamesPlatform.Instance.SignOut();
		Singleton<Manager>.Instance.GPG_myName = string.Empty;
		totalInvitacionesYCompletados = 0;
		ActualizarMenu();
	}

	/// <summary>
	/// Back in the menu the leaderboard and the notifications are read again.
	/// </summary>
	private void OnLevelWasLoaded(int level)
	{
		if (level == 1)
		{
			totalInvitacionesYCompletados = 0;
			if (Social.localUser.authenticated)
			{
				CargarRanking();
			}
			ActualizarMenu();
		}
	}

	/// <summary>
	/// In the menu: the connect buttons show only while signed out; signed in, the online view is refreshed when
	/// it is shown and the pending count is checked.
	/// </summary>
	private void ActualizarMenu()
	{
		GUIMenuLogic menu = FindObjectOfType<GUIMenuLogic>();
		if (menu == null)
		{
			return;
		}
		bool conectado = Social.localUser.authenticated;
		NGUITools.SetActive(FindObjectOfType<GUIHeaderLogic>().btConnectGP, !conectado);
		NGUITools.SetActive(menu.PanelConnectGooglePlay.gameObject, !conectado);
		if (conectado)
		{
			if (menu.eventos.activeInHierarchy)
			{
				menu.ShowEventos();
			}
			menu.StartCoroutine(menu.CheckTotalNotifications());
		}
	}

	//-------------------
	// Ranking and achievements
	//-------------------

	/// <summary>
	/// Reports the score to the online leaderboard and reads the ranking again.
	/// </summary>
	public void OnAddScoreToLeaderBoard(int score)
	{
		Social.ReportScore(score, GPGSIds.leaderboard_world_ranking__online, (bool ok) => {
			if (ok)
			{
				CargarRanking();
			}
		});
	}

	public void ShowLeaderboard()
	{
		if (Social.localUser.authenticated)
		{
			Social.ShowLeaderboardUI();
		}
		else
		{
			FindObjectOfType<GUIHeaderLogic>().MostrarVentanaMensaje("conectar_ranking");
		}
	}

	/// <summary>
	/// The position that bounds the given share of the ranked players: positions up to it are the best percent %.
	/// For example, 5 of 200 players gives 10.
	/// </summary>
	public int CalcularRangoJugadores(int percent)
	{
		return (int)(TotalJugadoresRankingOnline * percent / 100);
	}

	public void DesbloquearLogro(int logro)
	{
		Social.ReportProgress(logros[logro], 100.0, null);
	}

	/// <summary>
	/// The player's position and score (Manager.ScoreOnline) in the online leaderboard. A player with no score yet
	/// counts as the last one.
	/// </summary>
	private void CargarRanking()
	{
		Social.LoadScores(GPGSIds.leaderboard_world_ranking__online, (IScore[] scores) => {
			TotalJugadoresRankingOnline = scores.Length;
			PosicionEnRankingOnline = 0;
			Singleton<Manager>.Instance.ScoreOnline = 0;
			foreach (IScore score in scores)
			{
				if (score.userID == Social.localUser.id)
				{
					PosicionEnRankingOnline = score.rank;
					Singleton<Manager>.Instance.ScoreOnline = (int)score.value;
				}
			}
			if (PosicionEnRankingOnline == 0)
			{
				TotalJugadoresRankingOnline++;
				PosicionEnRankingOnline = TotalJugadoresRankingOnline;
			}
		});
	}

	//-------------------
	// New matches
	//-------------------

	/// <summary>
	/// A match with a friend: Google Play's invitation screen, where the player picks the rival.
	/// </summary>
	public void NewMatchFriend()
	{
		PlayGamesPlatform.Instance.TurnBased.CreateWithInvitationScreen(1, 1, VARIANTE, OnPartidoIniciado);
	}

	public void NewMatch()
	{
		NewMatchFriend();
	}

	/// <summary>
	/// A match with any player: it joins a match waiting for a rival, or starts one.
	/// </summary>
	public void QuickMatch()
	{
		PlayGamesPlatform.Instance.TurnBased.CreateQuickMatch(1, 1, VARIANTE, OnPartidoIniciado);
	}

	private void OnPartidoIniciado(bool ok, TurnBasedMatch partido)
	{
		if (ok)
		{
			Jugar(partido);
		}
		else
		{
			FindObjectOfType<GUIHeaderLogic>().MostrarVentanaMensaje("error_conexion");
		}
	}

	//-------------------
	// Invitations and turns
	//-------------------

	/// <summary>
	/// The play button of the notification: accepts the invitation or plays the match it shows, or, for a finished
	/// match, shows the result.
	/// </summary>
	public void AcceptInvitation()
	{
		if (invitacionNotificada != null)
		{
			AcceptInvitationFromPendingPanel(invitacionNotificada);
		}
		else if (partidoNotificado != null)
		{
			AcceptMatchFromPendingPanel(partidoNotificado);
		}
	}

	public void AcceptInvitationFromPendingPanel(Invitation invitacion)
	{
		PlayGamesPlatform.Instance.TurnBased.AcceptInvitation(invitacion.InvitationId, OnPartidoIniciado);
	}

	/// <summary>
	/// On the player's turn the match is played; a finished one shows its result; otherwise the rival is awaited.
	/// </summary>
	public void AcceptMatchFromPendingPanel(TurnBasedMatch partido)
	{
		switch (partido.TurnStatus)
		{
			case TurnBasedMatch.MatchTurnStatus.MyTurn:
				Jugar(partido);
				break;
			case TurnBasedMatch.MatchTurnStatus.Complete:
				GUIMenuLogic menu = FindObjectOfType<GUIMenuLogic>();
				partidoNotificado = null;
				NGUITools.SetActive(menu.panelNotificacionesOnline, false);
				StartCoroutine(GetFinishedMatches(menu.finishedMatches));
				break;
			default:
				FindObjectOfType<GUIHeaderLogic>().MostrarVentanaMensaje("esperando_turno");
				break;
		}
	}

	/// <summary>
	/// Gets the match ready and goes to team management for the online match. Without data it is the first leg,
	/// played against the player's own line-up and score; with data it is the return leg against the line-up and
	/// score that the rival sent.
	/// </summary>
	private void Jugar(TurnBasedMatch partido)
	{
		partidoActual = partido;
		displayNameOpponent = partido.Opponent().DisplayName;
		if (partido.Data == null)
		{
			SaveLoadTeam.esPartidoVuelta = 0;
			SaveLoadTeam.SavedTeam = LeerEquipo(EscribirEquipo().Split('\n'), 0);
			SaveLoadTeam.SavedScore = Singleton<Manager>.Instance.ScoreOnline;
		}
		else
		{
			string[] lineas = Lineas(partido);
			SaveLoadTeam.esPartidoVuelta = 1;
			SaveLoadTeam.SavedTeam = LeerEquipo(lineas, 1);
			SaveLoadTeam.SavedScore = Valores(partido)[0];
		}
		PuntuacionRival = SaveLoadTeam.SavedScore;
		Singleton<Manager>.Instance.esOnline = true;
		Singleton<Manager>.Instance.CargarEscena(4);
	}

	/// <summary>
	/// The end of a leg. After the first leg the turn passes to the rival with the player's line-up, online score
	/// and goals; after the return leg the match finishes, won by whoever scored more over both legs.
	/// </summary>
	public void ChangeTurn(int myScore, int rivalScore)
	{
		if (SaveLoadTeam.esPartidoVuelta == 0)
		{
			string datos = Singleton<Manager>.Instance.ScoreOnline + "," + myScore + "," + rivalScore + "\n" + EscribirEquipo();
			PlayGamesPlatform.Instance.TurnBased.TakeTurn(partidoActual, Encoding.UTF8.GetBytes(datos), partidoActual.Opponent().ParticipantId, null);
		}
		else
		{
			int[] ida = Valores(partidoActual);
			string[] lineas = Lineas(partidoActual);
			lineas[0] += "," + myScore + "," + rivalScore;
			int totalMio = ida[2] + myScore;
			int totalRival = ida[1] + rivalScore;
			partidoActual.Self.Outcome = totalMio > totalRival ? MatchOutcome.Win : (totalMio < totalRival ? MatchOutcome.Loss : MatchOutcome.Tie);
			partidoActual.Opponent().Outcome = totalMio < totalRival ? MatchOutcome.Win : (totalMio > totalRival ? MatchOutcome.Loss : MatchOutcome.Tie);
			PlayGamesPlatform.Instance.TurnBased.Finish(partidoActual, Encoding.UTF8.GetBytes(string.Join("\n", lineas)), null);
		}
	}

	/// <summary>
	/// Leaving the online match ends it for both players.
	/// </summary>
	public void CancelMatch()
	{
		PlayGamesPlatform.Instance.TurnBased.Cancel(partidoActual, null);
	}

	//-------------------
	// Notifications
	//-------------------

	/// <summary>
	/// Remembers as seen what the notification panel shows, the invitation (true) or the match (false), so that it
	/// is not notified again.
	/// </summary>
	public void StorageId(bool invitacion)
	{
		string id = null;
		if (invitacion && invitacionNotificada != null)
		{
			id = "inv:" + invitacionNotificada.InvitationId;
			invitacionNotificada = null;
		}
		else if (!invitacion && partidoNotificado != null)
		{
			id = partidoNotificado.MatchId + ":" + partidoNotificado.Version;
			partidoNotificado = null;
		}
		if (id != null)
		{
			PlayerPrefs.SetString(CLAVE_NOTIFICADOS, PlayerPrefs.GetString(CLAVE_NOTIFICADOS) + id + ";");
		}
	}

	/// <summary>
	/// Counts the invitations, the matches on the player's turn and the finished matches whose result he has not
	/// seen. Unless asked from the online button, the first of them not notified yet opens the notification panel.
	/// </summary>
	public IEnumerator CheckNotifications(bool botonOnline)
	{
		terminaMatchCheck = false;
		Invitation[] invitaciones = null;
		TurnBasedMatch[] partidos = null;
		PlayGamesPlatform.Instance.TurnBased.GetAllInvitations((Invitation[] i) => invitaciones = i);
		PlayGamesPlatform.Instance.TurnBased.GetAllMatches((TurnBasedMatch[] m) => partidos = m);
		while (invitaciones == null || partidos == null)
		{
			yield return null;
		}

		List<TurnBasedMatch> miTurno = new List<TurnBasedMatch>();
		List<TurnBasedMatch> finalizados = new List<TurnBasedMatch>();
		foreach (TurnBasedMatch partido in partidos)
		{
			if (partido.TurnStatus == TurnBasedMatch.MatchTurnStatus.MyTurn)
			{
				miTurno.Add(partido);
			}
			else if (partido.Status == TurnBasedMatch.MatchStatus.Complete && partido.Self.Status != ParticipantStatus.Finished)
			{
				finalizados.Add(partido);
			}
		}
		totalInvitacionesYCompletados = invitaciones.Length + miTurno.Count + finalizados.Count;

		if (!botonOnline)
		{
			string notificados = PlayerPrefs.GetString(CLAVE_NOTIFICADOS);
			GUIMenuLogic menu = FindObjectOfType<GUIMenuLogic>();
			invitacionNotificada = null;
			partidoNotificado = null;
			foreach (Invitation invitacion in invitaciones)
			{
				if (!notificados.Contains("inv:" + invitacion.InvitationId + ";"))
				{
					invitacionNotificada = invitacion;
					displayNameOpponent = invitacion.Inviter.DisplayName;
					menu.MostrarNotificacionOnline("notificacion_nuevo_partido");
					break;
				}
			}
			if (invitacionNotificada == null)
			{
				Notificar(menu, notificados, miTurno, "notificacion_tu_turno");
			}
			if (invitacionNotificada == null && partidoNotificado == null)
			{
				Notificar(menu, notificados, finalizados, "notificacion_turno_finalizado");
			}
		}
		terminaMatchCheck = true;
	}

	private void Notificar(GUIMenuLogic menu, string notificados, List<TurnBasedMatch> partidos, string keyTexto)
	{
		foreach (TurnBasedMatch partido in partidos)
		{
			if (!notificados.Contains(partido.MatchId + ":" + partido.Version + ";"))
			{
				partidoNotificado = partido;
				displayNameOpponent = partido.Opponent().DisplayName;
				menu.MostrarNotificacionOnline(keyTexto);
				return;
			}
		}
	}

	//-------------------
	// Lists
	//-------------------

	/// <summary>
	/// Fills the pending panel's rows (GUIMenuLogic.pendingMatches: labels lbDisplayName, lbEstado, lbMarcador and a
	/// launchFromPendingPanel MenuButton) with the invitations and the active matches; rows left over are hidden.
	/// </summary>
	public IEnumerator GetMatchesPending()
	{
		GUIMenuLogic menu = FindObjectOfType<GUIMenuLogic>();
		menu.tipoPanel = GUIMenuLogic.panelActual.esPartidosFinalizadosOnline;
		menu.buttonBack.function = MenuButton.MenuButtonFunction.HideFinishedMatches;
		NGUITools.SetActive(menu.panelPartidosPendientes.gameObject, true);

		Invitation[] invitaciones = null;
		TurnBasedMatch[] partidos = null;
		PlayGamesPlatform.Instance.TurnBased.GetAllInvitations((Invitation[] i) => invitaciones = i);
		PlayGamesPlatform.Instance.TurnBased.GetAllMatches((TurnBasedMatch[] m) => partidos = m);
		while (invitaciones == null || partidos == null)
		{
			yield return null;
		}

		List<MatchSaved> pendientes = new List<MatchSaved>();
		foreach (Invitation invitacion in invitaciones)
		{
			pendientes.Add(new MatchSaved(0, "jugar", invitacion.Inviter.DisplayName, 0, invitacion, null));
		}
		foreach (TurnBasedMatch partido in partidos)
		{
			if (partido.Status != TurnBasedMatch.MatchStatus.Active)
			{
				continue;
			}
			string estado = "esperando_turno";
			if (partido.TurnStatus == TurnBasedMatch.MatchTurnStatus.MyTurn)
			{
				estado = "jugar";
			}
			else if (partido.AvailableAutomatchSlots > 0)
			{
				estado = "buscando_rival";
			}
			int[] goles = Marcador(partido);
			pendientes.Add(new MatchSaved(goles[0], estado, partido.Opponent().DisplayName, goles[1], null, partido));
		}

		for (int i = 0; i < menu.pendingMatches.Length; i++)
		{
			GameObject fila = menu.pendingMatches[i];
			NGUITools.SetActive(fila, i < pendientes.Count);
			if (i < pendientes.Count)
			{
				Texto(fila, "lbDisplayName", pendientes[i].displayName_Opponent);
				Texto(fila, "lbEstado", Localization.Get(pendientes[i].estado));
				Texto(fila, "lbMarcador", pendientes[i].myScore + " - " + pendientes[i].theirScore);
				MenuButton boton = fila.GetComponentInChildren<MenuButton>();
				boton.invitationInPendingPanel = pendientes[i].invitationSaved;
				boton.matchInPendingPanel = pendientes[i].matchSaved;
			}
		}
		NGUITools.SetActive(GameObject.Find("lbPendingLoading"), false);
		if (pendientes.Count == 0)
		{
			FindObjectOfType<GUIHeaderLogic>().MostrarVentanaMensaje("no_partidos_pendientes");
		}
	}

	/// <summary>
	/// Fills the given rows (labels lbDisplayName, lbIda, lbVuelta, lbResultado) with the finished matches, the
	/// goals of each leg from the player's side and the result over both; their results count as seen.
	/// </summary>
	public IEnumerator GetFinishedMatches(GameObject[] filas)
	{
		GUIMenuLogic menu = FindObjectOfType<GUIMenuLogic>();
		menu.tipoPanel = GUIMenuLogic.panelActual.esPartidosFinalizadosOnline;
		menu.buttonBack.function = MenuButton.MenuButtonFunction.HideFinishedMatches;
		NGUITools.SetActive(menu.panelPartidosFinalizados.gameObject, true);

		TurnBasedMatch[] partidos = null;
		PlayGamesPlatform.Instance.TurnBased.GetAllMatches((TurnBasedMatch[] m) => partidos = m);
		while (partidos == null)
		{
			yield return null;
		}

		List<PartidosPendientes> finalizados = new List<PartidosPendientes>();
		foreach (TurnBasedMatch partido in partidos)
		{
			if (partido.Status != TurnBasedMatch.MatchStatus.Complete)
			{
				continue;
			}
			if (partido.Self.Status != ParticipantStatus.Finished)
			{
				PlayGamesPlatform.Instance.TurnBased.AcknowledgeFinished(partido, null);
			}
			int[] goles = Marcador(partido);
			Participant rival = partido.Opponent();
			finalizados.Add(new PartidosPendientes(partido.MatchId, rival.PlayerId, rival.DisplayName, string.Empty, goles[0], goles[1], goles[2], goles[3], goles[1] + goles[3]));
		}
		totalInvitacionesYCompletados = 0;

		for (int i = 0; i < filas.Length; i++)
		{
			NGUITools.SetActive(filas[i], i < finalizados.Count);
			if (i < finalizados.Count)
			{
				PartidosPendientes partido = finalizados[i];
				int total = partido.myScoreIda + partido.myScoreVuelta;
				Texto(filas[i], "lbDisplayName", partido.displayName);
				Texto(filas[i], "lbIda", Localization.Get("ida") + " " + partido.myScoreIda + " - " + partido.rivalScoreIda);
				Texto(filas[i], "lbVuelta", Localization.Get("vuelta") + " " + partido.myScoreVuelta + " - " + partido.rivalScoreVuelta);
				Texto(filas[i], "lbResultado", Localization.Get(total > partido.rivalScoreTotal ? "Victoria" : (total < partido.rivalScoreTotal ? "Derrota" : "Empate")));
			}
		}
		if (finalizados.Count == 0)
		{
			FindObjectOfType<GUIHeaderLogic>().MostrarVentanaMensaje("no_partidos_finalizados");
		}
	}

	//-------------------
	// Match data
	//-------------------

	/// <summary>
	/// The player's line-up, one line a player.
	/// </summary>
	private static string EscribirEquipo()
	{
		List<string> lineas = new List<string>();
		foreach (Jugador j in CargarBBDD.Instance.RecuperarTitularesPorEquipo(1))
		{
			lineas.Add(string.Join(",", new int[] {
				j.idjugador, j.numerocampo, j.idEquipo, j.valorglobal, j.valorvelocidad, j.valordefensa, j.valorpase, j.valorregate,
				j.valordisparo, j.valorenergiaactual, j.valorenergiamaxima, j.valorexperienciaactual, j.valorexperienciamaxima,
				j.valornivelactual, j.valornivelmaximo, j.valorEstrellas, j.valorPrecioMoneda, j.valorPrecioPoder,
				j.idHabilidad1, j.idHabilidad2, j.idHabilidad3 }));
		}
		return string.Join("\n", lineas);
	}

	/// <summary>
	/// The line-up written by EscribirEquipo, from line desde on, as the rival's players.
	/// </summary>
	private static List<Jugador> LeerEquipo(string[] lineas, int desde)
	{
		List<Jugador> equipo = new List<Jugador>();
		for (int i = desde; i < lineas.Length; i++)
		{
			int[] v = System.Array.ConvertAll(lineas[i].Split(','), int.Parse);
			equipo.Add(new Jugador(v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7], v[8], v[9], v[10], v[11], v[12], v[13], v[14], v[15], v[16], v[17], v[18], v[19], v[20]));
		}
		return equipo;
	}

	private static string[] Lineas(TurnBasedMatch partido)
	{
		return Encoding.UTF8.GetString(partido.Data).Split('\n');
	}

	/// <summary>
	/// The first line of the data: the starter's online score and the goals of the legs played; empty without data.
	/// </summary>
	private static int[] Valores(TurnBasedMatch partido)
	{
		return partido.Data == null ? new int[0] : System.Array.ConvertAll(Lineas(partido)[0].Split(','), int.Parse);
	}

	/// <summary>
	/// The goals of the legs played, from the player's side: his and the rival's in the first leg, then in the
	/// return leg (0 for a leg not played).
	/// </summary>
	private static int[] Marcador(TurnBasedMatch partido)
	{
		int[] v = Valores(partido);
		bool inicia = partido.SelfParticipantId == partido.CreatorParticipantId;
		int[] goles = new int[4];
		if (v.Length > 2)
		{
			goles[0] = inicia ? v[1] : v[2];
			goles[1] = inicia ? v[2] : v[1];
		}
		if (v.Length > 4)
		{
			goles[2] = inicia ? v[4] : v[3];
			goles[3] = inicia ? v[3] : v[4];
		}
		return goles;
	}

	private static void Texto(GameObject fila, string hijo, string texto)
	{
		fila.transform.Find(hijo).GetComponent<UILabel>().text = texto;
	}
}
