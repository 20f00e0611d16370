// Scenes 2 and 4, team management before a match (4: before an online match), as the scene file
// would hold them: what GUIGestionLogic, DatosCarta, CampoDragDropItem, AnimarJugadoresInicial and
// GestionButton look up (names, tags, types), the two market prefabs whose structure the code reads,
// and the buttons a player touches. Art is left blank. Scene 4's play button is GoToOnlineMatch.
using Stubs;
using static Host.HeaderPrefab;
using UnityEngine;
using F = GestionButton.MenuButtonFunction;

namespace Host
{
	public static class Scene2
	{
		public static void Build()
		{
			// Its Start fills the card with the first player before GUIGestionLogic's Start reads it
			// (the countdown that ran out refills the card's player): it comes first in the scene.
			GameObject animacion = Hijo(null, "AnimarJugadoresInicial");
			// The "UI Root" is created only after the AnimarJugadoresInicial object, so that
			// object stays first among the scene's roots, as the comment above requires.
			GameObject root = Hijo(null, "UI Root");
			root.AddComponent<UIRoot>();
			Hijo(root, "Camera");	// Header puts the header under the root's first child
			GameObject logica = Hijo(root, "GUIGestionLogic");
			// Carta, SubirNivel and Mercado all write their widgets into this same
			// GUIGestionLogic, so it has to exist before any of them runs.
			GUIGestionLogic g = logica.AddComponent<GUIGestionLogic>();

			// The main screen: card, pitch, bench, bottles, countdown and the buttons that leave.
			GameObject main = Panel(logica, "PanelGestionEquipo", true).gameObject;
			// The DatosCarta returned here is handed to SubirNivel later, which adds the level-up
			// card's fields to the same component.
			DatosCarta carta = Carta(g, main);
			GameObject campo = Hijo(main, "Campo");
			UIGrid banquillo = Con<UIGrid>(main, "Banquillo");
			// Fifteen places: numbers 1 to 11 are the starters on "Campo" and 12 to 15 are the
			// bench inside the "Banquillo" grid.
			var slots = new CampoDragDropItem[15];
			// Eleven pitch positions, indexed by number minus one: number 1 sits at (0, -300), and
			// number 7 at index 6 sits at (-100, 0).
			Vector2[] sitio = { new Vector2(0, -300), new Vector2(-300, -150), new Vector2(-100, -150), new Vector2(100, -150), new Vector2(300, -150),
				new Vector2(-300, 0), new Vector2(-100, 0), new Vector2(100, 0), new Vector2(300, 0), new Vector2(-100, 150), new Vector2(100, 150) };
			// The n <= 11 test keeps sitio in range, because bench numbers 12 to 15 would index 11
			// to 14. Bench places get Vector2.zero and the grid as their parent instead.
			for (int n = 1; n <= 15; n++) slots[n - 1] = Slot(n, n <= 11 ? campo : banquillo.gameObject, campo.transform, banquillo, n <= 11 ? sitio[n - 1] : Vector2.zero);
			AnimarJugadoresInicial animar = animacion.AddComponent<AnimarJugadoresInicial>();
			// The range [..11] takes indices 0 to 10, the starters only. The four bench places go
			// into their own fields two lines below.
			animar.JugadoresIniciales = slots[..11];
			animar.GridBanquillo = banquillo;
			// Both fields point at place 1's value label and energy bar, the widgets of the first
			// player.
			animar.lbValorGlobalAUx = slots[0].lbGlobal;
			animar.FilledEnergiaCampo = slots[0].spEnergia;
			animar.jugador_12 = slots[11]; animar.jugador_13 = slots[12]; animar.jugador_14 = slots[13]; animar.jugador_15 = slots[14];
			// Each bottle count label is a child of its own buy button.
			g.lbBotellasAzules = Label(Button(main, "btBotellaAzul", F.FillBlueBottle).gameObject, "lbBotellasAzules");
			g.lbBotellasRojas = Label(Button(main, "btBotellaRoja", F.FillRedBottle).gameObject, "lbBotellasRojas");
			g.lbCuentaAtrasEnergia = Label(main, "lbCuentaAtrasEnergia");
			Button(main, "btEntrenar", F.UpLevel).gameObject.AddComponent<UIButton>();
			// The "objNewMarket" marker is a hidden child of the market button.
			g.objNewMarket = Hijo(Button(main, "btMercado", F.ShowMarket).gameObject, "objNewMarket", false);
			Button(main, "btEquipaciones", F.ShowPanelEquipaciones);
			// Engine.ActiveScene is read while Build runs, so the play button's function is fixed
			// at build time for scene 2 or scene 4.
			Button(main, "btJugar", Engine.ActiveScene == 4 ? F.GoToOnlineMatch : F.GoToMatch);
			Button(main, "btMenu", F.GoToMenu);

			// SubirNivel needs the card built above, because it fills that card's attribute
			// fields.
			SubirNivel(g, carta, logica);
			Mercado(g, logica);

			g.PanelBottle = Panel(logica, "PanelBottle");
			GameObject botellas = g.PanelBottle.gameObject;
			g.lbBotellaAzulesTotales = Label(botellas, "lbBotellaAzulesTotales");
			g.lbBotellaRojasTotales = Label(botellas, "lbBotellaRojasTotales");
			// Each price string becomes the button's lbPrecio label. One blue bottle is "50" and
			// five are "200". The red button gets a price but never sets botellas.
			Button(botellas, "btComprarAzul1", F.BuyBlueBottle, "50").botellas = 1;
			Button(botellas, "btComprarAzul5", F.BuyBlueBottle, "200").botellas = 5;
			Button(botellas, "btComprarRoja", F.BuyRedBottle, "150");
			Button(botellas, "btVideoRoja", F.RVRedBottles);
			Button(botellas, "btCerrarBotellas", F.HidePanelBottle);

			g.PanelEquipaciones = Panel(logica, "PanelEquipaciones");
			GameObject equipaciones = g.PanelEquipaciones.gameObject;
			// Kit n costs precio[n - 1]: kit 1 is free and kit 4 costs 150.
			int[] precio = { 0, 50, 100, 150 };
			for (int n = 1; n <= precio.Length; n++)
			{
				GestionButton kit = Button(equipaciones, "Equipacion" + n, F.ComprarEquipacion);
				// Every kit button carries the "equipacion" tag.
				kit.tag = "equipacion";
				kit.precioequipacion = precio[n - 1];
				kit.numEquipacion = n;
				// The sprite names come out as "color001" to "color004", because of the "000"
				// format.
				Sprite(kit.gameObject, "spEquipacion", "color" + n.ToString("000"));
				GestionEquipacion e = kit.gameObject.AddComponent<GestionEquipacion>();
				e.lbprecio = Label(kit.gameObject, "lbprecio", precio[n - 1].ToString());
				e.spmoneda = Sprite(kit.gameObject, "spmoneda", "moneda");
				e.lbComprado = Texto(kit.gameObject, "lbComprado", "Comprado");
				// This GetComponent finds the UILocalize that Texto added, since Texto was given
				// the key "Comprado".
				e.localizacion = e.lbComprado.GetComponent<UILocalize>();
				// The "bought" label starts hidden on every kit.
				e.lbComprado.gameObject.SetActive(false);
			}
			Button(equipaciones, "btCerrarEquipaciones", F.HidePanelEquipaciones);

			// The message window is created empty, with no children.
			g.PanelMessageWindow = Panel(logica, "PanelMessageWindow");
		}

