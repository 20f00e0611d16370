/*
 * Starts fresh host runs on the menu scenes and drives header and menu buttons by name. Each test
 * checks the rendered screen text, PlayerPrefs, the database, or the local store, leaderboard,
 * Facebook and notification objects. Several tests start a second Run over the first one's data
 * folder to check what survives a restart. Some call game singletons directly to set up state the
 * UI would only reach after many steps.
 */
using System;
using System.IO;
using System.Linq;
using Notificaciones = Assets.SimpleAndroidNotifications.NotificationManager;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;
using Xunit;

namespace Game.Tests
{
	/// <summary>Scenes 0 and 1 with the header: the menu's jobs as a player runs them.</summary>
	public class MenuTests
	{
		/// <summary>
		/// Each Run sets DataDir, so this is the folder of the latest run. Passing it to a new Run
		/// makes a second start over the same saved data.
		/// </summary>
		static string Data { get { return Stubs.Settings.DataDir; } }

		[Fact]
		public void Start_ShowsTheMenuWithTheHeaderAndItsMusic()
		{
			var run = new Run();
			Assert.Contains("[panelInicio]", run.Screen);
			// The header shows the team name, then power, then coins.
			Assert.Contains("[PanelHeader(Clone)] Heroes FC | 1000 | 100", run.Screen);
			Assert.Contains("sounds: Main Menu", run.Screen);
		}

		[Fact]
		public void BackKey_WalksOneLevelBackAndQuitsFromTheMenu()
		{
			var run = new Run();
			// Escape from the map goes back to tournaments.
			run.Do("click MenuButton.ShowTorneos", "click MenuButton.ShowMapa", "key escape");
			Assert.StartsWith("== scene 1 ==\n[panelTorneos]", run.Screen);
			run.Do("key escape", "click MenuButton.ShowCredits");
			Assert.Contains("[panelCreditos]", run.Screen);
			run.Do("key escape");
			Assert.DoesNotContain("[panelCreditos]", run.Screen);
			// With nothing open, escape quits. Session.Run is called directly because the reply is
			// checked rather than the screen.
			Assert.Equal("quit", run.Session.Run("key escape"));
		}

		[Fact]
		public void Sound_StaysOffOnTheNextStart()
		{
			// Sound is switched off in one run, then a second start reads the saved setting.
			new Run().Do("click MenuButton.TouchSound");
			var again = new Run(data: Data);
			Assert.Contains("<Interfaz_G_boton_sonido02>", again.Screen);
			Assert.Contains("Main Menu (silent)", again.Screen);
			Assert.Equal(0f, GameObject.Find("AudioFx").GetComponent<AudioSource>().volume);
		}

		[Fact]
		public void Language_ThePopupChangesTheLocalizedTexts()
		{
			var run = new Run();
			run.Do("click MenuButton.ShowTorneos", "click MenuButton.ShowMapa", "click MenuButton.ShowVentana");
			Assert.Contains("Match 1", run.Screen);
			Assert.Contains("Easy", run.Screen);
			run.Do("key escape", "key escape", "key escape", "select LanguageSelection Spanish",
				"click MenuButton.ShowTorneos", "click MenuButton.ShowMapa", "click MenuButton.ShowVentana");
			Assert.Contains("Partido 1", run.Screen);
			Assert.Contains("Fácil", run.Screen);
		}

