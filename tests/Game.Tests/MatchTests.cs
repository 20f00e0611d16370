/*
 * Drives the match scene through a scripted host session. Partido clicks from the menu through the
 * map window and team management into scene 3. The tests then either play with Jugar, which picks
 * a button every turn from what is on screen, or place players and change attributes directly and
 * call the game's rolls. Every helper reads live state through GameLogic.Instance and name
 * lookups, so it only works once Partido or EnJuego has loaded the scene. Rolled outcomes are
 * checked by counting 200 calls and asserting a range around the expected rate.
 */
using System;
using System.Linq;
using Stubs;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The match (scene 3), reached from the menu and team management as a player does.</summary>
	public class MatchTests
	{
		static GameLogic G { get { return GameLogic.Instance; } }
		/// <summary>
		/// GameObject.Find only returns active objects, so this reports whether the named button is
		/// currently shown.
		/// </summary>
		static bool Activo(string nombre) { return GameObject.Find(nombre) != null; }
		/// <summary>
		/// The polling loops below wait on this reported state; it is read from the first
		/// NPCPartido found.
		/// </summary>
		static StateIDPartido Estado() { return UnityEngine.Object.FindObjectOfType<NPCPartido>().debugState; }
		/// <summary>
		/// Field players are named side_number: "1_1" is the player's keeper and "2_1" the CPU's,
		/// as the shot and kick-off checks use them.
		/// </summary>
		static JugadorCampo Jugador(string nombre) { return GameObject.Find(nombre).GetComponent<JugadorCampo>(); }
		/// <summary>
		/// Reads the stored row rather than the field object, so it shows what the game saved;
		/// indexing [0] throws when no row has the id.
		/// </summary>
		static Jugador Id(int id) { return CargarBBDD.Instance.LeerJugadores("WHERE idjugador = @p0", id)[0]; }

		/// <summary>
		/// Reaches the match the way a player does, one screen per click.
		/// </summary>
		static Run Partido()
		{
			var run = new Run();
			run.Do("click MenuButton.ShowTorneos", "click MenuButton.ShowMapa", "click MenuButton.ShowVentana", "click MenuButton.GoToMatch", "click GestionButton.GoToMatch");
			// A broken route fails here instead of as a null from a later name lookup.
			Assert.Equal(3, Engine.ActiveScene);
			return run;
		}

		/// <summary>Plays as a player would until hecho holds: kicks off, stops play now and then, shoots,
		/// dribbles, tackles, catches and passes from the keeper.</summary>
		internal static void Jugar(Run run, Func<bool> hecho)
		{
			// The 3000-turn bound keeps a stuck match from hanging the run, and the assert after
			// the loop turns that case into a failure.
			for (int i = 0; i < 3000 && !hecho(); i++)
			{
				GUIIngameLogic gui = G.gui;
				// The buttons are tried in order: kick off when offered; stop play when the keeper
				// carries or on every eighth turn; in the action panel, catch if possible, else
				// dribble when the dribble/continue button is set to dribble, else shoot; in the
				// pass panel, confirm when the pass buttons show, else click the first team-mate
				// who is not the carrier or the keeper and still has its collider on. First throws
				// if no team-mate qualifies.
				string c = "wait 0.5";
				if (Activo("btSacar")) c = "click GUIGameButton.Sacar";
				else if (Activo("btAcciones") && (G.jugadorPosesion.datos.numerocampo == 1 || i % 8 == 0)) c = "click GUIGameButton.Esperar";
				else if (gui.pnAcciones.gameObject.activeInHierarchy)
					c = "click " + (Activo("btAtrapar") ? "btAtrapar" : gui.btRegatearContinuar.function == GUIGameButton.GameButtonFunction.Regatear ? "btRegatearContinuar" : "btChutarEntrar");
				else if (gui.pnPasar.gameObject.activeInHierarchy)
					c = gui.botonesPasar.gameObject.activeSelf ? "click GUIGameButton.Accion" : "click " + G.jugadoresEquipoJugador.First(j => j != G.jugadorPosesion && j.datos.numerocampo > 1 && j.GetComponent<Collider>().enabled).name;
				// The extra second after each command gives the game time to act on it before the
				// next choice.
				run.Do(c, "wait 1");
			}
			Assert.True(hecho());
		}

		[Fact]
		public void Match_KickOffHalfTimeWithSidesSwappedAndFullTime()
		{
			var run = Partido();
			// Three seconds with nobody kicking off.
			run.Do("wait 3");
			Assert.Equal(0, G.tiempoPartido);	// the clock waits for the kick-off
			// Before the break the player's keeper stands on the left and the CPU's on the right.
			Assert.True(Jugador("1_1").transform.position.x < 0 && Jugador("2_1").transform.position.x > 0);
			run.Do("click GUIGameButton.Sacar", "wait 1");
			// The player's side kicks off, and the ball goes to its number 8.
			Assert.Equal("1_8", G.jugadorPosesion.name);
			Jugar(run, () => G.numeroParte == 2);
			Assert.Contains("Half-time!", run.Screen);
			run.Do("wait 3", "click GUIGameButton.Sacar", "wait 4");
			Assert.Contains("Half-time", run.Screen);	// the restart after the break is not a goal's restart
			// In the second half the CPU kicks off to its own number 8, and the keepers have
			// swapped ends.
			run.Do("click GUIGameButton.Sacar", "wait 1");
			Assert.Equal("2_8", G.jugadorPosesion.name);
			Assert.True(Jugador("1_1").transform.position.x > 0 && Jugador("2_1").transform.position.x < 0);
			Jugar(run, () => G.gui.pnFinPartido.gameObject.activeInHierarchy);
			// Full time stops the clock at 90.
			Assert.Equal(90, G.tiempoPartido);
			Assert.Matches("You win!|Draw|You lose", run.Screen);
			Assert.Empty(Engine.Errors);
		}

		[Theory]
		[InlineData(2, 13)]	// coins
		[InlineData(4, 13)]	// player 901, who joins the squad
		[InlineData(4, 12)]	// player 901, who takes the place that a sale left free
		[InlineData(4, 15)]	// player 901, who waits in the market: the squad is full
		public void Result_AWinPaysTheRivalsPrize_EnergySaved_BackToTheMenu(int rival, int plantilla)
		{
			var run = Partido();
			// Buys players from id 1001 on to grow the squad from 13 to plantilla. For 15 this
			// buys 1001 and 1002; for 13 or 12 the loop does not run.
			for (int id = 1001; id < 1001 + plantilla - 13; id++) Manager.Instance.ActualizarJugadorComprado(id);
			// Selling player 12 leaves its number free for the reward to fill.
			if (plantilla == 12) Manager.Instance.BorrarYActualizarJugadorAlVender(12);
			Manager.Instance.equipoActual = CargarBBDD.Instance.RecuperarEquipo(rival);	// as the map's window sets it
			// Ten seconds in play so the kick-off carrier spends energy.
			run.Do("click GUIGameButton.Sacar", "wait 10");
			// Setting a 1–0 score and starting FinTiempo ends the match at once instead of playing
			// 90 minutes.
			G.golesJugador = 1;
			G.StartCoroutine(G.FinTiempo());	// the final whistle
			run.Do("wait 5", "click GUIGameButton.Sacar", "wait 1");
			// Rival 2's prize is coins and power; rival 4's is a player, shown by its card.
			Assert.Contains(rival == 2 ? "You win! | <moneda> | 20 | 100" : "You win! | <cara047_fron> | 200", run.Screen);
			run.Do("click GUIGameButton.Perdido");
			if (plantilla == 15)
			{
				// With a full squad the signing panel opens. Player 901 stays on team 0, and its
				// id is kept in PlayerPrefs for later.
				Assert.True(G.gui.pnFichaje.gameObject.activeInHierarchy);
				Assert.Equal((0, 901), (Id(901).idEquipo, PlayerPrefs.GetInt("idJugadorRecompensa")));
				run.Do("click GUIGameButton.GoToMenuFinish");
			}
			else if (rival == 4) Assert.Equal((1, plantilla == 12 ? 12 : 14), (Id(901).idEquipo, Id(901).numerocampo));
			else
			{
				// From a start of 100 coins and 1000 power, the prize adds 20 and 100.
				Assert.Equal((120, 1100), (PlayerPrefs.GetInt("monedas"), PlayerPrefs.GetInt("poder")));
				Assert.Equal(("nulo", true), (CargarBBDD.Instance.RecuperarEquipo(2).premio, CargarBBDD.Instance.RecuperarEquipo(3).ganado));	// won, the next match open
			}
			Assert.Equal(1, Engine.ActiveScene);
			Assert.True(Id(8).valorenergiaactual < 100);	// the kick-off carrier ran
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void Pause_StopsTheClock_AbandonSavesEnergyAndGoesToTheMenu()
		{
			var run = EnJuego();
			run.Do("click GUIGameButton.ShowPausa");
			// Both are read after pausing, so the five-second wait below must leave them exactly
			// as they are.
			int minuto = G.tiempoPartido, energia = G.jugadorPosesion.datos.valorenergiaactual;
			run.Do("wait 5");
			Assert.Contains("[pnPausa]", run.Screen);
			Assert.Equal((minuto, energia), (G.tiempoPartido, G.jugadorPosesion.datos.valorenergiaactual));
			run.Do("click GUIGameButton.HidePausa", "wait 4");
			Assert.True(G.tiempoPartido > minuto);
			// Four seconds of play move the clock and cost the carrier one or two energy points.
			Assert.InRange(energia - G.jugadorPosesion.datos.valorenergiaactual, 1, 2);	// the carrier spends a point every 2 s
			// Escape opens the pause panel in play and closes it again.
			run.Do("key escape", "wait 1");
			Assert.Contains("[pnPausa]", run.Screen);
			run.Do("key escape", "wait 1");
			Assert.DoesNotContain("[pnPausa]", run.Screen);
			// Leaving from the pause panel goes to the menu, and the carrier's spent energy is
			// saved.
			run.Do("click GUIGameButton.ShowPausa", "click GUIGameButton.GoToMenu");
			Assert.Equal(1, Engine.ActiveScene);
			Assert.True(Id(8).valorenergiaactual < 100);
			// Time runs at normal speed again in the menu.
			Assert.Equal(1f, Time.timeScale);
		}

		/// <summary>
		/// The player's side comes first, then the CPU's, in a fixed order, so two snapshots
		/// compare element by element.
		/// </summary>
		static Vector3[] Posiciones() { return G.jugadoresEquipoJugador.Concat(G.jugadoresEquipoCPU).Select(j => j.transform.localPosition).ToArray(); }

		static void HastaCorrer(Run run)
		{
			// Polls for at most 100 × 0.2 s = 20 s.
			for (int i = 0; i < 100 && Estado() != StateIDPartido.E1JugadorCorriendo; i++) run.Do("wait 0.2");
			Assert.Equal(StateIDPartido.E1JugadorCorriendo, Estado());
		}

		/// <summary>A match kicked off, with the carrier running.</summary>
		static Run EnJuego()
		{
			var run = Partido();
			run.Do("click GUIGameButton.Sacar");
			HastaCorrer(run);
			return run;
		}

		/// <summary>The defender closes on the CPU carrier and challenges it.</summary>
		static void Entrada(JugadorCampo cpu, JugadorCampo defensa)
		{
			defensa.transform.position = cpu.transform.position + new Vector3(0.02f, 0, 0);
			G.jugadorPosesion = cpu;
			cpu.listaJugadoresQueEntran.Add(defensa.transform);
			G.isEntrada = true;
		}

		[Fact]
		public void Players_HoldStillWhileTheMatchWaits_ABeatenPlayerThawsAfterItsTime()
		{
			var run = Partido();
			Vector3[] antes = Posiciones();
			run.Do("wait 3");
			Assert.Equal(antes, Posiciones());	// before the kick-off
			run.Do("click GUIGameButton.Sacar");
			HastaCorrer(run);
			// Two seconds after the run starts, Esperar stops play and opens the action choice.
			run.Do("wait 2", "click GUIGameButton.Esperar", "wait 1");
			antes = Posiciones();
			run.Do("wait 3");
			Assert.Equal(antes, Posiciones());	// choosing an action
			// Play resumes before a player is frozen, so the frozen time below is measured while
			// the match runs.
			run.Do("click GUIGameButton.Continuar");
			HastaCorrer(run);
			JugadorCampo batido = Jugador("2_7");
			// Freezes 2_7 as if a dribble had beaten it.
			batido.CongelarsePorRegate();
			Vector3 donde = batido.transform.localPosition;
			// Only 0.1 s steps that began outside a stop are added. The stop is read before the
			// wait because the wait can change it. The 10 s cap keeps a player that never thaws
			// from looping forever; the range check then fails.
			float enJuego = 0;
			while (batido.esperandoIndividualmente && enJuego < 10)
			{
				Assert.Equal(donde, batido.transform.localPosition);
				// While frozen, the player neither moves nor can be touched.
				Assert.False(batido.GetComponent<SphereCollider>().enabled);
				bool esperando = G.IsEsperando();
				run.Do("wait 0.1");
				if (!esperando) enJuego += 0.1f;
			}
			Assert.InRange(enJuego, 4.3f, 5f);	// only the time in play counts
			// Once thawed, its collider is back on.
			Assert.True(batido.GetComponent<SphereCollider>().enabled);
		}

		[Fact]
		public void Shot_TheKeeperSavesMoreFromFar_ASpentSideLoses()
		{
			Partido();
			JugadorCampo tirador = Jugador("1_10"), portero = Jugador("2_1");
			// Puts the shooter d to the left of the keeper and counts saves over 200 rolls.
			Func<float, int> paradas = d =>
			{
				tirador.transform.position = portero.transform.position - new Vector3(d, 0, 0);
				return Enumerable.Range(0, 200).Count(_ => G.ConsigueAtajar(portero, tirador, PlayerController.TiposAccion.PorteroAtajar));
			};
			Assert.InRange(paradas(0.05f), 70, 110);	// 45.5 against 55: about 45 %
			Assert.InRange(paradas(0.5f), 165, 200);	// from far the shot keeps 8 % of its value: about 91 %
			// A keeper at 4 energy fails the clearance. Dropping the shooter to 9 turns the same
			// clearance into a success.
			portero.datos.valorenergiaactual = 4;
			Assert.False(G.ConsigueAtajar(portero, tirador, PlayerController.TiposAccion.PorteroDespejar));
			tirador.datos.valorenergiaactual = 9;
			Assert.True(G.ConsigueAtajar(portero, tirador, PlayerController.TiposAccion.PorteroDespejar));
		}

		[Fact]
		public void PassAndDribble_RolledOnAttributes_ASpentSideLoses()
		{
			var run = Partido();
			// After the kick-off the ball is with the player's number 8.
			run.Do("click GUIGameButton.Sacar", "wait 1");
			JugadorCampo conBalon = G.jugadorPosesion, rival = Jugador("2_6"), destino = Jugador("1_9"), defensa = Jugador("2_2");
			Assert.InRange(Enumerable.Range(0, 200).Count(_ => G.InterceptaBalon(conBalon, destino, rival, null)), 60, 105);	// 36.5 against 52: about 41 %
			int entradas = Enumerable.Range(0, 200).Count(_ => G.ResolverRegateVsEntrada(conBalon, defensa));
			int aguantes = Enumerable.Range(0, 200).Count(_ => G.ResolverRegateVsAguantar(conBalon, defensa));
			Assert.InRange(entradas, 75, 120);	// 47 against 52: about 47 %
			Assert.InRange(aguantes, 25, 65);	// a hold defends with a third of defence: about 23 %
			// A defender at 4 energy loses the tackle. A carrier at 4 loses its pass to the
			// interception and its dribble to a hold.
			defensa.datos.valorenergiaactual = 4;
			Assert.False(G.ResolverRegateVsEntrada(conBalon, defensa));
			conBalon.datos.valorenergiaactual = 4;
			Assert.True(G.InterceptaBalon(conBalon, destino, rival, null));
			Assert.True(G.ResolverRegateVsAguantar(conBalon, defensa));
		}

		[Fact]
		public void Pass_TheTeamMateAheadWithFewestRivalsInTheWay_TakesTheBall()
		{
			Partido();
			JugadorCampo conBalon = Jugador("1_6"), a = Jugador("1_7"), b = Jugador("1_9"), rival = Jugador("2_6");
			foreach (JugadorCampo j in G.jugadoresEquipoJugador.Concat(G.jugadoresEquipoCPU).Where(j => j.datos.numerocampo > 1))
				j.transform.position = new Vector3(-0.6f, j.datos.idEquipo == 1 ? -0.3f : 0.3f, 0);	// all behind
			// The carrier is at the origin. a is straight ahead at 0.15; b is at (0.1, 0.2), about
			// 0.224 away, so a is nearer.
			conBalon.transform.position = Vector3.zero;
			a.transform.position = new Vector3(0.15f, 0, 0);
			b.transform.position = new Vector3(0.1f, 0.2f, 0);
			Assert.Equal(a, G.CalculaJugadorMasCercano(conBalon));	// the nearest
			// The rival at 0.08 sits on the line from the carrier to a.
			rival.transform.position = new Vector3(0.08f, 0, 0);
			Assert.Equal(b, G.CalculaJugadorMasCercano(conBalon));	// a rival in the way of the nearest
			// Seen from a at x 0.15, the carrier and b are behind and everyone else is at x −0.6.
			Assert.Null(G.CalculaJugadorMasCercano(a));	// nobody ahead
			// Possession goes to conBalon first, so the change to b has an earlier holder. That
			// holder's sprite goes back to the plain one, and the ball sprite moves to b.
			G.jugadorPosesion = conBalon;
			G.jugadorPosesion = b;
			Assert.Equal(("jugadorPlayer", "ball"), (conBalon.GetComponent<UISprite>().spriteName, b.GetComponent<UISprite>().spriteName));
		}

		[Fact]
		public void Run_ACarrierWideOfTheGoal_EndsAtTheGoalNotPastTheGoalLine()
		{
			Partido();
			JugadorCampo extremo = Jugador("2_9");	// an angled run, at the left goal
			Vector3 porteria = extremo.campoRadar.porteriaIzq.position;
			// Starts 0.75 out and 0.3 wide of the goal's position.
			extremo.transform.position = porteria + new Vector3(0.75f, 0.3f, 0);
			// After 600 steps the run must end within 0.16 of the goal.
			for (int i = 0; i < 600; i++) extremo.IrAPorteria();
			Assert.True(Vector2.Distance(extremo.transform.position, porteria) < 0.16f);
		}

		[Fact]
		public void Wander_EachStepFollowsTheRolledDirection()
		{
			var run = EnJuego();
			JugadorCampo jugador = Jugador("1_9");
			Vector3 centro = jugador.regionActual.center;
			for (int i = 0; i < 20; i++)
			{
				jugador.transform.position = centro + new Vector3(0.1f, 0, 0);	// out of its square: a direction is rolled
				jugador.MoverseEnRegion();
				// From the centre, one step must lie along an axis or a diagonal (|x| equal to
				// |y|), so it is one of eight directions.
				jugador.transform.position = centro;
				jugador.MoverseEnRegion();
				Vector3 paso = jugador.transform.position - centro;
				Assert.True(Mathf.Abs(paso.x) < 1e-6f || Mathf.Abs(paso.y) < 1e-6f || Mathf.Abs(Mathf.Abs(paso.x) - Mathf.Abs(paso.y)) < 1e-6f, paso.ToString());
			}
		}

		[Fact]
		public void SpecialButtons_ShowTheSkillsTheyTrigger()
		{
			var run = EnJuego();
			Jugador datos = G.jugadorPosesion.datos;
			(datos.idHabilidad1, datos.idHabilidad2, datos.idHabilidad3) = (1, 6, 1);	// three shooting skills
			// Esperar opens the action panel, and Chutar shows the special buttons for shooting.
			run.Do("click GUIGameButton.Esperar", "wait 1", "click GUIGameButton.Chutar");
			// The repeated skill fills one button only, so the second button holds the other
			// skill, and its BotonEspecial carries that same power.
			Assert.Equal(("chute_fuego", "chute_lobo1"), (G.gui.spEspecial1.spriteName, G.gui.spEspecial2.spriteName));
			Assert.Equal("chute_lobo1", G.gui.btEspecial2.GetComponent<BotonEspecial>().habilidad.poder);
		}

		[Fact]
		public void Interception_OfACpuPass_RollsTheCpuSkill()
		{
			var run = EnJuego();
			JugadorCampo cpu = Jugador("2_6"), companero = Jugador("2_9"), defensa = Jugador("1_6");
			foreach (JugadorCampo j in G.jugadoresEquipoJugador.Concat(G.jugadoresEquipoCPU).Where(j => j.datos.numerocampo > 1))
				j.transform.position = new Vector3(0.6f, j.datos.idEquipo == 1 ? -0.4f : 0.4f, 0);	// all out of the way
			// The CPU carrier is at the origin and its team-mate at x −0.25. The defender at −0.12
			// stands on the pass line.
			cpu.transform.position = Vector3.zero;
			defensa.transform.position = new Vector3(-0.12f, 0, 0);
			companero.transform.position = new Vector3(-0.25f, 0, 0);
			defensa.datos.valordefensa = 100000;	// intercepts a plain pass
			Manager.Instance.habilidades[2].bonificacion = 2000000000;	// a pass no one intercepts
			// Giving the CPU skill 2 and a pending pass that uses it makes the AI pass with it on
			// its next decision.
			cpu.datos.idHabilidad1 = 2;
			G.jugadorPosesion = cpu;
			G.iaController.accion = PlayerController.TiposAccion.Pasar;
			G.iaController.habilidadUsada = Manager.Instance.habilidades[2];
			G.iaController.tieneAccionPensada = true;
			// Polls for at most 40 × 0.5 s = 20 s.
			for (int i = 0; i < 40 && G.jugadorPosesion == cpu; i++) run.Do("wait 0.5");
			// The team-mate receives, so the skill's bonus was rolled against the interception.
			Assert.Equal(companero, G.jugadorPosesion);
		}

		[Fact]
		public void Tackle_DefendersGoneBeforeTheChoice_TheCpuCarrierRunsOn()
		{
			var run = EnJuego();
			JugadorCampo cpu = Jugador("2_10"), defensa = Jugador("1_2");
			Entrada(cpu, defensa);
			// Polls for at most 3 s until the CPU carrier is receiving the tackle.
			for (int i = 0; i < 60 && Estado() != StateIDPartido.E13OponenteRecibeEntrada; i++) run.Do("wait 0.05");
			// Moves the defender a full unit away.
			defensa.transform.position += new Vector3(1, 0, 0);
			cpu.listaJugadoresQueEntran.Clear();	// before the state reasons
			// With nobody left to challenge, the CPU carrier goes back to running.
			for (int i = 0; i < 20 && Estado() != StateIDPartido.E1JugadorCorriendo; i++) run.Do("wait 0.5");
			Assert.Equal(StateIDPartido.E1JugadorCorriendo, Estado());
		}

		[Fact]
		public void Tackle_ACpuCarrierWithNoTeamMateAhead_DribblesOnInsteadOfPassing()
		{
			var run = EnJuego();
			JugadorCampo cpu = Jugador("2_10"), defensa = Jugador("1_2");
			// Moves every other CPU field player 2 units to the right, out of the pass.
			foreach (JugadorCampo j in G.jugadoresEquipoCPU.Where(j => j != cpu && j.datos.numerocampo > 1)) j.transform.position += new Vector3(2, 0, 0);
			foreach (JugadorCampo j in G.jugadoresEquipoJugador) j.datos.valordefensa = 0;	// every hold loses
			cpu.datos.valordisparo = cpu.datos.valorregate = 0;	// the CPU chooses to pass
			Entrada(cpu, defensa);
			// The || makes at least two turns run even if the carrier is already running;
			// otherwise the loop goes until running or 20 turns. Each turn the player holds
			// whenever the action panel shows.
			for (int i = 0; i < 20 && Estado() != StateIDPartido.E1JugadorCorriendo || i < 2; i++)
				run.Do(G.gui.pnAcciones.gameObject.activeInHierarchy ? "click GUIGameButton.Aguantar" : "wait 0.5");
			Assert.Equal(StateIDPartido.E1JugadorCorriendo, Estado());
			// Holding failed and no pass was possible, so the CPU keeps the ball.
			Assert.Equal(cpu, G.jugadorPosesion);
			Assert.Empty(Engine.Errors);
		}
	}
}