		/// <summary>The selected player's card ("DatosCarta"): front with the attributes, back with the skills.</summary>
		static DatosCarta Carta(GUIGestionLogic g, GameObject main)
		{
			GameObject carta = Hijo(main, "DatosCarta");
			DatosCarta d = carta.AddComponent<DatosCarta>();
			// GUIGestionLogic keeps the whole card object, while DatosCarta keeps its parts.
			g.spCardGestion = carta;
			d.spFoto = Sprite(carta, "spFoto");
			d.spCuerpo = Sprite(carta, "spCuerpo");
			d.spEstrellas = Sprite(carta, "spEstrellas");
			// There are three upgrade stars, spEstrella1 to spEstrella3, each using sprite
			// "estrella" and each disabled at start.
			d.spEstrellasSubir = new UISprite[3];
			for (int i = 0; i < 3; i++) (d.spEstrellasSubir[i] = Sprite(carta, "spEstrella" + (i + 1), "estrella")).enabled = false;
			d.LabelNombre = Label(carta, "LabelNombre");
			d.LabelValor = Label(carta, "LabelValor");
			// These chained assignments give GUIGestionLogic and DatosCarta the very same label
			// and bar objects, so an update through either shows on the card.
			g.lbNivelActual = d.LabelNivel = Label(carta, "LabelNivel");
			g.lbCounterEnergia = d.LabelEnergiaActual = Label(carta, "LabelEnergiaActual");
			g.flEnergia = d.FilledEnergia = Sprite(carta, "FilledEnergia");
			g.lbCounterExperiencia = d.LabelExperienciaActual = Label(carta, "LabelExperienciaActual");
			g.flExperiencia = d.FilledExperiencia = Sprite(carta, "FilledExperiencia");
			// This label is created but stored in no field.
			Label(carta, "lbCantidadHabilidades");
			GameObject atributos = Hijo(carta, "cnAtributos");
			g.cnAtributos = atributos;
			d.LabelVelocidad = Label(atributos, "LabelVelocidad");
			d.LabelDefensa = Label(atributos, "LabelDefensa");
			d.LabelPase = Label(atributos, "LabelPase");
			d.LabelRegate = Label(atributos, "LabelRegate");
			d.LabelDisparo = Label(atributos, "LabelDisparo");
			// The skills side starts inactive while "cnAtributos" stays active, so the card first
			// shows the attributes.
			GameObject habilidades = Hijo(carta, "infoHabilidades", false);
			g.infoHabilidades = habilidades;
			g.spHabilidad1 = Sprite(habilidades, "spHabilidad1");
			g.lbHabilidad1 = Label(habilidades, "lbHabilidad1");
			g.spHabilidad2 = Sprite(habilidades, "spHabilidad2");
			g.lbHabilidad2 = Label(habilidades, "lbHabilidad2");
			// The flip button sits on the card itself.
			Button(carta, "btVoltearCarta", F.VoltearCartaJugador);
			return d;
		}