		[Fact]
		public void TeamName_FirstIsFree_NextCostsTwentyCoins_TooFewOpensTheStore()
		{
			var run = new Run();
			// The first name is free, so coins stay at 100.
			run.Do("click GUIHeaderButton.ShowComprarNombre", "type lbinputnombre Tigres", "click GUIHeaderButton.CambiarNombreEquipo");
			Assert.Contains("Tigres | 1000 | 100", run.Screen);
			// A second name costs 20 coins, 100 → 80.
			run.Do("click GUIHeaderButton.ShowComprarNombre", "type lbinputcomprarnombre Leones", "click GUIHeaderButton.ComprarNombreEquipo");
			Assert.Contains("Leones | 1000 | 80", run.Screen);
			Assert.Equal("Leones", PlayerPrefs.GetString("NombreEquipo"));
			// Two power purchases at 40 coins each take coins 80 → 40 → 0 and power 1000 → 2000.
			// The name then cannot be paid, so the store opens and the name stays.
			run.Do("click GUIHeaderButton.HideMessageWindowPanel", "click GUIHeaderButton.ShowTienda", "click btPoder500",
				"click btPoder500", "click GUIHeaderButton.HideTienda", "click GUIHeaderButton.ShowComprarNombre",
				"type lbinputcomprarnombre Lobos", "click GUIHeaderButton.ComprarNombreEquipo");
			Assert.Contains("[PanelHeader(Clone)] Leones | 2000 | 0", run.Screen);
			Assert.Contains("[panelTienda]", run.Screen);
			// The power and name are still there after a restart.
			Assert.Contains("] Leones | 2000 | 0", new Run(data: Data).Screen);
		}

		[Fact]
		public void Tournaments_LockedOnesStayShut_TheMapOpensWonMatches_TheWindowShowsTheMatch()
		{
			var run = new Run();
			run.Do("click MenuButton.ShowTorneos");
			Assert.Contains("<Torneo_1> | Amateur Cup | <Torneo_2B> | Pro League", run.Screen);
			// Tournament 2 is locked. Session.Run is used so the "!" reply is read instead of
			// failing Do.
			Assert.StartsWith("! 2 can't be touched", run.Session.Run("click 2"));
			run.Do("click 1");
			Assert.Contains("[panelMapa] <Escudo012> | Match 1 | Match 2 | Match 3", run.Screen);
			// Match 3 stays shut until match 2 is won.
			Assert.StartsWith("! 03 can't be touched", run.Session.Run("click 03"));
			// Marks match 2 as won directly, as the end of a match would.
			Manager.Instance.objetoFinPartido.idPartidoActual = 2;
			Manager.Instance.ActualizarPartidoGanado();
			run.Do("click MenuButton.ShowTorneosBack", "click 1", "click 02");
			Assert.Contains("[panelMapa] <Escudo012> | Match 1 | <Escudo023> | Match 2 | Match 3", run.Screen);
			Assert.Contains("[panelVentana] <Escudo012> | Rookies United | Easy", run.Screen);
			run.Do("click MenuButton.HideVentana", "click 03");
			Assert.Contains("[panelVentana] <Escudo023> | Iron Wolves | Medium | <botellaazul> | 2", run.Screen);
			GUIMenuLogic menu = UnityEngine.Object.FindObjectOfType<GUIMenuLogic>();
			menu.InicializarObjetos();	// rebuilt over the list it holds
			Assert.Equal(Manager.Instance.torneos.Count, menu.grid.transform.childCount);
		}

		[Fact]
		public void DailyReward_PaidOnceADay_TheNextOneADayLater_BottlesAddedToTheTotal()
		{
			var run = new Run();
			// A first start offers day 1.
			Assert.Contains("[panelDailyRewards] Day 1", run.Screen);
			// The second claim after hiding the panel pays nothing: coins rise once, from 100 to
			// 150.
			run.Do("click GUIHeaderButton.RegalarDaily", "wait 1", "click GUIHeaderButton.HideRegaloEntregado", "click GUIHeaderButton.RegalarDaily", "wait 1");
			Assert.Contains("| 1000 | 150", run.Screen);
			// Restarting the same day offers no reward.
			Assert.DoesNotContain("panelDailyRewards", new Run(data: Data).Screen);
			foreach (string premio in new[] { "200 | <poder>", "2 | <botellaazul>" })
			{
				// Backdating the stored time by one day makes each new start offer the next day:
				// first 200 power, then 2 bottles.
				PlayerPrefs.SetString("ultimotiempoguardadoDaily", DateTime.Now.AddDays(-1).ToString());
				Assert.Contains("[panelRegaloEntregado] " + premio, new Run(data: Data).Do("click GUIHeaderButton.RegalarDaily", "wait 1"));
			}
			// 1000 plus the day-2 200.
			Assert.Equal(1200, PlayerPrefs.GetInt("poder"));
			// The day-3 bottles are added to those already stored, for a total of 4.
			Assert.Equal(4, PlayerPrefs.GetInt("botellasazules"));
		}

