// Scene 1, the menu: "UI Root" and its camera, the GUIMenuLogic object with its panels, grids and prefabs, the
// LanguageSelection popup and the buttons a player touches. Header adds the header prefab under the camera.
using UnityEngine;
using static Host.HeaderPrefab;
using F = MenuButton.MenuButtonFunction;

namespace Host
{
	public static class Scene1
	{
		const int FILAS_ONLINE = 5;

		public static void Build()
		{
			Stubs.Engine.Assets["PanelRanking"] = PanelRanking();
			GameObject root = Hijo(null, "UI Root");
			root.AddComponent<UIRoot>();
			GameObject cam = Hijo(root, "Camera");
			GUIMenuLogic m = Con<GUIMenuLogic>(cam, "GUIMenuLogic");
			m.tipoPanel = GUIMenuLogic.panelActual.esPanelMenu;

			// The main menu.
			m.panelInicio = Panel(cam, "panelInicio", true);
			GameObject inicio = m.panelInicio.gameObject;
			Boton(inicio, "btTorneos", F.ShowTorneos);
			Boton(inicio, "btOnline", F.ShowOnlineFromInit);
			Boton(inicio, "btCreditos", F.ShowCredits);
			m.spSonido = Boton(inicio, "btSonido", F.TouchSound).gameObject.AddComponent<UISprite>();
			GameObject idioma = Hijo(inicio, "LanguageSelection");
			idioma.AddComponent<UIPopupList>();
			idioma.AddComponent<LanguageSelection>();

			// Tournaments and, beside them, the online events.
			m.panelTorneos = Panel(cam, "panelTorneos");
			GameObject torneos = m.panelTorneos.gameObject;
			m.buttonBack = Boton(torneos, "btBack", F.ShowMenu);
			Boton(torneos, "btPestanaTorneos", F.ShowTorneos);
			Boton(torneos, "btPestanaEventos", F.ShowEventos);
			m.torneos = Hijo(torneos, "torneos");
			m.grid = Con<UIGrid>(m.torneos, "GridTorneos");
			m.elementoTorneo = ElementoTorneo();
			m.eventos = Hijo(torneos, "eventos", false);
			Eventos(m, m.eventos);

			// The map of a tournament and the window of a match.
			m.panelMapa = Panel(cam, "panelMapa");
			Boton(m.panelMapa.gameObject, "btVolverTorneos", F.ShowTorneosBack);
			m.parentElementosMapa = Con<UIGrid>(Con<UIScrollView>(m.panelMapa.gameObject, "ScrollMapa").gameObject, "GridMapa");
			m.elementoParMapaPrefab = ElementoMapa("ElementoMapaPar");
			m.elementoImparMapaPrefab = ElementoMapa("ElementoMapaImpar");
			m.whiteLinePrefab = Stubs.Engine.Prefab(Con<UISprite>(null, "spWhiteLine").gameObject);
			m.panelVentana = Panel(cam, "panelVentana");
			GameObject ventana = m.panelVentana.gameObject;
			m.spEscudoVentana = Con<UISprite>(ventana, "spEscudoVentana");
			m.nombreEquipo = Texto(ventana, "lbNombreRival");
			m.lbPuntuacionGlobal = Texto(ventana, "lbDificultad", "");
			m.spCara = Con<UISprite>(ventana, "spCara");
			m.spReward = Con<UISprite>(ventana, "spReward");
			m.lbReward = Texto(ventana, "lbReward");
			m.spRewardTick = Con<UISprite>(ventana, "spRewardTick");
			Boton(ventana, "btJugar", F.GoToMatch);
			Boton(ventana, "btCerrarVentana", F.HideVentana);

			m.panelCreditos = Panel(cam, "panelCreditos");
			Boton(m.panelCreditos.gameObject, "btCerrarCreditos", F.HideCredits);
			m.panelWait = Panel(cam, "panelWait");
			Notificacion(m, Panel(cam, "panelNotificacionesOnline").gameObject);

			// The online lists: pending matches (invitations and matches under way) and finished ones.
			m.panelPartidosPendientes = Panel(cam, "panelPartidosPendientes");
			Texto(m.panelPartidosPendientes.gameObject, "lbPendingLoading");
			m.pendingMatches = Filas(m.panelPartidosPendientes.gameObject, "pendiente", "lbDisplayName", "lbEstado", "lbMarcador");
			foreach (GameObject fila in m.pendingMatches) Boton(fila, "btJugarPendiente", F.launchFromPendingPanel);
			m.panelPartidosFinalizados = Panel(cam, "panelPartidosFinalizados");
			m.finishedMatches = Filas(m.panelPartidosFinalizados.gameObject, "finalizado", "lbDisplayName", "lbIda", "lbVuelta", "lbResultado");
		}