		/// <summary>A place on the pitch (1 to 11) or the bench (12 to 15), named by its field number.</summary>
		static CampoDragDropItem Slot(int n, GameObject parent, Transform campo, UIGrid banquillo, Vector2 sitio)
		{
			// Each place is named by its number as text, "1" to "15".
			GameObject go = Hijo(parent, n.ToString());
			CampoDragDropItem c = go.AddComponent<CampoDragDropItem>();
			c.tipoJugador = n <= 11 ? CampoDragDropItem.TipoJugador.Titular : CampoDragDropItem.TipoJugador.Suplente;
			c.campoTransform = campo;
			c.gridJugadores = banquillo;
			c.PosicionTweenFinal = sitio;
			// A starter starts at its final x but at y -1000, below the pitch. PosicionTweenFinal
			// holds where it ends. Bench places keep the origin inside the grid.
			if (n <= 11) go.transform.localPosition = new Vector3(sitio.x, -1000, 0);
			c.FotoCara = Sprite(go, "FotoCara");
			(c.lbGlobal = Label(go, "lbValueCard")).enabled = false;
			(c.lbPosicion = Label(go, "lbPosicion")).enabled = false;
			(c.spEnergia = Sprite(go, "spEnergyCard")).enabled = false;
			// The energy bar of every place carries the "BarraEnergia" tag.
			c.spEnergia.tag = "BarraEnergia";
			c.spEstrellas = Sprite(go, "spEstrellas");
			c.spEstrellas.gameObject.SetActive(false);
			Sprite(go, "New", "New").gameObject.SetActive(false);
			// The FillCard button reuses the place's own energy bar and value label rather than
			// new ones.
			GestionButton b = go.AddComponent<GestionButton>();
			b.function = F.FillCard;
			b.filledEnergy = c.spEnergia;
			b.lbValorGlobal = c.lbGlobal;
			// Each place also gets an "spSeleccion" sprite for the button's selection mark.
			b.SpriteSeleccion = Sprite(go, "spSeleccion");
			return c;
		}

