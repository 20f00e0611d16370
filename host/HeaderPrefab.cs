// The header prefab that Header adds under the first child of "UI Root" on scenes 1, 2 and 4: power, coins and the
// team name, the store, the daily reward, the message window, the name panels and the header's buttons. Also the
// small helpers the scene builders share.
using UnityEngine;
using F = GUIHeaderButton.HeaderButtonFunction;

namespace Host
{
	public static class HeaderPrefab
	{
		/// <summary>Builds the prefab (out of the scene); scene 0 gives it to Header.headerPrefab.</summary>
		public static GameObject Build()
		{
			GameObject header = Hijo(null, "PanelHeader");
			header.AddComponent<UIPanel>();
			Con<UISprite>(header, "spFondoHeader");
			GUIHeaderLogic logic = logica = Con<GUIHeaderLogic>(header, GUIHeaderLogic.GAME_OBJECT_NAME);
			logic.tipoPanel = GUIHeaderLogic.panelActual.nothing;

			logic.lbnombre = Texto(header, "lbNombreEquipo");
			Boton(logic.lbnombre.gameObject, F.ShowComprarNombre);
			logic.lbPoder = Texto(header, "lbPower");
			logic.lbMonedas = Texto(header, "lbCoins");
			Boton(Hijo(header, "btTienda"), F.ShowTienda);
			Boton(Hijo(header, "btDaily"), F.ShowDailyRewards);
			Boton(Hijo(header, "btVideoMonedas"), F.RVMonedas);
			Boton(Hijo(header, "btVideoEnergia"), F.RVEnergy);
			logic.btConnectGP = Boton(Hijo(header, "btConnectGP"), F.LoginGooglePlay).gameObject;
			Boton(Hijo(header, "btLogOutGP"), F.LogOutGooglePlay);
			Boton(Hijo(header, "btRankingGP"), F.RankingGooglePlay);

			// The store: the real-money packs (their price labels tagged as SoccerHeroesStoreKit finds them) and power
			// bought with coins.
			logic.panelTienda = Panel(header, "panelTienda");
			GameObject tienda = logic.panelTienda.gameObject;
			Pack(tienda, "PowerPack", StoreKitButton.InAppEnum.PowerPack, "lbpowerpack", 1000, 0);
			Pack(tienda, "SmallPack", StoreKitButton.InAppEnum.SmallPack, "lbsmallpack", 0, 100);
			Pack(tienda, "MediumPack", StoreKitButton.InAppEnum.MediumPack, "lbmediumpack", 0, 300);
			Pack(tienda, "LargePack", StoreKitButton.InAppEnum.LargePack, "lblargepack", 0, 700);
			Pack(tienda, "HeroPack", StoreKitButton.InAppEnum.HeroPack, "lbheropack", 0, 1500);
			Pack(tienda, "GiantPack", StoreKitButton.InAppEnum.GiantPack, "lbgiantpack", 0, 4000);
			Pack(tienda, "Poder100", StoreKitButton.InAppEnum.nothing, null, 100, 10);
			Pack(tienda, "Poder500", StoreKitButton.InAppEnum.nothing, null, 500, 40);
			Boton(Hijo(tienda, "btCerrarTienda"), F.HideTienda);

			// The message window: its first child shows the message's key.
			logic.panelMessageWindow = Panel(header, "panelMessageWindow").gameObject;
			GameObject ventana = logic.panelMessageWindow;
			Texto(ventana, "lbMensaje", "");
			logic.objBotella = Hijo(ventana, "objBotella", false);
			logic.objBotellaRoja = Hijo(ventana, "objBotellaRoja", false);
			logic.objLevelUp = Hijo(ventana, "objLevelUp", false);
			logic.objPower = Hijo(ventana, "objPower", false);
			logic.btComprar = Boton(Hijo(ventana, "btComprar", false), F.ShowTienda).gameObject;
			logic.btAtras = Boton(Hijo(ventana, "btAtras", false), F.HideMessageWindowPanel).gameObject;
			logic.btAceptarInvitacion = Hijo(ventana, "btAceptarInvitacion", false);
			logic.btAceptarInvitacion.AddComponent<MenuButton>().function = MenuButton.MenuButtonFunction.AcceptInvitation;
			logic.premioTorneo = Hijo(ventana, "premioTorneo", false);
			Texto(logic.premioTorneo, "lbPremioTorneo");
			Boton(Hijo(ventana, "btCerrarMensaje"), F.HideMessageWindowPanel);

			logic.panelConnection = Panel(header, "panelConnection").gameObject;
			logic.lbConnection = Texto(logic.panelConnection, "lbConnection");

			// The daily reward and the gift handed out.
			logic.panelDailyRewards = Panel(header, "panelDailyRewards").gameObject;
			logic.lbDay = Texto(logic.panelDailyRewards, "lbDay");
			logic.reward = Con<UISprite>(logic.panelDailyRewards, "reward").gameObject;
			logic.reward.AddComponent<UISpriteAnimation>();
			Con<UISprite>(logic.panelDailyRewards, "RewardCheck").enabled = false;
			Boton(Hijo(logic.panelDailyRewards, "btRegalarDaily"), F.RegalarDaily);
			Boton(Hijo(logic.panelDailyRewards, "btCerrarDaily"), F.HideDailyRewards);
			logic.panelRegaloEntregado = Panel(header, "panelRegaloEntregado").gameObject;
			logic.lbRewardFinal = Texto(logic.panelRegaloEntregado, "lbRewardFinal");
			logic.RewardFinal = Con<UISprite>(logic.panelRegaloEntregado, "RewardFinal");
			Boton(Hijo(logic.panelRegaloEntregado, "btCerrarRegalo"), F.HideRegaloEntregado);

			// The team name: the first one is free, a new one is bought.
			logic.panelCambiarNombre = Panel(header, "panelCambiarNombre").gameObject;
			logic.lbinputnombre = Texto(logic.panelCambiarNombre, "lbinputnombre");
			Boton(Hijo(logic.panelCambiarNombre, "btCambiarNombre"), F.CambiarNombreEquipo);
			Boton(Hijo(logic.panelCambiarNombre, "btCerrarCambioNombre"), F.CerrarCambioNombre);
			logic.panelComprarNombre = Panel(header, "panelComprarNombre").gameObject;
			logic.lbinputcomprarnombre = Texto(logic.panelComprarNombre, "lbinputcomprarnombre");
			Boton(Hijo(logic.panelComprarNombre, "btComprarNombre"), F.ComprarNombreEquipo);
			Boton(Hijo(logic.panelComprarNombre, "btCerrarComprarNombre"), F.CerrarComprarNombre);
			return Stubs.Engine.Prefab(header);
		}