		/// <summary>The online side of the tournaments panel: sign-in, rank tier and prizes, the match buttons.</summary>
		static void Eventos(GUIMenuLogic m, GameObject eventos)
		{
			m.PanelConnectGooglePlay = Panel(eventos, "PanelConnectGooglePlay", true);
			Boton(m.PanelConnectGooglePlay.gameObject, "btConectarGP", F.ConnectGP);
			m.lbscore = Texto(eventos, "lbscore");
			m.spRank = Con<UISprite>(eventos, "spRank");
			m.lbCurrentRange = Texto(eventos, "lbCurrentRange", "").gameObject;
			m.lbCurrentRanking = Texto(eventos, "lbCurrentRanking");
			m.spRewardOnline1 = Con<UISprite>(eventos, "spRewardOnline1");
			m.lbReward1 = Texto(eventos, "lbReward1");
			m.spRewardOnline2 = Con<UISprite>(eventos, "spRewardOnline2");
			m.lbReward2 = Texto(eventos, "lbReward2");
			Boton(eventos, "btRanking", F.RankingGooglePlay);
			Boton(eventos, "btPartidoAmigo", F.NewMatchFriend);
			Boton(eventos, "btPartidoRapido", F.NewQuickMatch);
			Boton(eventos, "btPendientes", F.ShowPendingMatches);
			Boton(eventos, "btFinalizados", F.ShowFinishedMatches);
			m.btTotalMatchesPending = Hijo(eventos, "btTotalMatchesPending", false);
			m.lbTotalMatchesPending = Texto(m.btTotalMatchesPending, "lbTotalMatchesPending");
		}

		/// <summary>The window that tells of an invitation, a turn or a finished match.</summary>
		static void Notificacion(GUIMenuLogic m, GameObject panel)
		{
			m.panelNotificacionesOnline = panel;
			m.lbHeaderOnline = Texto(panel, "lbHeaderOnline", "");
			m.lbDisplayName = Texto(panel, "lbDisplayName");
			m.picOpponent = Con<UITexture>(panel, "picOpponent");
			m.lbIdaVuelta = Texto(panel, "lbIdaVuelta", "");
			GameObject premio = Con<UISprite>(panel, "spRewardBg").gameObject;
			m.spRewardOnline = Con<UISprite>(premio, "spRewardOnline");
			m.lbRewardGeneralOnline = Texto(premio, "lbRewardGeneralOnline");
			m.lbRewardPoderOnline = Texto(premio, "lbRewardPoderOnline");
			m.lbBotonJugarOnlineNotificacion = Texto(Boton(panel, "btJugarOnline", F.AcceptInvitation).gameObject, "lbBotonJugarOnline", "");
			Boton(panel, "btCerrarNotificacion", F.HideVentana);
		}

		static GameObject[] Filas(GameObject panel, string nombre, params string[] labels)
		{
			var filas = new GameObject[FILAS_ONLINE];
			for (int i = 0; i < filas.Length; i++)
			{
				filas[i] = Hijo(panel, nombre + (i + 1), false);
				foreach (string l in labels) Texto(filas[i], l);
			}
			return filas;
		}

		static MenuButton Boton(GameObject parent, string name, F function)
		{
			MenuButton b = Con<MenuButton>(parent, name);
			b.function = function;
			return b;
		}

		/// <summary>A tournament of the list: its sprite, a collider that a locked one loses, the name as child 0.</summary>
		static GameObject ElementoTorneo()
		{
			GameObject e = Boton(null, "ElementoTorneo", F.ShowMapa).gameObject;
			e.AddComponent<UISprite>();
			e.AddComponent<Collider>();
			e.AddComponent<TweenScale>().enabled = false;
			Texto(e, "lbNombreTorneo");
			return Stubs.Engine.Prefab(e);
		}

		/// <summary>A match of the map: its button, the crest as child 1, the label with its number.</summary>
		static GameObject ElementoMapa(string name)
		{
			GameObject e = Boton(null, name, F.ShowVentana).gameObject;
			e.AddComponent<Collider>();
			e.AddComponent<UIButton>();
			e.AddComponent<TweenScale>().enabled = false;
			Con<UISprite>(e, "spFondo");
			Con<UISprite>(e, "spEscudo");
			Texto(e, "lbPartido");
			return Stubs.Engine.Prefab(e);
		}

		/// <summary>The friends' ranking that FacebookManager loads and adds under the camera.</summary>
		static GameObject PanelRanking()
		{
			GameObject panel = Hijo(null, "PanelRanking");
			panel.AddComponent<UIPanel>();
			ManagerRanking ranking = Con<ManagerRanking>(panel, "ManagerRanking");
			UIGrid grid = Con<UIGrid>(panel, "ItemRanking");
			grid.sorting = UIGrid.Sorting.Alphabetic;
			ranking.grid = grid.gameObject;
			Boton(Hijo(panel, "Ventana"), "btCerrarRanking", F.HideRanking);
			return Stubs.Engine.Prefab(panel);
		}
	}
}
