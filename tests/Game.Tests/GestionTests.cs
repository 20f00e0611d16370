/*
 * The tests play the game through Run.Do commands (wait, click, press and release, drag) and reach
 * team management in scene 2 by the same menu path a player takes. They then check the database
 * through CargarBBDD and Manager, PlayerPrefs, labels found by object name, and the text in
 * run.Screen. Most tests end by requiring that Engine.Errors is empty.
 */
using Stubs;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Team management (scenes 2 and 4), reached from the menu as a player does.</summary>
	public class GestionTests
	{
		/// <summary>
		/// An existing run can be passed in, so a test can come back to management from another
		/// scene and keep its state. If the click path does not end in scene 2, the test fails
		/// right here.
		/// </summary>
		static Run Gestion(Run run = null)
		{
			run = run ?? new Run();
			run.Do("wait 1", "click MenuButton.ShowTorneos", "click MenuButton.ShowMapa", "click MenuButton.ShowVentana", "click MenuButton.GoToMatch", "wait 3");
			Assert.Equal(2, Engine.ActiveScene);
			return run;
		}

		/// <summary>
		/// Id reads a player by his id, so it follows him wherever his card is moved.
		/// </summary>
		static Jugador Id(int id) { return CargarBBDD.Instance.LeerJugadores("WHERE idjugador = @p0", id)[0]; }
		/// <summary>
		/// Campo goes through Manager by the place number used in drag and press commands, so after
		/// a swap it names whoever now holds that place.
		/// </summary>
		static Jugador Campo(int n) { return Manager.Instance.RecuperarJugador(n, true); }
		static string Texto(string nombre) { return GameObject.Find(nombre).GetComponent<UILabel>().text; }
		static void SinErrores() { Assert.Empty(Engine.Errors); }

		[Fact]
		public void LineUp_DragSwapsAndSaves_CardsShowThePlayer()
		{
			var run = Gestion();
			// After dragging card 12 onto place 1, places 1 and 12 have traded players, and
			// selecting place 1 shows Sean Brown's card.
			run.Do("drag 12 1", "press 1", "release 1", "click btVoltearCarta", "wait 1");
			Assert.Equal("Sean Brown", Campo(1).nombre);
			Assert.Equal("Steven Lennon", Campo(12).nombre);
			Assert.Equal("33", GameObject.Find("1").transform.Find("lbValueCard").GetComponent<UILabel>().text);	// a keeper in goal: full rating
			Assert.Equal("Sean Brown", Texto("LabelNombre"));
			Assert.NotNull(GameObject.Find("infoHabilidades"));
			SinErrores();
		}

		[Fact]
		public void Training_TurnsPowerIntoExperienceLevelAndAttributes()
		{
			var run = Gestion();
			// Holding UpLevel for 2 seconds trains the selected player of place 6 up to level 2.
			run.Do("press 6", "release 6", "press GestionButton.UpLevel", "wait 2", "release GestionButton.UpLevel");
			Assert.Contains("Level 2 / 10  MF", run.Screen);
			// After the level-up, the two attribute buttons leave player 6 with 50 speed, 60 pass
			// and an overall of 47.
			run.Do("click btVelocidad", "click btPase", "wait 2");
			Jugador j = Id(6);
			Assert.Equal((2, 0, 50, 60, 47), (j.valornivelactual, j.valorexperienciaactual, j.valorvelocidad, j.valorpase, j.valorglobal));
			Assert.Equal(950, PlayerPrefs.GetInt("poder"));
			Assert.Null(GameObject.Find("PanelSubirNivel"));
			SinErrores();
		}

		[Fact]
		public void Training_FollowsTheCardAfterASwap_StopsWithoutPower()
		{
			var run = Gestion();
			run.Do("drag 12 1", "press 1", "release 1");
			// Training goes to the player now in place 1, id 12: two half-second holds give him 32
			// experience and give id 1 none.
			for (int i = 0; i < 2; i++) run.Do("press GestionButton.UpLevel", "wait 0.5", "release GestionButton.UpLevel");
			Assert.Equal(0, Id(1).valorexperienciaactual);
			Assert.Equal(32, Id(12).valorexperienciaactual);
			Manager.Instance.ActualizarPlayerPrefPoder(5);
			// Power is set to 5, and a further second of holding brings experience only from 32 to
			// 37 and power to 0. Each point of power here became one point of experience.
			run.Do("press GestionButton.UpLevel", "wait 1", "release GestionButton.UpLevel");
			Assert.Equal(0, PlayerPrefs.GetInt("poder"));
			Assert.Equal(37, Id(12).valorexperienciaactual);
			Assert.Contains("You don't have enough power", run.Screen);
			SinErrores();
		}

		[Fact]
		public void Energy_BottlesRefillAndAreBought()
		{
			var run = Gestion();
			// The blue bottle refills player 6 to 100 energy and leaves the blue-bottle count at
			// 1.
			run.Do("press 6", "release 6", "press GestionButton.UpLevel", "wait 1", "release GestionButton.UpLevel", "click btBotellaAzul", "wait 4");
			Assert.Equal(100, Id(6).valorenergiaactual);
			Assert.Equal(1, PlayerPrefs.GetInt("botellasazules"));
			run.Do("press GestionButton.UpLevel", "wait 0.5", "release GestionButton.UpLevel");
			Assert.Equal(98, Id(6).valorenergiaactual);	// trained from the refilled energy
			run.Do("click btBotellaRoja", "wait 4");
			// The red bottle refills every player of team 1 at once, and its label then reads "+".
			Assert.DoesNotContain(CargarBBDD.Instance.LeerJugadores("WHERE idEquipo = 1"), j => j.valorenergiaactual < 100);
			Assert.Equal("+", Texto("lbBotellasRojas"));
			int poder = PlayerPrefs.GetInt("poder");
			// Clicking the red bottle again and buying one costs 150 power and gives one red
			// bottle.
			run.Do("click btBotellaRoja", "click btComprarRoja");
			Assert.Equal((1, poder - 150), (PlayerPrefs.GetInt("botellasrojas"), PlayerPrefs.GetInt("poder")));
			Assert.Equal("1", Texto("lbBotellaRojasTotales"));
			SinErrores();
		}

		[Fact]
		public void Energy_CountdownSurvivesLeavingAndRefillsEveryone()
		{
			var run = Gestion();
			// After 62 seconds, leaving for the menu stores a countdown that starts with 00:08:5
			// in the tiemporestante pref.
			run.Do("press 6", "release 6", "press GestionButton.UpLevel", "wait 1", "release GestionButton.UpLevel", "wait 62", "click GestionButton.GoToMenu");
			Assert.Equal(1, Engine.ActiveScene);
			string quedaba = PlayerPrefs.GetString("tiemporestante");
			Assert.StartsWith("00:08:5", quedaba);
			Gestion(run);
			Assert.StartsWith("08:5", Texto("lbCuentaAtrasEnergia"));
			Assert.Equal(97, Id(6).valorenergiaactual);
			// 540 seconds is 9 minutes, more than the 8:5x left, so the countdown ends and energy
			// is back at 100.
			run.Do("wait 540");
			Assert.Equal(100, Id(6).valorenergiaactual);
			SinErrores();
		}

		[Fact]
		public void Market_BuysIntoAFreePlace_UnlocksATournament_Sells()
		{
			var run = Gestion();
			// The purchase puts Piotr Berson in place 14 and leaves 900 power and 50 coins.
			run.Do("click GestionButton.ShowMarket", "wait 1", "click GestionButton.BuyPlayer", "wait 1");
			Assert.Equal("Piotr Berson", Campo(14).nombre);
			Assert.Equal(("900", "50"), (Texto("lbPower"), Texto("lbCoins")));
			Assert.Equal(50, PlayerPrefs.GetInt("monedas"));
			// Unlocking costs 500 power (900 to 400), sets mercadodesbloqueado to 0 for tournament
			// 2 and lists Kenji Mori.
			run.Do("click GestionButton.UnlockFichaje", "wait 1");
			Assert.Equal(400, PlayerPrefs.GetInt("poder"));
			Assert.Equal(0, CargarBBDD.Instance.Leer("SELECT mercadodesbloqueado FROM Torneo WHERE idTorneo = 2", l => l.GetInt32(0))[0]);
			Assert.Contains("Kenji Mori", run.Screen);
			// The sale empties place 14 and pays 100 power and 50 coins: 400 to 500 and 50 to 100.
			run.Do("click GestionButton.ShowSell", "wait 1", "click GestionButton.SellPlayer", "wait 1");
			Assert.Null(Campo(14));
			Assert.Equal((500, 100), (PlayerPrefs.GetInt("poder"), PlayerPrefs.GetInt("monedas")));
			SinErrores();
		}

		[Fact]
		public void Market_ASecondBuyBeforeTheCardIsGone_ChargesNothing()
		{
			var run = Gestion();
			// Two buys with no wait between them leave the same power, coins and squad size of 14
			// as a single buy.
			run.Do("click GestionButton.ShowMarket", "wait 1", "click GestionButton.BuyPlayer", "click GestionButton.BuyPlayer", "wait 1");
			Assert.Equal((900, 50), (PlayerPrefs.GetInt("poder"), PlayerPrefs.GetInt("monedas")));
			Assert.Equal(14, Manager.Instance.CalcularJugadoresEquipoUsuario());
			SinErrores();
		}

		[Fact]
		public void Market_NoFreePlaceForAPurchase_NoSaleWithElevenPlayers()
		{
			var run = Gestion();
			run.Do("drag 12 1", "click GestionButton.ShowMarket", "wait 1");
			// Three buys take the squad to 15, and the message shows the squad is full.
			for (int i = 0; i < 3; i++) run.Do("click GestionButton.BuyPlayer", "wait 1");
			Assert.Contains("Your squad is full", run.Screen);
			Assert.Equal(15, Manager.Instance.CalcularJugadoresEquipoUsuario());
			run.Do("click GUIHeaderLogic.HideMessageWindowPanel", "click GestionButton.ShowSell", "wait 1");
			// Four sales take the squad from 15 to 11. The fifth sale below is refused and the
			// count stays at 11.
			for (int i = 0; i < 4; i++) run.Do("click GestionButton.SellPlayer", "wait 1");
			Assert.Equal("Steven Lennon", Texto("LabelNombre"));	// the first of the team, wherever he plays
			run.Do("click GestionButton.SellPlayer", "wait 1");
			Assert.Contains("You need more than 11 players to sell one", run.Screen);
			Assert.Equal(11, Manager.Instance.CalcularJugadoresEquipoUsuario());
			SinErrores();
		}

		[Fact]
		public void Leaving_AMatchNeedsElevenOnThePitch_OnlineGoesToScene5()
		{
			var run = Gestion();
			// One sale from the starting squad leaves too few on the pitch, so GoToMatch stays in
			// scene 2 with its message.
			run.Do("click GestionButton.ShowMarket", "click GestionButton.ShowSell", "wait 1", "click GestionButton.SellPlayer", "wait 1", "click btCerrarMercado", "click GestionButton.GoToMatch");
			Assert.Equal(2, Engine.ActiveScene);
			Assert.Contains("You need 11 players on the pitch to play", run.Screen);
			// Dragging card 13 onto place 10 fills the pitch again, and GoToMatch then reaches
			// scene 3.
			run.Do("drag 13 10", "click GestionButton.GoToMatch");
			Assert.Equal(3, Engine.ActiveScene);
			// A fresh Run takes the online path: signing in and starting a quick match leads to
			// scene 4, and GoToOnlineMatch leads to scene 5.
			run = new Run();
			run.Do("wait 1", "click MenuButton.ShowOnlineFromInit", "click MenuButton.ConnectGP", "wait 1", "click MenuButton.NewQuickMatch", "wait 2");
			Assert.Equal(4, Engine.ActiveScene);
			run.Do("click GestionButton.GoToOnlineMatch");
			Assert.Equal(5, Engine.ActiveScene);
		}

		[Fact]
		public void Kits_BoughtWithCoinsAndWorn()
		{
			var run = Gestion();
			// Kit 2 is bought and worn: the coins end at 50, and team 1's shirt becomes color002.
			run.Do("click GestionButton.ShowPanelEquipaciones", "click Equipacion2");
			Assert.Equal(50, PlayerPrefs.GetInt("monedas"));
			Assert.Equal("color002", CargarBBDD.Instance.RecuperarEquipo(1).camiseta);
			Assert.Contains("Equipped", run.Screen);
			// After the message is closed, choosing kit 3 leaves the coins at 50 and panelTienda
			// is found.
			run.Do("click GUIHeaderLogic.HideMessageWindowPanel", "click Equipacion3");
			Assert.Equal(50, PlayerPrefs.GetInt("monedas"));
			Assert.NotNull(GameObject.Find("panelTienda"));
			SinErrores();
		}

		[Fact]
		public void RedBottleVideo_PaysARedBottle()
		{
			var run = Gestion();
			// The first red bottle is used and waited out; on the second click, the video pays one
			// red bottle, and both labels read 1.
			run.Do("click btBotellaRoja", "wait 4", "click btBotellaRoja", "click btVideoRoja", "wait 6");
			Assert.Equal(1, PlayerPrefs.GetInt("botellasrojas"));
			Assert.Equal(("1", "1"), (Texto("lbBotellasRojas"), Texto("lbBotellaRojasTotales")));
			SinErrores();
		}
	}
}
