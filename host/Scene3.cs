// Scenes 3 and 5, the match (against the CPU; online, GameLogic takes the rival from SaveLoadTeam):
// what the scene file would hold. The radar markers of both teams are made by GameLogic at run time,
// named "<team>_<pitch number>" (the user's team is 1, e.g. "1_7"): a tap on one of the user's picks
// the pass target.
using Stubs;
using UnityEngine;
using F = GUIGameButton.GameButtonFunction;

namespace Host
{
	public static class Scene3
	{
		/// <summary>The UIRoot's scale: NGUI fits 720 pixels into 2 world units.</summary>
		const float ESCALA_ROOT = 2f / 720f;

		public static void Build()
		{
			GameObject root = new GameObject("UI Root");
			root.AddComponent<UIRoot>();
			root.transform.localScale = Vector3.one * ESCALA_ROOT;

			GameObject goGui = Child(root, "GUI");
			GUIIngameLogic gui = goGui.AddComponent<GUIIngameLogic>();
			goGui.AddComponent<IAController>();
			Engine.LeaveEmpty(gui, "btContinue");

			// HUD: score and clock, pause, kick-off button, the card of the player shown.
			GameObject hud = Panel(goGui, "pnHUD", true, out gui.pnHUD);
			GameObject goHeader = Child(hud, "Marcador");
			GUIIngameHeaderLogic header = goHeader.AddComponent<GUIIngameHeaderLogic>();
			header.spEscudoOponente = Sprite(goHeader, "spEscudoOponente", "");
			header.lbGolesJugador = Label(goHeader, "lbGolesJugador", "0");
			header.lbTiempo = Label(goHeader, "lbTiempo", "");
			header.lbGolesCPU = Label(goHeader, "lbGolesCPU", "0");
			gui.lbPlayerDisplayName = Label(goHeader, "lbPlayerDisplayName", "");
			gui.lbOpponentDisplayName = Label(goHeader, "lbOpponentDisplayName", "");
			Button(hud, "btPausa", F.ShowPausa, "btPausa");
			gui.btSacar = Button(hud, "btSacar", F.Sacar, "btSacar").GetComponent<UISprite>();
			Localized(gui.btSacar.gameObject, "lbSacar", "Sacar");
			gui.btSacar.gameObject.SetActive(false);

			GameObject carta = Child(hud, "cartaJugador");
			gui.cartaJugador = carta.transform;
			gui.jugadorDatos = Child(carta, "jugadorDatos").AddComponent<UIWidget>();
			GameObject datos = gui.jugadorDatos.gameObject;
			gui.spFotoJugador = Sprite(datos, "spFotoJugador", "");
			gui.lbNombreJugador = Label(datos, "lbNombreJugador", "");
			gui.lbValorJugador = Label(datos, "lbValorJugador", "");
			gui.lbEnergiaJugador = Label(datos, "lbEnergiaJugador", "");
			gui.spBarraEnergia = Sprite(datos, "spBarraEnergia", "barraEnergia");
			gui.jugadorStats = Child(carta, "jugadorStats", false).AddComponent<UIWidget>();
			GameObject stats = gui.jugadorStats.gameObject;
			gui.lbValorAtaque = Label(stats, "lbValorAtaque", "");
			gui.lbValorDefensa = Label(stats, "lbValorDefensa", "");
			gui.lbValorVelocidad = Label(stats, "lbValorVelocidad", "");
			gui.lbValorPase = Label(stats, "lbValorPase", "");
			gui.lbValorRegate = Label(stats, "lbValorRegate", "");
			gui.lbValorTotal = Label(stats, "lbValorTotal", "");
			gui.btReverse = Button(carta, "btReverse", F.VoltearCartaJugador, "btReverse").GetComponent<UISprite>();

			// Radar: the button that stops play to choose an action.
			GameObject radar = Panel(goGui, "pnRadar", false, out gui.pnRadar);
			gui.btAcciones = Button(radar, "btAcciones", F.Esperar, "btAcciones").GetComponent<UISprite>();
			gui.campoRadar = Sitio(radar, "campoRadar");

			// Actions: three buttons for a field player, two for a keeper; set up by mode.
			GameObject acciones = Panel(goGui, "pnAcciones", false, out gui.pnAcciones);
			GameObject jugador = Child(acciones, "accionesJugador");
			gui.accionesJugador = jugador.transform;
			gui.campoAcciones = Sitio(acciones, "campoAcciones");
			gui.btRegatearContinuar = ActionButton(jugador, "btRegatearContinuar", F.Continuar, out gui.lbRegatearContinuar, out gui.spRegatearContinuar, out gui.energyRegatear);
			gui.btPasarAguantar = ActionButton(jugador, "btPasarAguantar", F.Pasar, out gui.lbPasarAguantar, out gui.spPasarAguantar, out gui.energyPasar);
			gui.btChutarEntrar = ActionButton(jugador, "btChutarEntrar", F.Chutar, out gui.lbChutarEntrar, out gui.spChutarEntrar, out gui.energyChutar);
			GameObject portero = Child(acciones, "accionesPortero");
			gui.accionesPortero = portero.transform;
			gui.btDespejar = ActionButton(portero, "btDespejar", F.Despejar, out gui.lbDespejar, out gui.spDespejar, out gui.energyDespejar);
			UISprite spAtrapar;
			gui.btAtrapar = ActionButton(portero, "btAtrapar", F.Atrapar, out gui.lbAtrapar, out spAtrapar, out gui.energyAtrapar);
			gui.lbAtrapar.key = "Atajar";
			spAtrapar.spriteName = GUIIngameLogic.SPRITE_ICONO_ATRAPAR;
			gui.energyAtrapar.text = "-5";
			Button(acciones, "btVerCampo", F.ShowCampoAcciones, "btVerCampo");

			// Pass (and skills): the normal action and up to two special ones, once a target is picked.
			GameObject pasar = Panel(goGui, "pnPasar", false, out gui.pnPasar);
			GameObject botones = Child(pasar, "botonesPasar", false);
			gui.botonesPasar = botones.transform;
			gui.campoPasar = Sitio(pasar, "campoPasar");
			botones.AddComponent<UIGrid>();
			GameObject btNormal = Button(botones, "btPaseNormal", F.Accion, "btAccion");
			gui.btPaseNormal = btNormal.GetComponent<UISprite>();
			BotonAccion accion = btNormal.AddComponent<BotonAccion>();
			accion.spIconoAccion = Sprite(btNormal, "spIconoAccion", "");
			accion.lbNombreAccion = gui.lbPaseNormal = Label(btNormal, "lbNombreAccion", "");
			accion.lbCosteEnergia = Label(btNormal, "lbCosteEnergia", "");
			gui.btEspecial1 = Especial(botones, "btEspecial1", out gui.spEspecial1);
			gui.btEspecial2 = Especial(botones, "btEspecial2", out gui.spEspecial2);
			gui.lbEtiquetaPasar = Localized(pasar, "lbEtiquetaPasar", "Pass").transform;
			gui.btAtras = Button(pasar, "btAtras", F.Atras, "btAtras").GetComponent<UISprite>();

			// Commentary: the line the commentator says with each animation.
			GameObject comentarios = Panel(goGui, "pnComentarista", true, out gui.pnComentarista);
			Comentarista comentarista = Label(comentarios, "lbComentario", "").gameObject.AddComponent<Comentarista>();

			GameObject pausa = Panel(goGui, "pnPausa", false, out gui.pnPausa);
			Button(pausa, "btReanudar", F.HidePausa, "btReanudar");
			Button(pausa, "btAbandonar", F.GoToMenu, "btAbandonar");
			Button(pausa, "btSalir", F.ExitGame, "btSalir");

			// End of the match: result, rewards of a win or of a draw or loss, and the way back.
			GameObject fin = Panel(goGui, "pnFinPartido", false, out gui.pnFinPartido);
			Localized(fin, "lbFinPartido", "");
			GameObject premios = Child(fin, "objRewards", false);
			Sprite(premios, "spRecompensa", "");
			Sprite(premios, "spRecompensaCara", "");
			Label(premios, "lbRecompensa", "");
			Label(premios, "lbPoder", "");
			Label(Child(fin, "objRewardsLost", false), "lbPoderLost", "");
			gui.lbMyScore = Label(fin, "lbMyScore", "");
			gui.lbRivalScore = Label(fin, "lbRivalScore", "");
			Localized(Button(fin, "btContinuar", F.Perdido, "btContinuar"), "lbContinuar", "Continue");

			// A gift player with a full squad: he waits in the market.
			GameObject fichaje = Panel(goGui, "pnFichaje", false, out gui.pnFichaje);
			Localized(Button(fichaje, "btContinuar", F.GoToMenuFinish, "btContinuar"), "lbContinuar", "Continue");

			// The radar pitch (9 by 4 cells of 60 pixels, its origin the lower left corner) with its
			// goals; the markers go under it.
			GameObject goCampo = Child(goGui, "Campo");
			goCampo.transform.localPosition = gui.campoRadar.localPosition;
			goCampo.AddComponent<UIPanel>();
			UISprite spCampo = Sprite(goCampo, null, "campo");
			spCampo.width = 540;
			spCampo.height = 240;
			goCampo.AddComponent<Collider>();
			gui.campo = goCampo.AddComponent<Campo>();
			gui.campo.porteriaIzq = Child(goCampo, "porteriaIzq").transform;
			gui.campo.porteriaIzq.localPosition = new Vector3(0, 120, 0);
			gui.campo.porteriaDcha = Child(goCampo, "porteriaDcha").transform;
			gui.campo.porteriaDcha.localPosition = new Vector3(540, 120, 0);

			gui.prefabAnimaciones = Animaciones(comentarista);

			GameLogic logic = new GameObject("GameLogic").AddComponent<GameLogic>();
			logic.gui = gui;
			logic.guiHeader = header;
			logic.campoRadar = spCampo;
			logic.iaController = goGui.GetComponent<IAController>();
			Engine.LeaveEmpty(logic, "aniManager", "jugadorTarjeta", "jugadorObjetivoPase", "oponenteActual");
			new GameObject("NPCPartido").AddComponent<NPCPartido>();
		}