		static GUIHeaderLogic logica;

		static GUIHeaderButton Boton(GameObject go, F function)
		{
			GUIHeaderButton b = go.AddComponent<GUIHeaderButton>();
			b.function = function;
			b.logic = logica;
			return b;
		}

		static void Pack(GameObject tienda, string nombre, StoreKitButton.InAppEnum tipo, string tagPrecio, int poder, int monedas)
		{
			StoreKitButton b = Con<StoreKitButton>(tienda, "bt" + nombre);
			b.TipoInApp = tipo;
			b.poderAumentado = poder;
			b.monedasAumentadas = monedas;
			if (tagPrecio != null) Texto(b.gameObject, tagPrecio).gameObject.tag = tagPrecio;
			else Texto(b.gameObject, "lb" + nombre).text = poder + " / " + monedas;
		}

		// ---- helpers the scene builders share ------------------------------------------------------

		/// <summary>A new object under parent (a root when parent is null), active or not.</summary>
		public static GameObject Hijo(GameObject parent, string name, bool active = true)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent.transform, false);
			if (!active) go.SetActive(false);
			return go;
		}

		/// <summary>A new object under parent carrying a T.</summary>
		public static T Con<T>(GameObject parent, string name, bool active = true) where T : Component
		{
			return Hijo(parent, name, active).AddComponent<T>();
		}

		/// <summary>A panel (a screen or window), hidden unless asked.</summary>
		public static UIPanel Panel(GameObject parent, string name, bool active = false)
		{
			return Con<UIPanel>(parent, name, active);
		}

		/// <summary>A label; with a key, a UILocalize shows that key's text.</summary>
		public static UILabel Texto(GameObject parent, string name, string key = null)
		{
			UILabel l = Con<UILabel>(parent, name);
			if (key != null) l.gameObject.AddComponent<UILocalize>().key = key;
			return l;
		}
	}
}