		[Fact]
		public void Store_ShowsPrices_AnUnpaidPackCreditsNothing_PowerIsBoughtWithCoins()
		{
			var run = new Run();
			run.Do("click GUIHeaderButton.ShowTienda", "click btGiantPack");
			// Both packs show their price from the store.
			Assert.Contains("[panelTienda] 0.99 € | 0.99 €", run.Screen);
			// The purchase is never paid, so it is cancelled and nothing is credited.
			Assert.Contains("[panelMessageWindow] Purchase cancelled.", run.Screen);
			Assert.Contains("com.peltara.soccerheroes.giantpack", UnityPurchasing.Attempts);
			Assert.Contains("Heroes FC | 1000 | 100", run.Screen);
			// Three tries at 40 coins for 500 power each: coins go 100 → 60 → 20 and power 1000 →
			// 1500 → 2000. The third try is refused.
			run.Do("click GUIHeaderButton.HideMessageWindowPanel", "click btPoder500", "click GUIHeaderButton.HideMessageWindowPanel",
				"click btPoder500", "click GUIHeaderButton.HideMessageWindowPanel", "click btPoder500");
			Assert.Contains("Heroes FC | 2000 | 20", run.Screen);
			Assert.Contains("[panelMessageWindow] You don't have enough coins.", run.Screen);
			Assert.Equal(2000, PlayerPrefs.GetInt("poder"));
		}

		[Fact]
		public void RewardedVideos_PayCoinsAndEnergyOnceWatched()
		{
			var run = new Run();
			// Drains team 1's energy so the energy video has something to refill.
			CargarBBDD.Instance.Ejecutar("UPDATE Jugador SET valorenergiaactual = 1 WHERE idEquipo = 1");
			run.Do("click GUIHeaderButton.RVMonedas", "wait 2");
			Assert.Contains("| 1000 | 100", run.Screen);	// nothing paid while the video plays
			// Once the coin video ends, 10 coins are paid. The energy video then refills every
			// player RecuperarJugadoresVenta returns.
			run.Do("wait 4", "click GUIHeaderButton.RVEnergy", "wait 6");
			Assert.Contains("| 1000 | 110", run.Screen);
			Assert.All(Manager.Instance.RecuperarJugadoresVenta(), j => Assert.Equal(j.valorenergiamaxima, j.valorenergiaactual));
		}