		/// <summary>The animation prefab: AnimationManager and one clip a child, each with its length in frames (30 a
		/// second). The stadium scroll and the run loop, and the still pictures last, until the next clip is queued:
		/// they end a sequence while the match waits for the player.</summary>
		static GameObject Animaciones(Comentarista comentarista)
		{
			GameObject go = new GameObject("Animaciones");
			AnimationManager am = go.AddComponent<AnimationManager>();
			am.comentarista = comentarista;
			am.aguantar = Clip(go, "Aguantar", 45);
			am.arbitro = Clip(go, "Arbitro", 30);
			am.balonViajando01 = Clip(go, "BalonViajando01", 30);
			am.balonViajando02 = Clip(go, "BalonViajando02", 45);
			am.campoScroll01 = Clip(go, "CampoScroll01", 90, true);
			am.chutePie = Clip(go, "ChutePie", 30);
			am.chutarFrente = Clip(go, "ChutarFrente", 45);
			am.closeUpPelotaRed01 = Clip(go, "CloseUpPelotaRed01", 60);
			am.closeUpPelotaRed02 = Clip(go, "CloseUpPelotaRed02", 60);
			am.closeUpPelotaRedRompe = Clip(go, "CloseUpPelotaRedRompe", 60);
			am.correrFrente = Clip(go, "CorrerFrente", 30, true);
			am.disparoDespues = Clip(go, "DisparoDespues", 30);
			am.entradaSueloIntencion = Clip(go, "EntradaSueloIntencion", 45);
			am.entradaSueloResolucion = Clip(go, "EntradaSueloResolucion", 45);
			am.esperandoEntranAtacantes = Quieto(go, "EsperandoEntranAtacantes");
			am.esperandoAtacantesQuietos = Quieto(go, "EsperandoAtacantesQuietos");
			am.defensasEntrada = ((AnimacionQuietoScript)am.esperandoAtacantesQuietos).defensas;
			am.interceptarSueloIntencion = Clip(go, "InterceptarSueloIntencion", 45);
			am.interceptarSueloResolucionSi = Clip(go, "InterceptarSueloResolucionSi", 45);
			am.interceptarSueloResolucionNo = Clip(go, "InterceptarSueloResolucionNo", 45);
			am.marcarGol = Clip(go, "MarcarGol", 90);
			am.meMarcanGol = Clip(go, "MeMarcanGol", 90);
			am.paseCorto = Clip(go, "PaseCorto", 30);
			am.pasePortero = Clip(go, "PasePortero", 30);
			am.paseLargo = Clip(go, "PaseLargo", 45);
			am.porteroAtrapaIntencion = Clip(go, "PorteroAtrapaIntencion", 45);
			am.porteroDespejaIntencion = Clip(go, "PorteroDespejaIntencion", 45);
			am.porteroDespejaSi = Clip(go, "PorteroDespejaSi", 45);
			am.porteroDespejaNo = Clip(go, "PorteroDespejaNo", 45);
			am.porteroNoAtrapa = Clip(go, "PorteroNoAtrapa", 45);
			am.porteroQuieto = Quieto(go, "PorteroQuieto");
			am.porteroQuietoConPelota = Quieto(go, "PorteroQuietoConPelota");
			am.porteroSiAtrapa = Clip(go, "PorteroSiAtrapa", 45);
			am.recibirPase = Clip(go, "RecibirPase", 30);
			am.regatear = Clip(go, "Regatear", 45);
			am.transicionResolucion = Clip(go, "TransicionResolucion", 15);
			am.chuteLadoEspecialAnimales = Clip(go, "ChuteLadoEspecialAnimales", 60);
			am.chuteLadoEspecialDragon = Clip(go, "ChuteLadoEspecialDragon", 60);
			am.chuteLadoEspecialFenix = Clip(go, "ChuteLadoEspecialFenix", 60);
			am.chuteLadoEspecialTodos = Clip(go, "ChuteLadoEspecialTodos", 60);
			am.closeUpPorteroPies = Clip(go, "CloseUpPorteroPies", 45);
			am.driblarEspecialTodos = Clip(go, "DriblarEspecialTodos", 60);
			am.entradaSueloEspecialAnimales = Clip(go, "EntradaSueloEspecialAnimales", 60);
			am.entradaSueloEspecialTodas = Clip(go, "EntradaSueloEspecialTodas", 60);
			am.paseLargoEspecialTodos = Clip(go, "PaseLargoEspecialTodos", 60);
			am.pelotaViajandoTodos = Clip(go, "PelotaViajandoTodos", 60);
			am.pieChuteEspecialTodos = Clip(go, "PieChuteEspecialTodos", 45);
			am.porteroAtrapaEspecialResolucionNo = Clip(go, "PorteroAtrapaEspecialResolucionNo", 45);
			am.porteroAtrapaEspecialResolucionSi = Clip(go, "PorteroAtrapaEspecialResolucionSi", 45);
			am.porteroAtrapaEspecialTodos = Clip(go, "PorteroAtrapaEspecialTodos", 60);
			GameObject aviso = Child(go, "AvisoFinalSecuencia", false);
			am.aviso = aviso.AddComponent<AnimAvisoFinalSecuencia>();
			return Engine.Prefab(go);
		}