		/// <summary>The level-up panel: the card that slides in, its stars and an upgrade button by attribute.</summary>
		static void SubirNivel(GUIGestionLogic g, DatosCarta d, GameObject logica)
		{
			g.PanelSubirNivel = Panel(logica, "PanelSubirNivel");
			GameObject panel = g.PanelSubirNivel.gameObject;
			// Three level stars, all using sprite "estrella".
			g.spEstrellasNivel1 = Sprite(panel, "spEstrellasNivel1", "estrella");
			g.spEstrellasNivel2 = Sprite(panel, "spEstrellasNivel2", "estrella");
			g.spEstrellasNivel3 = Sprite(panel, "spEstrellasNivel3", "estrella");
			GameObject carta = Hijo(panel, "spCard");
			// The level-up card starts at x -1000, to the left of the panel.
			carta.transform.localPosition = new Vector3(-1000, 0, 0);
			g.spCard = carta;
			d.spFotoAtributo = Sprite(carta, "spFotoAtributo");
			d.spCuerpoAtributo = Sprite(carta, "spCuerpoAtributo");
			d.spEstrellasAtributo = Sprite(carta, "spEstrellasAtributo");
			d.LabelNombreAtributo = Label(carta, "LabelNombreAtributo");
			d.LabelValorAtributo = Label(carta, "LabelValorAtributo");
			d.LabelNivelAtributo = Label(carta, "lbLevelAtributo");
			g.lbCounterEnergiaAtributo = Label(carta, "lbCounterEnergiaAtributo");
			g.flEnergiaAtributo = Sprite(carta, "flEnergiaAtributo");
			// Each attribute's label is a child of its upgrade button and named after the enum
			// value.
			d.LabelVelocidadAtributo = Atributo(carta, "btVelocidad", GestionButton.TipoAtributo.velocidad);
			d.LabelDefensaAtributo = Atributo(carta, "btDefensa", GestionButton.TipoAtributo.defensa);
			d.LabelPaseAtributo = Atributo(carta, "btPase", GestionButton.TipoAtributo.pase);
			d.LabelRegateAtributo = Atributo(carta, "btRegate", GestionButton.TipoAtributo.regate);
			d.LabelDisparoAtributo = Atributo(carta, "btDisparo", GestionButton.TipoAtributo.disparo);
		}

		static UILabel Atributo(GameObject carta, string boton, GestionButton.TipoAtributo atributo)
		{
			GestionButton b = Button(carta, boton, F.UpAtributo);
			b.Atributo = atributo;
			// The name joins "lb" with the enum value's text, for example "lb" + velocidad gives
			// "lbvelocidad".
			return Label(b.gameObject, "lb" + atributo);
		}