		[Fact]
		public void GooglePlay_SignInShowsTheTierOfTheLeaderboard_ReportsItsAchievement_SignOut()
		{
			var run = new Run();
			// Without sign-in the ranking shows a prompt instead of a table.
			run.Do("click GUIHeaderButton.RankingGooglePlay");
			Assert.Contains("Sign in to Google Play Games to see the ranking.", run.Screen);
			Directory.CreateDirectory(LocalSocialPlatform.Folder);
			// Nine rivals score 1 to 9 and player1 scores 50, so player1 is first of 10.
			File.WriteAllLines(Path.Combine(LocalSocialPlatform.Folder, "leaderboard_" + GPGSIds.leaderboard_world_ranking__online + ".txt"),
				Enumerable.Range(1, 9).Select(i => "rival" + i + "\t" + i).Append("player1\t50"));
			run.Do("click GUIHeaderButton.HideMessageWindowPanel", "click MenuButton.ShowOnlineFromInit", "click MenuButton.ConnectGP");
			// The position sets the tier and its rewards, and the tier's achievement is reported
			// complete.
			Assert.Contains("[panelTorneos] 50 | <icono_Legend> | Legend | Position 1 of 10 | <moneda> | 50 | <poder> | 2250", run.Screen);
			Assert.Equal(100, LocalSocialPlatform.Achievements("player1")[GPGSIds.achievement_new_range__legend]);
			run.Do("click GUIHeaderButton.LogOutGooglePlay");
			Assert.Contains("[PanelConnectGooglePlay]", run.Screen);
			// Rivals 1–7 now score 100 and 8–9 score 1, so player1 at 50 ranks 8th of 10.
			File.WriteAllLines(Path.Combine(LocalSocialPlatform.Folder, "leaderboard_" + GPGSIds.leaderboard_world_ranking__online + ".txt"),
				Enumerable.Range(1, 9).Select(i => "rival" + i + "\t" + (i < 8 ? 100 : 1)).Append("player1\t50"));
			// Reconnects and opens the new-match notification, which shows the rewards of the new
			// position.
			run.Do("click MenuButton.ConnectGP", "click GUIMenuLogic.MostrarNotificacionOnline notificacion_nuevo_partido");
			Assert.Contains("Position 8 of 10 | <botellaazul> | 5 | <poder> | 1500", run.Screen);
			Assert.Contains("[panelNotificacionesOnline] A rival has challenged you to a new match! | First leg | <botellaazul> | 5 | 1500", run.Screen);
		}

		[Fact]
		public void Facebook_LoginFillsTheFriendsRanking_ScoreIsPosted()
		{
			var run = new Run();
			// A friend scores 12 before login.
			Facebook.FB.Store.SetScore("ana", 12);
			run.Do("click FacebookManager.Login", "wait 3.5");
			Assert.Matches(@"\[PanelRanking\(Clone\)\] 1 \| ana \| 12 \| 20(\n|$)", run.Screen);	// the player's row, with no score yet
			// Posting 30 puts player1 above ana.
			run.Do("click FacebookManager.FBSubmitScore 30", "wait 3.5");
			Assert.Contains("[PanelRanking(Clone)] 1 | player1 | 30 | 2 | ana | 12", run.Screen);
			// Twenty friends scoring 101 to 120 fill the top twenty, with amigo1 last at 101.
			foreach (int i in Enumerable.Range(1, 20)) Facebook.FB.Store.SetScore("amigo" + i, 100 + i);
			run.Do("click FacebookManager.FBQueryScores", "wait 3.5");
			Assert.Matches(@"\| 20 \| amigo1 \| 101 \| 20 \| player1 \| 30(\n|$)", run.Screen);	// out of the top 20
		}

		[Fact]
		public void Notifications_ScheduledOnQuit_CancelledOnTheNextStart()
		{
			// Quitting schedules six notifications.
			Assert.Equal("quit", new Run().Session.Run("quit"));
			Assert.Equal(6, Notificaciones.List().Count(e => e.Status == Notificaciones.Scheduled));
			// The next start cancels every scheduled notification.
			var run = new Run(data: Data);
			Assert.All(Notificaciones.List(), e => Assert.Equal(Notificaciones.Cancelled, e.Status));
			// Pausing inside a match schedules the energy notification with a 600 s delay.
			// Resuming cancels it again.
			run.Do("click MenuButton.ShowTorneos", "click MenuButton.ShowMapa", "click MenuButton.ShowVentana", "click MenuButton.GoToMatch", "pause");
			Assert.Equal(600, Notificaciones.List().Single(e => e.Status == Notificaciones.Scheduled && e.Message == "Your players have recovered their energy!").DelaySeconds);
			run.Do("resume");
			Assert.All(Notificaciones.List(), e => Assert.Equal(Notificaciones.Cancelled, e.Status));
		}
	}
}