		/// <summary>An After Effects clip (inactive until played) that ends after its frames, or loops.</summary>
		static AnimacionBase Clip(GameObject parent, string name, int frames, bool loop = false)
		{
			GameObject go = Child(parent, name, false);
			AfterEffectAnimation ae = go.AddComponent<AfterEffectAnimation>();
			ae.totalFrames = frames;
			ae.Loop = loop;
			AnimacionBase clip = go.AddComponent<AnimacionBase>();
			clip.aeAnimation = ae;
			return clip;
		}

		/// <summary>A still picture (no clip, it lasts until the next one) with up to three defenders.</summary>
		static AnimacionBase Quieto(GameObject parent, string name)
		{
			GameObject go = Child(parent, name, false);
			AnimacionQuietoScript quieto = go.AddComponent<AnimacionQuietoScript>();
			quieto.defensas = new[] { Child(go, "defensa1", false), Child(go, "defensa2", false), Child(go, "defensa3", false) };
			return quieto;
		}

		/// <summary>Where a panel shows the pitch: centred on the screen.</summary>
		static Transform Sitio(GameObject parent, string name)
		{
			Transform t = Child(parent, name).transform;
			t.localPosition = new Vector3(-270, -120, 0);
			return t;
		}

		static GameObject Child(GameObject parent, string name, bool active = true)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent.transform, false);
			if (!active) go.SetActive(false);
			return go;
		}

		static GameObject Panel(GameObject parent, string name, bool active, out UIPanel panel)
		{
			GameObject go = Child(parent, name, active);
			panel = go.AddComponent<UIPanel>();
			return go;
		}

		static UILabel Label(GameObject parent, string name, string text)
		{
			UILabel label = Child(parent, name).AddComponent<UILabel>();
			label.text = text;
			return label;
		}

		static UILocalize Localized(GameObject parent, string name, string key)
		{
			UILocalize loc = Label(parent, name, "").gameObject.AddComponent<UILocalize>();
			loc.key = key;
			return loc;
		}

		/// <summary>A sprite on its own child, or on the object itself when name is null.</summary>
		static UISprite Sprite(GameObject parent, string name, string spriteName)
		{
			UISprite sprite = (name == null ? parent : Child(parent, name)).AddComponent<UISprite>();
			sprite.spriteName = spriteName;
			return sprite;
		}

		static GameObject Button(GameObject parent, string name, F function, string spriteName)
		{
			GameObject go = Sprite(parent, name, spriteName).gameObject;
			GUIGameButton button = go.AddComponent<GUIGameButton>();
			button.function = function;
			Engine.LeaveEmpty(button, "gui");
			return go;
		}

		/// <summary>A button of the actions panel: its name (localized), icon and energy cost.</summary>
		static GUIGameButton ActionButton(GameObject parent, string name, F function, out UILocalize lb, out UISprite icono, out UILabel energia)
		{
			GameObject go = Button(parent, name, function, "btAccion");
			lb = Localized(go, "lbAccion", "");
			icono = Sprite(go, "spIcono", "");
			energia = Label(go, "lbEnergia", "");
			return go.GetComponent<GUIGameButton>();
		}

		/// <summary>A skill button (hidden until a skill fills it).</summary>
		static UISprite Especial(GameObject parent, string name, out UISprite icono)
		{
			GameObject go = Button(parent, name, F.Accion, "btEspecial");
			BotonEspecial especial = go.AddComponent<BotonEspecial>();
			especial.spIconoAccion = icono = Sprite(go, "spIconoAccion", "");
			especial.lbCosteEnergia = Label(go, "lbCosteEnergia", "");
			go.SetActive(false);
			return go.GetComponent<UISprite>();
		}
	}
}