		/// <summary>The transfer market: buy and sell tabs, star filters, the list and its two card prefabs.</summary>
		static void Mercado(GUIGestionLogic g, GameObject logica)
		{
			g.PanelMercado = Panel(logica, "PanelMercado");
			GameObject panel = g.PanelMercado.gameObject;
			// The buy marker starts active and the sell marker inactive, so the buy tab starts
			// selected.
			g.spCompra = Hijo(Button(panel, "btComprar", F.ShowBuy).gameObject, "spCompra");
			g.spVenta = Hijo(Button(panel, "btVender", F.ShowSell).gameObject, "spVenta", false);
			// Three star filters, "Filtro1" to "Filtro3", with TotalEstrellas 1 to 3. Every toggle
			// starts on.
			for (int n = 1; n <= 3; n++)
			{
				GestionButton filtro = Button(panel, "Filtro" + n, F.FiltrarStar);
				filtro.tag = "estrellas";
				filtro.TotalEstrellas = n;
				filtro.gameObject.AddComponent<UIToggle>().startsActive = true;
			}
			g.ScrollCompra = Con<UIScrollView>(panel, "ScrollCompra");
			g.GridFichajes = Con<UIGrid>(g.ScrollCompra.gameObject, "GridFichajes");
			g.objetoFichajes = g.GridFichajes.gameObject;
			// The wait overlay is a hidden child of the market panel.
			g.PanelWait = Hijo(panel, "PanelWait", false);
			Button(panel, "btCerrarMercado", F.HideInitPanel);

			// The card is built as a root, outside the panel, and then turned into g.CartaPrefab
			// below.
			GameObject carta = Hijo(null, "CartaFichaje");
			MostrarDatosFichaje m = carta.AddComponent<MostrarDatosFichaje>();
			Button(carta, "btVoltear", F.VoltearCartaFichaje);
			m.valorFoto = Sprite(carta, "valorFoto");
			m.valorCuerpo = Sprite(carta, "valorCuerpo");
			m.valorEstrellas = Sprite(carta, "valorEstrellas");
			m.valorNombre = Label(carta, "valorNombre");
			m.valorPosicion = Label(carta, "valorPosicion");
			m.valorGlobal = Label(carta, "valorGlobal");
			GameObject contenedor = Hijo(carta, "ContenedorVariablesFichaje");
			ContenedorVariablesFichaje v = contenedor.AddComponent<ContenedorVariablesFichaje>();
			v.lbContadorHabilidadFichaje = Label(contenedor, "lbContadorHabilidadFichaje");
			v.cnAtributosFichaje = Hijo(contenedor, "cnAtributosFichaje");
			m.valorVelocidad = Label(v.cnAtributosFichaje, "valorVelocidad");
			m.valorDefensa = Label(v.cnAtributosFichaje, "valorDefensa");
			m.valorPase = Label(v.cnAtributosFichaje, "valorPase");
			m.valorRegate = Label(v.cnAtributosFichaje, "valorRegate");
			m.valorDisparo = Label(v.cnAtributosFichaje, "valorDisparo");
			m.valorEnergia = Label(v.cnAtributosFichaje, "valorEnergia");
			v.infoHabilidadesFichaje = Hijo(contenedor, "infoHabilidadesFichaje", false);
			v.spHabilidad1Fichaje = Sprite(v.infoHabilidadesFichaje, "spHabilidad1Fichaje");
			v.lbHabilidad1Fichaje = Label(v.infoHabilidadesFichaje, "lbHabilidad1Fichaje");
			v.spHabilidad2Fichaje = Sprite(v.infoHabilidadesFichaje, "spHabilidad2Fichaje");
			v.lbHabilidad2Fichaje = Label(v.infoHabilidadesFichaje, "lbHabilidad2Fichaje");
			m.valorPrecioMoneda = Label(carta, "valorPrecioMoneda");
			m.valorPrecioPoder = Label(carta, "valorPrecioPoder");
			Sprite(carta, "NewFichaje", "New").gameObject.SetActive(false);
			m.rellenocarta = Hijo(carta, "RellenoCarta");
			// The buy label sits under "RellenoCarta" on a BuyPlayer button. It gets the text
			// "Buy" and the tag "lbBuy".
			m.lbBuy = Label(Button(m.rellenocarta, "btComprar", F.BuyPlayer).gameObject, "lbBuy", "Buy");
			m.lbBuy.tag = "lbBuy";
			// The UILocalize here gets no key, because it was added by hand and not through Texto.
			m.lbBuy.gameObject.AddComponent<UILocalize>();
			g.CartaPrefab = Engine.Prefab(carta);

			GameObject torneo = Hijo(null, "CartaTorneo");
			Sprite(torneo, "spTrophy");
			Label(torneo, "lbCardTorneo");
			Label(torneo, "lbPowerTorneo");
			// The padlock sprite itself is the UnlockFichaje button of the tournament card prefab.
			Sprite(torneo, "spUnlock", "candado").gameObject.AddComponent<GestionButton>().function = F.UnlockFichaje;
			g.CartaPrefabTorneo = Engine.Prefab(torneo);
		}

		/// <summary>
		/// Unlike Texto, this helper sets plain text, empty by default, and adds no UILocalize.
		/// </summary>
		static UILabel Label(GameObject parent, string name, string text = "")
		{
			UILabel l = Con<UILabel>(parent, name);
			l.text = text;
			return l;
		}

		/// <summary>
		/// The sprite name defaults to empty, since art is left blank.
		/// </summary>
		static UISprite Sprite(GameObject parent, string name, string sprite = "")
		{
			UISprite s = Con<UISprite>(parent, name);
			s.spriteName = sprite;
			return s;
		}

		/// <summary>A button whose function picks the action; a price, when given, is the label the code parses.</summary>
		static GestionButton Button(GameObject parent, string name, F function, string precio = null)
		{
			GestionButton b = Con<GestionButton>(parent, name);
			b.function = function;
			// Only buttons given a price get an "lbPrecio" child, assigned to lbPrecioBottle.
			if (precio != null) b.lbPrecioBottle = Label(b.gameObject, "lbPrecio", precio);
			return b;
		}
	}
}
