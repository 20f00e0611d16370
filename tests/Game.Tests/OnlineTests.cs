/*
 * Plays a two-leg online match between two users who share one online folder. Conectado starts a
 * Run as a user and signs in through the online menu. Each user's data folder is kept so a later
 * start of that user resumes its saved state. The first user invites and plays the first leg, the
 * second accepts and plays the second leg, and the first then sees both scores and the overall
 * result. Both legs are played by MatchTests.Jugar.
 */
using System;
using System.IO;
using System.Linq;
using Stubs;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>One online match between two players: two runs with different users on one online folder.</summary>
	public class OnlineTests
	{
		static GameLogic G { get { return GameLogic.Instance; } }
		/// <summary>
		/// A new GUID per test keeps tests from seeing each other's matches.
		/// </summary>
		static string Online() { return Path.Combine(Path.GetTempPath(), "game-tests", "online-" + Guid.NewGuid().ToString("N")); }

		static Run Conectado(string user, string online, string data = null)
		{
			var run = new Run(user, online, data);
			run.Do("click MenuButton.ShowOnlineFromInit", "click MenuButton.ConnectGP", "wait 2");
			return run;
		}

		/// <summary>From team management to the end screen of the leg, played as the match tests play.</summary>
		static void JugarPierna(Run run)
		{
			// Online legs are played in scene 5.
			run.Do("click GestionButton.GoToOnlineMatch");
			Assert.Equal(5, Engine.ActiveScene);
			MatchTests.Jugar(run, () => G.gui.pnFinPartido.gameObject.activeInHierarchy);
		}

		[Fact]
		public void TwoPlayers_PlayBothLegsAndBothSeeTheResult()
		{
			string online = Online();
			Conectado("bob", online);
			// Read right after bob's start, before alice's Run replaces DataDir.
			string dataB = Settings.DataDir;
			var a = Conectado("alice", online);
			string dataA = Settings.DataDir;
			a.Do("click MenuButton.NewMatchFriend", "wait 1");
			Assert.Equal(4, Engine.ActiveScene);
			JugarPierna(a);
			// Read from alice's side: golesJugador is her score.
			int idaA = G.golesJugador, idaB = G.golesCPU;
			a.Do("click btContinuar", "wait 2");

			var b = Conectado("bob", online, dataB);
			Assert.Contains("[panelNotificacionesOnline] A rival has challenged you to a new match! | alice | First leg", b.Screen);
			b.Do("click MenuButton.AcceptInvitation", "wait 1");
			Assert.Equal(4, Engine.ActiveScene);
			// Bob's leg is the second leg, and the saved team holds players 1 to 11.
			Assert.Equal(1, SaveLoadTeam.esPartidoVuelta);
			Assert.Equal(Enumerable.Range(1, 11), SaveLoadTeam.SavedTeam.Select(j => j.idjugador));
			JugarPierna(b);
			Assert.Contains("| bob | alice |", b.Screen);
			// In bob's run the sides swap: golesJugador is bob's score and golesCPU alice's.
			int vueltaB = G.golesJugador, vueltaA = G.golesCPU;
			b.Do("click btContinuar", "wait 1");
			Assert.Equal(6, Engine.ActiveScene);

			a = Conectado("alice", online, dataA);
			Assert.Contains("The match has finished. | bob | Finished", a.Screen);
			a.Do("click MenuButton.AcceptInvitation", "wait 1");
			// The result compares goal totals over both legs from alice's side.
			string resultado = idaA + vueltaA > idaB + vueltaB ? "Victory" : idaA + vueltaA < idaB + vueltaB ? "Defeat" : "Draw";
			Assert.Contains("[panelPartidosFinalizados] bob | First leg " + idaA + " - " + idaB + " | Second leg " + vueltaA + " - " + vueltaB + " | " + resultado, a.Screen);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void LeavingTheOnlineMatch_CancelsIt()
		{
			string online = Online();
			var a = Conectado("alice", online);
			// Leaving a quick match from the pause panel goes back to the menu and cancels the
			// match, so none is pending.
			a.Do("click MenuButton.NewQuickMatch", "wait 1", "click GestionButton.GoToOnlineMatch", "wait 1",
				"click GUIGameButton.ShowPausa", "click GUIGameButton.ExitGame", "wait 1");
			Assert.Equal(1, Engine.ActiveScene);
			a.Do("click MenuButton.ShowOnlineFromInit", "click MenuButton.ShowPendingMatches", "wait 1");
			Assert.Contains("You have no pending matches.", a.Screen);
		}
	}
}
