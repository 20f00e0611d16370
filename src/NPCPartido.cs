/*
 * Runs the turn-based flow of a football match as a finite-state machine hosted on a Unity
 * component. Start builds seventeen nested state objects, declares which transitions each may
 * take, and then keeps a coroutine loop that waits for the current state's Reason coroutine, calls
 * Act, and repeats every 0.15 s. The states keep almost no data of their own; they read and write
 * the GameLogic.Instance singleton, which holds possession, pass target, opponents on the ball's
 * path, tackle queue, timers and animation notices. States move the match forward by queueing
 * clips on the animation manager and polling ConsumirAviso for the matching notice before calling
 * SetTransition. Team id 1 is handled as the human side and any other id as the computer side.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class NPCPartido : MonoBehaviour
{
    /// <summary>
    /// Built once in MakeFSM, so UpdateFSM and SetTransition need Start to have run first. Each
    /// state object lives for the whole match, so its fields keep their values between visits.
    /// </summary>
    protected FSMPartido fsm;

    /// <summary>
    /// Copied from the current state's ID after every cycle, so the Inspector shows which state the
    /// match is in.
    /// </summary>
    public StateIDPartido debugState;

    public NPCPartido()
    {
        
    }

    /// <summary>
    /// Every state calls this from its Reason coroutine. When Reason returns without calling it,
    /// the same state stays current and its Reason runs again on the next cycle.
    /// </summary>
    public void SetTransition(TransitionPartido t)
    {
        this.fsm.PerformTransition(t);
    }

    public void Start()
    {
        // The machine must exist before the loop starts, because UpdateFSM reads fsm.CurrentState
        // straight away.
        this.MakeFSM();
        StartCoroutine(this.UpdateFSM());
    }

    /// <summary>
    /// Each pass starts a fresh copy of itself and then ends, instead of looping, so there is only
    /// ever one pass chained to the next.
    /// </summary>
    public IEnumerator UpdateFSM()
    {
        // Reason runs as a nested coroutine, so a state that waits for animations or button
        // presses holds up the whole loop until it finishes.
        yield return StartCoroutine(this.fsm.CurrentState.Reason(this));
        // CurrentState is read again after Reason. If Reason switched states, Act and debugState
        // belong to the new state, not the one that reasoned.
        this.fsm.CurrentState.Act();
        this.debugState = fsm.CurrentState.ID;
        // Sets the polling rate. A Reason that sets no transition is tried again after this pause.
        yield return new WaitForSeconds(0.15f);
        StartCoroutine(this.UpdateFSM());
    }		

    void MakeFSM()
    {
        //---------------------STATES--------------------//
        E0Reposicionar  e0 = new E0Reposicionar();
        // Every AddTransition pairs a transition with its target state ID, and these lists are the
        // only exits declared for each state. For example, E11 can only pass (E3), and E16 is the
        // only state that leads back to repositioning (E0).
        e0.AddTransition(TransitionPartido.IrAE1Corriendo, StateIDPartido.E1JugadorCorriendo);

        // E1 is the hub: nearly every resolution ends back here with someone running with the
        // ball.
        E1JugadorCorriendo  e1 = new E1JugadorCorriendo();
        e1.AddTransition(TransitionPartido.IrAE2Acciones, StateIDPartido.E2AccionesSinEntrada);
        e1.AddTransition(TransitionPartido.IrAE12JugadorRecibeEntrada, StateIDPartido.E12JugadorRecibeEntrada);
        e1.AddTransition(TransitionPartido.IrAE13OponenteRecibeEntrada, StateIDPartido.E13OponenteRecibeEntrada);

        E2AccionesSinEntrada e2 = new E2AccionesSinEntrada();
        e2.AddTransition(TransitionPartido.IrAE3Pase, StateIDPartido.E3BalonViajandoPase);
        e2.AddTransition(TransitionPartido.IrAE1Corriendo, StateIDPartido.E1JugadorCorriendo);
        e2.AddTransition(TransitionPartido.IrAE4Chut, StateIDPartido.E4BalonViajandoChutar);

        // E3 and E5 form a loop. E3 sends the ball past each opponent on the pass path in turn,
        // and E5 removes the opponent if they fail to intercept.
        E3BalonViajandoPase e3 = new E3BalonViajandoPase();
        e3.AddTransition(TransitionPartido.IrAE5Interceptar, StateIDPartido.E5IntencionInterceptarPase);
        e3.AddTransition(TransitionPartido.IrAE6PaseExitoso, StateIDPartido.E6PaseExitoso);

        // E4 and E7 loop over the opponents on a shot's path in the same way as the pass pair.
        E4BalonViajandoChutar e4 = new E4BalonViajandoChutar();
        e4.AddTransition(TransitionPartido.IrAE7IntencionInterceptarChut, StateIDPartido.E7IntencionInterceptarChut);
        e4.AddTransition(TransitionPartido.IrAE8BalonLlegaAlPortero, StateIDPartido.E8BalonLlegaAlPortero);

        E5OponenteIntentandoInterceptar e5 = new E5OponenteIntentandoInterceptar();
        e5.AddTransition(TransitionPartido.IrAE1Corriendo, StateIDPartido.E1JugadorCorriendo);
        e5.AddTransition(TransitionPartido.IrAE3Pase, StateIDPartido.E3BalonViajandoPase);

        E6PaseExitoso e6 = new E6PaseExitoso();
        e6.AddTransition(TransitionPartido.IrAE1Corriendo, StateIDPartido.E1JugadorCorriendo);

        E7IntencionInterceptarChut e7 = new E7IntencionInterceptarChut();
        e7.AddTransition(TransitionPartido.IrAE1Corriendo, StateIDPartido.E1JugadorCorriendo);
        e7.AddTransition(TransitionPartido.IrAE4Chut, StateIDPartido.E4BalonViajandoChutar);

        E8BalonLlegaAlPortero e8 = new E8BalonLlegaAlPortero();
        e8.AddTransition(TransitionPartido.IrAE9PorteroAtaja, StateIDPartido.E9PorteroAtaja);
        e8.AddTransition(TransitionPartido.IrAE10PorteroDespeja, StateIDPartido.E10PorteroDespeja);

        E9PorteroAtaja e9 = new E9PorteroAtaja();
        e9.AddTransition(TransitionPartido.IrAE16GolMarcado, StateIDPartido.E16Gol);
        e9.AddTransition(TransitionPartido.IrAE11PorteroConBalon, StateIDPartido.E11PorteroConBalon);

        E10PorteroDespeja e10 = new E10PorteroDespeja();
        e10.AddTransition(TransitionPartido.IrAE16GolMarcado, StateIDPartido.E16Gol);
        e10.AddTransition(TransitionPartido.IrAE1Corriendo, StateIDPartido.E1JugadorCorriendo);

        E11PorteroConBalon e11 = new E11PorteroConBalon();
        e11.AddTransition(TransitionPartido.IrAE3Pase, StateIDPartido.E3BalonViajandoPase);

        E12JugadorRecibeEntrada e12 = new E12JugadorRecibeEntrada();
        e12.AddTransition(TransitionPartido.IrAE14CalcularEntrada, StateIDPartido.E14CalcularEntrada);

        E13OponenteRecibeEntrada e13 = new E13OponenteRecibeEntrada();
        e13.AddTransition(TransitionPartido.IrAE14CalcularEntrada, StateIDPartido.E14CalcularEntrada);
        e13.AddTransition(TransitionPartido.IrAE1Corriendo, StateIDPartido.E1JugadorCorriendo);

        // E14 and E15 loop through the queued tacklers one at a time until one of them wins the
        // ball or the queue is empty.
        E14CalcularEntrada e14 = new E14CalcularEntrada();
        e14.AddTransition(TransitionPartido.IrAE1Corriendo, StateIDPartido.E1JugadorCorriendo);
        e14.AddTransition(TransitionPartido.IrAE3Pase, StateIDPartido.E3BalonViajandoPase);
        e14.AddTransition(TransitionPartido.IrAE4Chut, StateIDPartido.E4BalonViajandoChutar);
        e14.AddTransition(TransitionPartido.IrAE15ResolverEntrada, StateIDPartido.E15ResolverEntrada);

        E15ResolverEntrada e15 = new E15ResolverEntrada();
        e15.AddTransition(TransitionPartido.IrAE1Corriendo, StateIDPartido.E1JugadorCorriendo);
        e15.AddTransition(TransitionPartido.IrAE14CalcularEntrada, StateIDPartido.E14CalcularEntrada);

        E16Gol e16 = new E16Gol();
        e16.AddTransition(TransitionPartido.IrAE0Reposicionar, StateIDPartido.E0Reposicionar);

        //---------------------STATES--------------------//

        this.fsm = new FSMPartido();
        //State 0
        this.fsm.AddState(e0);
        //State 1
        this.fsm.AddState(e1);
        //State 2
        this.fsm.AddState(e2);
        //State 3
        this.fsm.AddState(e3);
        //State 4
        this.fsm.AddState(e4);
        //State 5
        this.fsm.AddState(e5);
        //State 6
        this.fsm.AddState(e6);
        //State 7
        this.fsm.AddState(e7);
        //State 8
        this.fsm.AddState(e8);
        //State 9
        this.fsm.AddState(e9);
        //State 10
        this.fsm.AddState(e10);
        //State 11
        this.fsm.AddState(e11);
        //State 12
        this.fsm.AddState(e12);
        //State 13
        this.fsm.AddState(e13);
        //State 14
        this.fsm.AddState(e14);
        //State 15
        this.fsm.AddState(e15);
        //State 16
        this.fsm.AddState(e16);

    }		


    //---------------------------------------------------------------------------------//
    #region gameloop States Declarations

	// E0 Reposicionar
	private class E0Reposicionar : FSMStatePartido
	{
		/// <summary>
		/// Kickoff state: it scrolls the pitch, repositions both teams, waits for the human to
		/// press the kickoff button, and then hands over to running.
		/// </summary>
		public E0Reposicionar()
		{
			this.stateID = StateIDPartido.E0Reposicionar;
		}

		public override void InitState()
		{
			// Skills chosen in the last play are cleared so they cannot carry over into the new
			// kickoff.
			GameLogic.Instance.iaController.habilidadUsada = null;
			GameLogic.Instance.playerController.habilidadUsada = null;
			GameLogic.Instance.ResetAvisos();
			// Clears the flag here so that Reason only moves on after a fresh press of the kickoff
			// button.
			GameLogic.Instance.playerController.botonSacarPulsado = false;
		}

		public override IEnumerator Reason(NPCPartido npc)
		{
			// Yields once before touching the animation queue, so this state's first frame passes
			// before the queue is reset.
			yield return null;
			GameLogic.Instance.ResetAvisos();
			GameLogic.Instance.aniManager.ResetearCola();

			// A match time of zero marks the opening kickoff and gets the longer first-time
			// scroll. Either way, the loop below waits for the CampoScroll01 notice.
			if (GameLogic.Instance.tiempoPartido == 0)
			{
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.CampoScroll01PrimeraVez);
			}
			else
			{
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.CampoScroll01);
			}
			while(!GameLogic.Instance.ConsumirAviso(AnimationManager.AnimClip.CampoScroll01))
			{
				yield return new WaitForSeconds(0.1f);
			}
			// The clock is stopped while players are repositioned and the kickoff button is shown,
			// and it restarts only after Sacar.
			GameLogic.Instance.tiempoParado = true;
			GameLogic.Instance.ReposicionaJugadores();
			GameLogic.Instance.gui.ShowBotonSacar(true);

			while (!GameLogic.Instance.playerController.botonSacarPulsado)
			{
				yield return new WaitForSeconds(0.1f);
			}
			GameLogic.Instance.CambiarAudioAtaqueDefensa(GameLogic.Instance.jugadorPosesion, true);
			GameLogic.Instance.Sacar();
			GameLogic.Instance.tiempoParado = false;

			// The state is left only once the ball carrier's running clip has reported back, so E1
			// starts with the kickoff animation complete.
			while (!GameLogic.Instance.ConsumirAviso(AnimationManager.AnimClip.CorrerFrente))
			{
				yield return new WaitForSeconds(0.1f);
			}
			npc.SetTransition(TransitionPartido.IrAE1Corriendo);
			yield return null;
		}
	}

	// E1 JugadorCorriendo
	private class E1JugadorCorriendo : FSMStatePartido
	{
		/// <summary>
		/// Open-play state: it waits for the side with the ball to pick an action, or for a tackle
		/// to start.
		/// </summary>
		public E1JugadorCorriendo()
		{
			this.stateID = StateIDPartido.E1JugadorCorriendo;
		}

		public override void InitState()
		{

			GameLogic.Instance.iaController.habilidadUsada = null;
			GameLogic.Instance.playerController.habilidadUsada = null;
			// Undoes E2's highlighting: every user-team token has its scale tween rewound, turned
			// off and its scale forced back to 1.
			GameObject[] gos = GameObject.FindGameObjectsWithTag("equipousuario");

			for (int i = 0; i < gos.Length; i++)
			{
				gos[i].GetComponent<TweenScale>().ResetToBeginning();
				gos[i].GetComponent<TweenScale>().enabled = false;
				gos[i].transform.localScale = Vector3.one;
			}

			GameObject[] gos2 = GameObject.FindGameObjectsWithTag("equiporival");

			for (int i = 0; i < gos2.Length; i++)
			{
				// Restores full opacity to the rival tokens, which E2 dims to half.
				gos2[i].GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
			}

			GameLogic.Instance.oponenteActual = null;
			GameLogic.Instance.oponentesEnTrayectoriaPase.Clear();
			GameLogic.Instance.SetEsperando(false);
			GameLogic.Instance.gui.ShowPanelRadar();
			GameLogic.Instance.tiempoParado = false;

			//pensamientos
			if (GameLogic.Instance.idEquipoPosesion != 1)
			{
				GameLogic.Instance.iaController.puedePensar = true;
			}

			// The actions button appears only when the human side has the ball.
			GameLogic.Instance.gui.ShowBotonAcciones(GameLogic.Instance.idEquipoPosesion == 1);
		}

		/// <summary>
		/// The branches are checked in order and the first match wins, so a human press of the
		/// actions button takes priority over a pending tackle. If none matches, no transition is
		/// set and the check repeats on the next cycle.
		/// </summary>
		public override IEnumerator Reason(NPCPartido npc)
		{
			if (GameLogic.Instance.idEquipoPosesion != 1 && GameLogic.Instance.iaController.tieneAccionPensada)// es ia y ha pensado
			{
				npc.SetTransition(TransitionPartido.IrAE2Acciones);
			}
			else if (GameLogic.Instance.idEquipoPosesion == 1 && GameLogic.Instance.playerController.botonAccionesPulsado) // es player y ha pulsado boton de acciones
			{
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.EsperandoAtacantesQuietos, GameLogic.Instance.jugadorPosesion);
				npc.SetTransition(TransitionPartido.IrAE2Acciones);
			}
			else if (GameLogic.Instance.idEquipoPosesion == 1 && GameLogic.Instance.isEntrada )// hay entrada y somos ataque
			{
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.EsperandoAtacantesQuietos, GameLogic.Instance.jugadorPosesion);
				npc.SetTransition(TransitionPartido.IrAE12JugadorRecibeEntrada);
			}
			else if (GameLogic.Instance.idEquipoPosesion != 1 && GameLogic.Instance.isEntrada && GameLogic.Instance.jugadorPosesion.listaJugadoresQueEntran.Count > 0) //hay entrada y somos defensa
			{ 
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.EsperandoAtacantesQuietos, GameLogic.Instance.jugadorPosesion);
				npc.SetTransition(TransitionPartido.IrAE13OponenteRecibeEntrada);
			}
			yield return null;
		}

		/// <summary>
		/// Stops computer planning and clears pending notices, so nothing from open play leaks into
		/// the next state.
		/// </summary>
		public override void LeaveState()
		{
			GameLogic.Instance.iaController.puedePensar = false;
			GameLogic.Instance.ResetAvisos();
		}
	}

	// E2 Acciones
	private class E2AccionesSinEntrada : FSMStatePartido
	{
		/// <summary>
		/// Action state without a tackle: the carrier passes, shoots or, for the human, resumes
		/// running.
		/// </summary>
		public E2AccionesSinEntrada()
		{
			this.stateID = StateIDPartido.E2AccionesSinEntrada;
		}

		public override void InitState()
		{
			if (GameLogic.Instance.idEquipoPosesion == 1) // PLAYER
			{
				GameLogic.Instance.gui.ShowPanelAcciones(GUIIngameLogic.ModoPanelAcciones.ElegirAccion);

			}
			GameObject[] gos = GameObject.FindGameObjectsWithTag("equipousuario");

			// Only user-team tokens whose sprite is not the ball start pulsing, which marks the
			// players that can be chosen.
			for (int i = 0; i < gos.Length; i++)
			{
                if(gos[i].GetComponent<UISprite>().spriteName != "ball")
                {
                    gos[i].GetComponent<TweenScale>().enabled = true;
                }				
			}

			GameObject[] gos2 = GameObject.FindGameObjectsWithTag("equiporival");

			for (int i = 0; i < gos2.Length; i++)
			{
				gos2[i].GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 0.5f);
			}

			// The clock stands still while an action is chosen. LeaveState starts it again on any
			// exit.
			GameLogic.Instance.SetEsperando(true);
			GameLogic.Instance.tiempoParado = true;
			GameLogic.Instance.jugadorObjetivoPase = null;
		}

		public override void LeaveState()
		{
			GameLogic.Instance.tiempoParado = false;
		}

		public override IEnumerator Reason(NPCPartido npc)
		{
			GameLogic.Instance.gui.ConfiguraPanelPasar();

			//IA
			if (GameLogic.Instance.idEquipoPosesion != 1) // COMPUTER
			{
				PlayerController.TiposAccion accionPensada = GameLogic.Instance.iaController.accion;
				Habilidad habilidad = GameLogic.Instance.iaController.habilidadUsada;
				if (accionPensada == PlayerController.TiposAccion.Pasar)
				{
					// Picks the nearest eligible team-mate as the receiver. With no receiver
					// found, the computer gives up the pass and carries on running (the else
					// branch).
					JugadorCampo jugadorPasar = GameLogic.Instance.CalculaJugadorMasCercano(GameLogic.Instance.jugadorPosesion, true);
					if (jugadorPasar)
					{
						GameLogic.Instance.jugadorPosesion.GastaEnergia(5, null);
						GameLogic.Instance.jugadorObjetivoPase = jugadorPasar;
						// The opponents found between passer and receiver are what E3 works
						// through, one by one.
						GameLogic.Instance.oponentesEnTrayectoriaPase = GameLogic.Instance.CalcularOponentesEnTrayectoria(GameLogic.Instance.jugadorPosesion, GameLogic.Instance.jugadorObjetivoPase);
						GameLogic.Instance.gui.ShowPanelComentarista();
						GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.PaseLargo, GameLogic.Instance.jugadorPosesion, -1, null, habilidad);
						// The ball-travel clip is queued only when someone may intercept it. A
						// clear path goes straight to E6, which queues its own travel clip.
						if (GameLogic.Instance.oponentesEnTrayectoriaPase.Count > 0)
						{
							GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.BalonViajando01);
						}
						npc.SetTransition(TransitionPartido.IrAE3Pase);
					}
					else
					{
						GameLogic.Instance.NotificaJugadoresContinuar();
						npc.SetTransition(TransitionPartido.IrAE1Corriendo);
					}
				}
				else if (accionPensada == PlayerController.TiposAccion.Chutar)
				{
					// A shot queues three clips in order (strike, foot close-up, after-shot) and
					// costs 10 energy, twice a pass. The path is measured to the goalkeeper being
					// shot at.
					GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.ChutarFrente, GameLogic.Instance.jugadorPosesion, -1, null, habilidad);

					GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.ChutePie, GameLogic.Instance.jugadorPosesion, -1, null, habilidad);
					GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.DisparoDespues, GameLogic.Instance.jugadorPosesion);
					GameLogic.Instance.jugadorPosesion.GastaEnergia(10, null);
					GameLogic.Instance.oponentesEnTrayectoriaPase = GameLogic.Instance.CalcularOponentesEnTrayectoria(GameLogic.Instance.jugadorPosesion, GameLogic.Instance.porteroAChutar);
					GameLogic.Instance.gui.ShowPanelComentarista();
					npc.SetTransition(TransitionPartido.IrAE4Chut);
				}

			}
			//PLAYER
			else if (GameLogic.Instance.idEquipoPosesion == 1 && GameLogic.Instance.playerController.botonAccionPulsado)
			{
				Habilidad habilidad = GameLogic.Instance.playerController.habilidadUsada;
				switch (GameLogic.Instance.playerController.tipoAccion)
				{
					case PlayerController.TiposAccion.Pasar:
						// Energy is charged only when a receiver has been chosen. A skill replaces
						// the flat cost with its own energy value: for example, a skill with
						// energia 8 costs 8 instead of 5. The trajectory and transition below
						// still run without a receiver.
						if (GameLogic.Instance.jugadorObjetivoPase)
						{
							if (habilidad != null)
							{
								GameLogic.Instance.jugadorPosesion.GastaEnergia(habilidad.energia, null);
							}
							else
							{
								GameLogic.Instance.jugadorPosesion.GastaEnergia(5, null);
							}
						}
						GameLogic.Instance.oponentesEnTrayectoriaPase = GameLogic.Instance.CalcularOponentesEnTrayectoria(GameLogic.Instance.jugadorPosesion, GameLogic.Instance.jugadorObjetivoPase);
						GameLogic.Instance.gui.ShowPanelComentarista();

						GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.PaseLargo, GameLogic.Instance.jugadorPosesion, -1, null, habilidad);
						if (GameLogic.Instance.oponentesEnTrayectoriaPase.Count > 0)
						{
							GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.BalonViajando01);
						}
						npc.SetTransition(TransitionPartido.IrAE3Pase);
						break;
					case PlayerController.TiposAccion.Chutar:
						GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.ChutarFrente, GameLogic.Instance.jugadorPosesion, -1, null, habilidad);

						GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.ChutePie, GameLogic.Instance.jugadorPosesion, -1, null, habilidad);
						GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.DisparoDespues, GameLogic.Instance.jugadorPosesion);
						GameLogic.Instance.jugadorPosesion.GastaEnergia(10, null);
						GameLogic.Instance.oponentesEnTrayectoriaPase = GameLogic.Instance.CalcularOponentesEnTrayectoria(GameLogic.Instance.jugadorPosesion, GameLogic.Instance.porteroAChutar);
						GameLogic.Instance.gui.ShowPanelComentarista();

						npc.SetTransition(TransitionPartido.IrAE4Chut);
						break;
					// Any other selected action leaves the state unchanged, and the button is
					// checked again next cycle.
					default:
						break;
				}
			}
			else if (GameLogic.Instance.idEquipoPosesion == 1 && GameLogic.Instance.playerController.botonContinuarPulsado) // HA PULSADO EL BOTON CONTINUAR
			{
				// The continue button sends the human carrier back to running without using the
				// ball.
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.CorrerFrente, GameLogic.Instance.jugadorPosesion);

				npc.SetTransition(TransitionPartido.IrAE1Corriendo);
			}

			yield return null;
		}
	}

	// E3 Pase
	private class E3BalonViajandoPase : FSMStatePartido
	{
		/// <summary>
		/// Pass in flight: it sends the ball past the next opponent on the path, or completes the
		/// pass when none is left.
		/// </summary>
		public E3BalonViajandoPase()
		{
			this.stateID = StateIDPartido.E3BalonViajandoPase;
		}

		public override void InitState()
		{
			// Clears the pulsing and scale on the user team and the dimming on the rivals left
			// from choosing an action, so every token looks normal while the ball travels.
			GameObject[] gos = GameObject.FindGameObjectsWithTag("equipousuario");
			for (int i = 0; i < gos.Length; i++)
			{
				gos[i].GetComponent<TweenScale>().ResetToBeginning();
				gos[i].GetComponent<TweenScale>().enabled = false;
				gos[i].transform.localScale = Vector3.one;
			}

			GameObject[] gos2 = GameObject.FindGameObjectsWithTag("equiporival");

			for (int i = 0; i < gos2.Length; i++)
			{
				gos2[i].transform.localScale = Vector3.one;
				gos2[i].GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
			}

		}

		public override IEnumerator Reason(NPCPartido npc)
		{
			// Always takes the head of the list. E5 removes a failed interceptor, so coming back
			// here moves on to the next one. For example, with opponents A and B, the order is E3
			// to E5 with A, back to E3, then E5 with B, and finally E6 if B fails too.
			if (GameLogic.Instance.oponentesEnTrayectoriaPase.Count > 0)
			{
				GameLogic.Instance.oponenteActual = GameLogic.Instance.oponentesEnTrayectoriaPase[0].GetComponent<JugadorCampo>();
				npc.SetTransition(TransitionPartido.IrAE5Interceptar);
			}
			else
			{
				npc.SetTransition(TransitionPartido.IrAE6PaseExitoso);
			}
			yield return null;
		}

		public override void LeaveState()
		{
			// Every exit from the pass-flight state checks for the end of the half.
			GameLogic.Instance.CompruebaFinParte();
		}
	}

	// E4 Chut
	private class E4BalonViajandoChutar : FSMStatePartido
	{
		/// <summary>
		/// Shot in flight: it works like the pass state, but ends at the goalkeeper (E8) instead of
		/// a receiver.
		/// </summary>
		public E4BalonViajandoChutar()
		{
			this.stateID = StateIDPartido.E4BalonViajandoChutar;
		}

		public override void InitState()
		{
		}

		public override IEnumerator Reason(NPCPartido npc)
		{
			if (GameLogic.Instance.oponentesEnTrayectoriaPase.Count > 0)
			{
				// The head of the list is the next opponent who may block the shot. E7 removes
				// them if they fail.
				GameLogic.Instance.oponenteActual = GameLogic.Instance.oponentesEnTrayectoriaPase[0].GetComponent<JugadorCampo>();
				npc.SetTransition(TransitionPartido.IrAE7IntencionInterceptarChut);
			}
			else
			{
				npc.SetTransition(TransitionPartido.IrAE8BalonLlegaAlPortero);
			}
			yield return null;
		}
	}

	// E5 Intentar Interceptar
	private class E5OponenteIntentandoInterceptar : FSMStatePartido
	{
		/// <summary>
		/// Outcome of the interception roll made once in InitState, and read by Reason.
		/// </summary>
		bool haInterceptado;
		public E5OponenteIntentandoInterceptar()
		{
			this.stateID = StateIDPartido.E5IntencionInterceptarPase;
		}

		public override void InitState()
		{
			// The interception is rolled with the skill of the side with the ball.
			Habilidad habilidadUsada = GameLogic.Instance.idEquipoPosesion == 1 ? GameLogic.Instance.playerController.habilidadUsada : GameLogic.Instance.iaController.habilidadUsada;
			GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.InterceptarSueloIntencion, GameLogic.Instance.oponenteActual);
			// The roll uses the passer, the intended receiver and the opponent being tested.
			haInterceptado = GameLogic.Instance.InterceptaBalon(
				GameLogic.Instance.jugadorPosesion, GameLogic.Instance.jugadorObjetivoPase, GameLogic.Instance.oponenteActual, habilidadUsada);
		}

		public override IEnumerator Reason(NPCPartido npc)
		{
			if (haInterceptado)
			{
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.TransicionResolucion);
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.InterceptarSueloResolucionSi, GameLogic.Instance.oponenteActual);
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.CorrerFrente, GameLogic.Instance.oponenteActual);

				// Possession changes hands only after the interceptor's running clip has reported
				// back, so the animations play with the old possession still set.
				while (!GameLogic.Instance.ConsumirAviso(AnimationManager.AnimClip.CorrerFrente))
				{
					yield return new WaitForSeconds(0.1f);
				}
				GameLogic.Instance.ResetAvisos();
				GameLogic.Instance.CambiarAudioAtaqueDefensa(GameLogic.Instance.oponenteActual, false);
				GameLogic.Instance.jugadorPosesion = GameLogic.Instance.oponenteActual;
				npc.SetTransition(TransitionPartido.IrAE1Corriendo);
			}
			else
			{
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.InterceptarSueloResolucionNo, GameLogic.Instance.oponenteActual);
				// The failed opponent is removed before returning to E3, which is what stops the
				// same opponent from being tested again.
				GameLogic.Instance.oponentesEnTrayectoriaPase.Remove(GameLogic.Instance.oponenteActual.transform);
				npc.SetTransition(TransitionPartido.IrAE3Pase);
			}
			yield return null;
		}
	}

	// E6 Pase Exito
	private class E6PaseExitoso : FSMStatePartido
	{
		/// <summary>
		/// Completed pass: the ball reaches the receiver, who then starts running.
		/// </summary>
		public E6PaseExitoso()
		{
			this.stateID = StateIDPartido.E6PaseExitoso;
		}

		public override void InitState()
		{
			// Three clips in order: the ball travels from the passer, the target receives it, then
			// the target runs.
			GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.BalonViajando01, GameLogic.Instance.jugadorPosesion);
			GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.RecibirPase, GameLogic.Instance.jugadorObjetivoPase);
			GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.CorrerFrente, GameLogic.Instance.jugadorObjetivoPase);
		}

		/// <summary>
		/// Possession and the attack/defence audio switch to the receiver only on leaving, after
		/// the receive-and-run animations have finished.
		/// </summary>
		public override void LeaveState()
		{
			GameLogic.Instance.CambiarAudioAtaqueDefensa(GameLogic.Instance.jugadorObjetivoPase, false);
			GameLogic.Instance.jugadorPosesion = GameLogic.Instance.jugadorObjetivoPase;
		}

		public override IEnumerator Reason(NPCPartido npc)
		{
			// Waits for the receiver's running clip, which InitState queued last.
			while (!GameLogic.Instance.ConsumirAviso(AnimationManager.AnimClip.CorrerFrente))
			{
				yield return new WaitForSeconds(0.1f);
			}
			GameLogic.Instance.ResetAvisos();
			npc.SetTransition(TransitionPartido.IrAE1Corriendo);
		}
	}

	// E7 Intencion Interceptar Chut
	private class E7IntencionInterceptarChut : FSMStatePartido
	{
		/// <summary>
		/// Result of the shot-block roll, made once in InitState against the goalkeeper as the
		/// shot's target.
		/// </summary>
		bool haInterceptado;
		public E7IntencionInterceptarChut()
		{
			this.stateID = StateIDPartido.E7IntencionInterceptarChut;
		}

		public override void InitState()
		{
			Habilidad habilidadUsada = GameLogic.Instance.idEquipoPosesion == 1 ? GameLogic.Instance.playerController.habilidadUsada : GameLogic.Instance.iaController.habilidadUsada;
			GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.InterceptarSueloIntencion, GameLogic.Instance.oponenteActual);
			haInterceptado = GameLogic.Instance.InterceptaBalon(
				GameLogic.Instance.jugadorPosesion, GameLogic.Instance.porteroAChutar, GameLogic.Instance.oponenteActual, habilidadUsada);
		}

		public override IEnumerator Reason(NPCPartido npc)
		{
			if (haInterceptado)
			{
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.TransicionResolucion);
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.InterceptarSueloResolucionSi, GameLogic.Instance.oponenteActual);
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.CorrerFrente, GameLogic.Instance.oponenteActual);

				
				while (!GameLogic.Instance.ConsumirAviso(AnimationManager.AnimClip.CorrerFrente))
				{
					yield return new WaitForSeconds(0.1f);
				}

				// The end of the half is checked before possession changes. If it turns out to be
				// half-time (esDescanso), no transition is requested here.
				GameLogic.Instance.CompruebaFinParte();
				GameLogic.Instance.ResetAvisos();
				GameLogic.Instance.CambiarAudioAtaqueDefensa(GameLogic.Instance.oponenteActual, false);


				GameLogic.Instance.jugadorPosesion = GameLogic.Instance.oponenteActual;
				if (!GameLogic.Instance.esDescanso)
				{
					npc.SetTransition(TransitionPartido.IrAE1Corriendo);
				}
			}
			else
			{
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.InterceptarSueloResolucionNo, GameLogic.Instance.oponenteActual);
				// As in E5, the failed blocker leaves the list so that E4 moves on to the next one
				// or reaches the goalkeeper.
				GameLogic.Instance.oponentesEnTrayectoriaPase.Remove(GameLogic.Instance.oponenteActual.transform);
				npc.SetTransition(TransitionPartido.IrAE4Chut);
			}
			yield return null;
		}
	}
	// E8 Balon llega

	private class E8BalonLlegaAlPortero : FSMStatePartido
	{
		/// <summary>
		/// The goalkeeper's choice, kept in a field so the switch in Reason can read it after
		/// either branch sets it.
		/// </summary>
		public PlayerController.TiposAccion accionPortero;
		public E8BalonLlegaAlPortero()
		{
			this.stateID = StateIDPartido.E8BalonLlegaAlPortero;
		}

		public override void InitState()
		{
			// The travel clip uses the skill of the side with the ball, which is the shooter's.
			Habilidad habilidadUsada = GameLogic.Instance.idEquipoPosesion == 1 ? GameLogic.Instance.playerController.habilidadUsada : GameLogic.Instance.iaController.habilidadUsada;
			GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.BalonViajando02, GameLogic.Instance.jugadorPosesion, -1, null, habilidadUsada);
		}

		/// <summary>
		/// Restarts the clock that the human branch of Reason stops, and brings back the commentary
		/// panel.
		/// </summary>
		public override void LeaveState()
		{
			GameLogic.Instance.tiempoParado = false;
			GameLogic.Instance.gui.ShowPanelComentarista();
		}

		public override IEnumerator Reason(NPCPartido partido)
		{
			// A goalkeeper from team 1 is controlled by the human: the state waits for the
			// keeper's idle clip, shows the defending panel, stops the clock and waits for the
			// action button.
			if (GameLogic.Instance.porteroAChutar.datos.idEquipo == 1)
			{
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.PorteroQuieto, GameLogic.Instance.porteroAChutar);
				GameLogic.Instance.gui.RefreshDatosTarjetaJugador(GameLogic.Instance.porteroAChutar);
				while (!GameLogic.Instance.ConsumirAviso(AnimationManager.AnimClip.PorteroQuieto))
				{
					yield return new WaitForSeconds(0.1f);
				}
				GameLogic.Instance.gui.ShowPanelAcciones(GUIIngameLogic.ModoPanelAcciones.PorteroDefendiendo);
				GameLogic.Instance.tiempoParado = true;
				while (!GameLogic.Instance.playerController.botonAccionPulsado)
				{
					yield return new WaitForSeconds(0.1f);
				}
				accionPortero = GameLogic.Instance.playerController.tipoAccion;
			}
			else
			{
				// A computer goalkeeper chooses at once, without any wait.
				accionPortero = GameLogic.Instance.iaController.EligeAtajarODespejar(GameLogic.Instance.porteroAChutar);
			}

			// Only catch and clear lead anywhere. Any other selected action sets no transition, so
			// Reason runs again on the next cycle.
			switch (accionPortero)
			{
				case PlayerController.TiposAccion.PorteroAtajar:
					partido.SetTransition(TransitionPartido.IrAE9PorteroAtaja);
					break;
				case PlayerController.TiposAccion.PorteroDespejar:
					partido.SetTransition(TransitionPartido.IrAE10PorteroDespeja);
					break;
				default:
					break;
			}
		}
	}

	// E9 Portero ataja
	private class E9PorteroAtaja : FSMStatePartido
	{
		/// <summary>
		/// Result of the catch roll made in InitState.
		/// </summary>
		bool porteroAtaja;
		/// <summary>
		/// Kept in a field because Reason plays the resolution clip with the same skill as the
		/// attempt.
		/// </summary>
		Habilidad habilidadUsada;
		public E9PorteroAtaja()
		{
			this.stateID = StateIDPartido.E9PorteroAtaja;
		}

		public override void InitState()
		{
			// Uses the skill of the side without the ball, which is the side defending the shot.
			habilidadUsada = GameLogic.Instance.idEquipoPosesion != 1 ? GameLogic.Instance.playerController.habilidadUsada : GameLogic.Instance.iaController.habilidadUsada;
			// Set by a successful clear in E10. The next save attempt then opens with the
			// goalkeeper's feet close-up.
			if (GameLogic.Instance.porteroensuelo)
			{
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.CloseUpPorteroPies, GameLogic.Instance.porteroAChutar);
			}
			GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.PorteroAtrapaIntencion, GameLogic.Instance.porteroAChutar, -1, null, habilidadUsada);
			// The catch costs the goalkeeper 5 energy, and the skill is passed along with the
			// cost.
			GameLogic.Instance.porteroAChutar.GastaEnergia(5, habilidadUsada);
			porteroAtaja = GameLogic.Instance.ConsigueAtajar(GameLogic.Instance.porteroAChutar, GameLogic.Instance.jugadorPosesion, PlayerController.TiposAccion.PorteroAtajar);
		}

		public override IEnumerator Reason(NPCPartido partido)
		{
			if (porteroAtaja)
			{
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.TransicionResolucion);

				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.PorteroSiAtrapa, GameLogic.Instance.porteroAChutar, -1, null, habilidadUsada);
				partido.SetTransition(TransitionPartido.IrAE11PorteroConBalon);

			}
			else
			{
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.PorteroNoAtrapa, GameLogic.Instance.porteroAChutar, -1, null, habilidadUsada);
				partido.SetTransition(TransitionPartido.IrAE16GolMarcado);
			}
			// Cleared whatever the result, so the close-up only follows the clear that immediately
			// came before.
			GameLogic.Instance.setPorteroensuelo(false);
			yield return null;
		}
	}

	// E10 Portero Despeja
	private class E10PorteroDespeja : FSMStatePartido
	{
		/// <summary>
		/// Result of the clear roll made in InitState. ConsigueAtajar is called with the clear
		/// action instead of the catch action.
		/// </summary>
		bool porteroDespeja;
		public E10PorteroDespeja()
		{
			this.stateID = StateIDPartido.E10PorteroDespeja;
		}

		public override void InitState()
		{
			if (GameLogic.Instance.porteroensuelo)
			{
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.CloseUpPorteroPies, GameLogic.Instance.porteroAChutar);
			}
			GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.PorteroDespejaIntencion, GameLogic.Instance.porteroAChutar);
			// The 5 energy is charged to the player with the ball, not to the goalkeeper as it is
			// in E9.
			GameLogic.Instance.jugadorPosesion.GastaEnergia(5, null);
			porteroDespeja = GameLogic.Instance.ConsigueAtajar(GameLogic.Instance.porteroAChutar, GameLogic.Instance.jugadorPosesion, PlayerController.TiposAccion.PorteroDespejar);
		}

		public override IEnumerator Reason(NPCPartido partido)
		{
			if (porteroDespeja)
			{
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.TransicionResolucion);
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.PorteroDespejaSi, GameLogic.Instance.porteroAChutar);
				// Sets the flag that adds the feet close-up before the next save attempt in E9 or
				// E10.
				GameLogic.Instance.setPorteroensuelo(true);
				while (!GameLogic.Instance.ConsumirAviso(AnimationManager.AnimClip.PorteroDespejaSi))
				{
					yield return new WaitForSeconds(0.1f);
				}
				GameLogic.Instance.ResetAvisos();

				// The cleared ball goes to whoever CalculaJugadorMasCercano returns for the
				// goalkeeper with the flag false, and that player takes possession.
				JugadorCampo jugadorMasCercano = GameLogic.Instance.CalculaJugadorMasCercano(GameLogic.Instance.porteroAChutar, false);

				GameLogic.Instance.CambiarAudioAtaqueDefensa(jugadorMasCercano, false);
				GameLogic.Instance.jugadorPosesion = jugadorMasCercano;
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.RecibirPase, GameLogic.Instance.jugadorPosesion);
				// At half-time the running clip and its wait are skipped, and no transition is
				// requested below.
				if (!GameLogic.Instance.esDescanso)
				{
					GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.CorrerFrente, GameLogic.Instance.jugadorPosesion);
					while (!GameLogic.Instance.ConsumirAviso(AnimationManager.AnimClip.CorrerFrente))
					{
						yield return new WaitForSeconds(0.1f);
					}
				}
				
				GameLogic.Instance.CompruebaFinParte();
				if (!GameLogic.Instance.esDescanso)
				{
					partido.SetTransition(TransitionPartido.IrAE1Corriendo);
				}
			}
			else
			{
				// A failed clear counts as a goal and also resets the close-up flag.
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.PorteroDespejaNo, GameLogic.Instance.porteroAChutar);
				GameLogic.Instance.setPorteroensuelo(false);
				partido.SetTransition(TransitionPartido.IrAE16GolMarcado);
			}
			yield return null;
		}
	}

	// E11 Portero Con la Pelota
	private class E11PorteroConBalon : FSMStatePartido
	{
		/// <summary>
		/// Goalkeeper holding the ball: the match pauses until the goalkeeper passes, which is the
		/// only exit this state declares.
		/// </summary>
		public E11PorteroConBalon()
		{
			this.stateID = StateIDPartido.E11PorteroConBalon;
		}

		public override void InitState()
		{
			// Set while the goalkeeper holds the ball and cleared in LeaveState.
			GameLogic.Instance.latieneportero = true;

			GameLogic.Instance.iaController.habilidadUsada = null;
			GameLogic.Instance.playerController.habilidadUsada = null;

			// Possession moves to the goalkeeper who caught the shot, and any opponents left on
			// the old path are cleared.
			GameLogic.Instance.jugadorPosesion = GameLogic.Instance.porteroAChutar;
			GameLogic.Instance.oponentesEnTrayectoriaPase.Clear();
			GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.PorteroQuietoConPelota, GameLogic.Instance.jugadorPosesion);


			//---GUI STUFF
			GameLogic.Instance.gui.RefreshDatosTarjetaJugador(GameLogic.Instance.jugadorPosesion);
			GameLogic.Instance.gui.ShowBotonAcciones(GameLogic.Instance.idEquipoPosesion == 1);
			// The special-skill and back buttons are hidden while the goalkeeper has the ball.
			// LeaveState shows the back button again.
			NGUITools.SetActive(GameLogic.Instance.gui.btEspecial1.gameObject, false);
			NGUITools.SetActive(GameLogic.Instance.gui.btEspecial2.gameObject, false);
			NGUITools.SetActive(GameLogic.Instance.gui.btAtras.gameObject, false);

		}

		public override void LeaveState()
		{
			GameLogic.Instance.latieneportero = false;
            GameLogic.Instance.tiempoParado = false;
			GameLogic.Instance.gui.ShowPanelComentarista();
			//--- GUI STUFF
			NGUITools.SetActive(GameLogic.Instance.gui.btAtras.gameObject, true);
			GameLogic.Instance.CompruebaFinParte();
		}

		public override IEnumerator Reason(NPCPartido partido)
		{
			// Waits for the goalkeeper's idle notice before choosing a pass.
			while (!GameLogic.Instance.ConsumirAviso(AnimationManager.AnimClip.PorteroQuieto))
			{
				yield return new WaitForSeconds(0.1f);
			}

			GameLogic.Instance.ResetAvisos();
			
			GameLogic.Instance.CambiarAudioAtaqueDefensa(GameLogic.Instance.jugadorPosesion, true);
            

			GameLogic.Instance.tiempoParado = true;
            // The human needs two presses: the actions button opens the pass panel with Pasar
            // forced as the action, then the action button confirms the receiver. The panel is
            // reconfigured every 0.1 s until then.
            bool sacaJugador = GameLogic.Instance.idEquipoPosesion == 1;
			if (sacaJugador)
			{
				GameLogic.Instance.SetEsperando(false);
				GameLogic.Instance.gui.ShowPanelRadar();
				while (!GameLogic.Instance.playerController.botonAccionesPulsado)
				{
					yield return new WaitForSeconds(0.1f);
				}
				GameLogic.Instance.SetEsperando(true);
				GameLogic.Instance.gui.ShowPanelPasar();
				GameLogic.Instance.playerController.tipoAccion = PlayerController.TiposAccion.Pasar;
                GameLogic.Instance.gui.MoverCampoA(GameLogic.Instance.gui.campoPasar);
				while (!GameLogic.Instance.playerController.botonAccionPulsado)
				{
					GameLogic.Instance.gui.ConfiguraPanelPasar();
					yield return new WaitForSeconds(0.1f);
				}
            }
            else
			{
				// The computer goalkeeper passes to the nearest eligible team-mate after a fixed 2
				// s pause.
				GameLogic.Instance.SetEsperando(true);
				GameLogic.Instance.jugadorObjetivoPase = GameLogic.Instance.CalculaJugadorMasCercano(GameLogic.Instance.jugadorPosesion, true);
				yield return new WaitForSeconds(2f);
			}

			// From here the goal-kick is treated like any other pass: the opponents on its path
			// are worked through in E3.
			GameLogic.Instance.oponentesEnTrayectoriaPase = GameLogic.Instance.CalcularOponentesEnTrayectoria(GameLogic.Instance.jugadorPosesion, GameLogic.Instance.jugadorObjetivoPase);
			GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.PasePortero, GameLogic.Instance.jugadorPosesion);
			if (GameLogic.Instance.oponentesEnTrayectoriaPase.Count > 0)
			{
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.BalonViajando01);
			}
			partido.SetTransition(TransitionPartido.IrAE3Pase);
			yield return null;
		}

	}

	// E12 Entra alguien y posee el balon y es ataque
	private class E12JugadorRecibeEntrada : FSMStatePartido
	{
		/// <summary>
		/// The human side has the ball and computer players are coming in to tackle. Their choices
		/// are all made here, and the human's choice is then awaited.
		/// </summary>
		public E12JugadorRecibeEntrada()
		{
			this.stateID = StateIDPartido.E12JugadorRecibeEntrada;
		}

		public override void InitState()
		{
			// The tackler count goes with both waiting clips, so the animation can show that many
			// incoming players.
			GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.EsperandoEntranAtacantes, GameLogic.Instance.jugadorPosesion, GameLogic.Instance.jugadorPosesion.listaJugadoresQueEntran.Count);
            GameLogic.Instance.gui.ShowBotonAcciones(false);
            GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.EsperandoAtacantesQuietos, GameLogic.Instance.jugadorPosesion, GameLogic.Instance.jugadorPosesion.listaJugadoresQueEntran.Count);
			GameLogic.Instance.tiempoParado = true;
			GameLogic.Instance.SetEsperando(true);
			PlayerController.TiposAccion tipoAccion = PlayerController.TiposAccion.PorteroAtajar;

			// Each incoming player gets the computer's choice, and one tuple is added to the
			// tackle queue for each, in list order. Any choice other than Entrada is stored as
			// Aguantar.
			foreach (Transform t in GameLogic.Instance.jugadorPosesion.listaJugadoresQueEntran)
			{
				JugadorCampo j = t.GetComponent<JugadorCampo>();
				tipoAccion = GameLogic.Instance.iaController.EligeAguantarOEntrar(j);
				// Read straight after each player's choice, so every tuple holds the skill the
				// computer had set at that moment.
				Habilidad habilidad = GameLogic.Instance.iaController.habilidadUsada;
				if (tipoAccion == PlayerController.TiposAccion.Entrada)
				{
					GameLogic.Instance.oponentesQueEntran.Add(Tuple.New(j, PlayerController.TiposAccion.Entrada, habilidad));
				}
				else
				{
					GameLogic.Instance.oponentesQueEntran.Add(Tuple.New(j, PlayerController.TiposAccion.Aguantar, habilidad));
				}
			}
			GameLogic.Instance.jugadorObjetivoPase = null;
		}

		public override void LeaveState()
		{
			GameLogic.Instance.gui.ShowPanelComentarista();

			GameLogic.Instance.tiempoParado = false;
			GameLogic.Instance.CompruebaFinParte();
		}

		public override IEnumerator Reason(NPCPartido partido)
		{

			// The human's action panel only opens once the incoming players have stopped moving.
			while (!GameLogic.Instance.ConsumirAviso(AnimationManager.AnimClip.EsperandoAtacantesQuietos))
			{
				yield return new WaitForSeconds(0.1f);
			}

			GameLogic.Instance.gui.ShowPanelAcciones(GUIIngameLogic.ModoPanelAcciones.EntradaAtaque);

			//--- GUI STUFF
			while (!GameLogic.Instance.playerController.botonAccionPulsado)
			{
				GameLogic.Instance.gui.ConfiguraPanelPasar();

				yield return new WaitForSeconds(0.1f);
			}

			// The human's choice stays on the player controller, and E14 reads it once the tackle
			// queue is empty.
			partido.SetTransition(TransitionPartido.IrAE14CalcularEntrada);
			yield return null;
		}
	}

	// E13 Entra alguien y posee el balon y es defensa
	private class E13OponenteRecibeEntrada : FSMStatePartido
	{
		private string[] habs;

		/// <summary>
		/// The computer side has the ball and human players are coming in. The computer's action is
		/// fixed in InitState, then the human decides for each defender in turn.
		/// </summary>
		public E13OponenteRecibeEntrada()
		{
			this.stateID = StateIDPartido.E13OponenteRecibeEntrada;
		}

		public override void InitState()
		{
			GameLogic.Instance.SetEsperando(true);
			GameLogic.Instance.tiempoParado = true;
			GameLogic.Instance.aniManager.EncolarAnimacion(
				AnimationManager.AnimClip.EsperandoEntranAtacantes, 
				GameLogic.Instance.jugadorPosesion, 
				GameLogic.Instance.jugadorPosesion.listaJugadoresQueEntran.Count);

			GameLogic.Instance.aniManager.EncolarAnimacion(
				AnimationManager.AnimClip.EsperandoAtacantesQuietos, 
				GameLogic.Instance.jugadorPosesion, 
				GameLogic.Instance.jugadorPosesion.listaJugadoresQueEntran.Count);

			GameLogic.Instance.gui.ShowPanelAcciones(GUIIngameLogic.ModoPanelAcciones.EntradaDefensa);

			// The carrier's choice is stored in iaController.accion. E14 carries it out after
			// every tackle has been resolved.
			PlayerController.TiposAccion accion = GameLogic.Instance.iaController.EligeChutarPasarORegatear(GameLogic.Instance.jugadorPosesion);

			if (accion == PlayerController.TiposAccion.Pasar)
			{
				JugadorCampo jugadorPasar = GameLogic.Instance.CalculaJugadorMasCercano(GameLogic.Instance.jugadorPosesion, true);
				GameLogic.Instance.jugadorObjetivoPase = jugadorPasar;
				// With no team-mate to receive it, the carrier dribbles instead (E2 keeps running).
				if (!jugadorPasar) accion = PlayerController.TiposAccion.Regatear;
			}
			GameLogic.Instance.iaController.accion = accion;
		}

		public override void LeaveState()
		{
			GameLogic.Instance.tiempoParado = false;
			GameLogic.Instance.CompruebaFinParte();
		}

		public override IEnumerator Reason(NPCPartido partido)
		{
			PlayerController.TiposAccion tipoAccion = PlayerController.TiposAccion.PorteroAtajar;
			// An empty list of incoming players means no tackle happens: players are told to
			// continue and play goes back to E1.
			if (GameLogic.Instance.jugadorPosesion.listaJugadoresQueEntran.Count > 0)
			{
				for (int i = 0; i < GameLogic.Instance.jugadorPosesion.listaJugadoresQueEntran.Count; i++)
				{
					Transform t = GameLogic.Instance.jugadorPosesion.listaJugadoresQueEntran[i];
					JugadorCampo j = t.GetComponent<JugadorCampo>();
					GameLogic.Instance.gui.RefreshDatosTarjetaJugador(j);

					NGUITools.SetActive(GameLogic.Instance.gui.btEspecial1.gameObject, false);
					NGUITools.SetActive(GameLogic.Instance.gui.btEspecial2.gameObject, false);
					// The defender awaiting a choice blinks, toggling every 0.2 s, until the
					// action button is pressed. defensasEntrada needs at least as many entries as
					// there are incoming players.
					while (!GameLogic.Instance.playerController.botonAccionPulsado)
					{
						GameLogic.Instance.aniManager.defensasEntrada[i].SetActive(!GameLogic.Instance.aniManager.defensasEntrada[i].activeSelf);
						yield return new WaitForSeconds(0.2f);
					}
					// Left visible once the choice is made, so it does not stop in the hidden
					// phase of the blink.
					GameLogic.Instance.aniManager.defensasEntrada[i].SetActive(true);

					tipoAccion = GameLogic.Instance.playerController.tipoAccion;

					Habilidad habilidad = GameLogic.Instance.playerController.habilidadUsada;

					// As in E12, any choice other than Entrada is queued as Aguantar, together
					// with the human's current skill.
					if(tipoAccion == PlayerController.TiposAccion.Entrada)
					{
						GameLogic.Instance.oponentesQueEntran.Add(Tuple.New(j, PlayerController.TiposAccion.Entrada, habilidad));
					}
					else
					{
						GameLogic.Instance.oponentesQueEntran.Add(Tuple.New(j, PlayerController.TiposAccion.Aguantar, habilidad));
					}
				}

				partido.SetTransition(TransitionPartido.IrAE14CalcularEntrada);
				GameLogic.Instance.gui.ShowPanelComentarista();
			}
			else
			{
				GameLogic.Instance.NotificaJugadoresContinuar();
				partido.SetTransition(TransitionPartido.IrAE1Corriendo);
			}
			yield return null;
		}
	}

	// E14 Todos han elegido accion individual. Calcular
	private class E14CalcularEntrada : FSMStatePartido
	{
		/// <summary>
		/// Skill of the player at the head of the tackle queue.
		/// </summary>
		private Habilidad habilidadJugadorQueEntra;
		/// <summary>
		/// Kept across visits: when the queue is empty, InitState does not update it, so Reason
		/// charges energy against the skill from the last tackler that was dequeued.
		/// </summary>
		private Habilidad habilidadJugadorEntrado;
		bool hayOponentes = false;

		public E14CalcularEntrada()
		{
			this.stateID = StateIDPartido.E14CalcularEntrada;
		}

		public override void InitState()
		{
            // Reads the head of the queue without removing it. Reason removes the entry once it
            // has sent play to E15.
            if(GameLogic.Instance.oponentesQueEntran.Count > 0)
            {
                bool sacaJugador = GameLogic.Instance.idEquipoPosesion == 1;
                hayOponentes = true;
                GameLogic.Instance.oponenteActual = GameLogic.Instance.oponentesQueEntran[0].First;
                GameLogic.Instance.accionActual = GameLogic.Instance.oponentesQueEntran[0].Second;
                habilidadJugadorQueEntra = GameLogic.Instance.oponentesQueEntran[0].Third;
                // The skill for the player being tackled depends on the tackler's team: a team-1
                // tackler's own skill is used, otherwise the computer's current skill is used.
                habilidadJugadorEntrado = GameLogic.Instance.oponenteActual.datos.idEquipo == 1 ? habilidadJugadorQueEntra : GameLogic.Instance.iaController.habilidadUsada;

                if(!sacaJugador)
                {
                    GameLogic.Instance.playerController.habilidadUsada = habilidadJugadorEntrado;
                }
                
            }
            else
            {
                hayOponentes = false;
            }
		}

		public override IEnumerator Reason(NPCPartido partido)
		{
            // An empty queue means every tackler has been beaten, so the carrier now carries out
            // the action chosen in E12 or E13: the human's tipoAccion or the computer's accion.
            if (GameLogic.Instance.oponentesQueEntran.Count == 0)
            {
                
                bool tieneJugadorPosesion = GameLogic.Instance.idEquipoPosesion == 1;
                PlayerController.TiposAccion accionPosesion = tieneJugadorPosesion ? GameLogic.Instance.playerController.tipoAccion : GameLogic.Instance.iaController.accion;

				foreach (Transform t in GameLogic.Instance.jugadorPosesion.listaJugadoresQueEntran)
				{
					// Incoming players who are not waiting individually freeze, as if the carrier
					// had dribbled past them.
					if (!t.GetComponent<JugadorCampo>().esperandoIndividualmente)
					{

						t.GetComponent<JugadorCampo>().CongelarsePorRegate();
					}
				}

                switch (accionPosesion)
				{
					case PlayerController.TiposAccion.Regatear:
                        
                        // A dribble and a pass each cost 5 energy and a shot costs 10, always
                        // charged with the skill held in habilidadJugadorEntrado.
                        GameLogic.Instance.jugadorPosesion.GastaEnergia(5, habilidadJugadorEntrado);
						GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.CorrerFrente, GameLogic.Instance.jugadorPosesion);
						while (!GameLogic.Instance.ConsumirAviso(AnimationManager.AnimClip.CorrerFrente))
						{
							yield return new WaitForSeconds(0.1f);
						}
						partido.SetTransition(TransitionPartido.IrAE1Corriendo);
						break;
					case PlayerController.TiposAccion.Pasar:

                        GameLogic.Instance.jugadorPosesion.GastaEnergia(5, habilidadJugadorEntrado);
                        GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.PaseLargo, GameLogic.Instance.jugadorPosesion, -1, null, GameLogic.Instance.playerController.habilidadUsada);
						GameLogic.Instance.oponentesEnTrayectoriaPase = GameLogic.Instance.CalcularOponentesEnTrayectoria(GameLogic.Instance.jugadorPosesion, GameLogic.Instance.jugadorObjetivoPase);
						if (GameLogic.Instance.oponentesEnTrayectoriaPase.Count > 0)
						{
							GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.BalonViajando01);
						}
						partido.SetTransition(TransitionPartido.IrAE3Pase);
						break;
					case PlayerController.TiposAccion.Chutar:

                        var habilidadUsada = GameLogic.Instance.playerController.habilidadUsada;

                        GameLogic.Instance.jugadorPosesion.GastaEnergia(10, habilidadJugadorEntrado);
						        GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.ChutarFrente, GameLogic.Instance.jugadorPosesion, -1, null, habilidadUsada);

						        GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.ChutePie, GameLogic.Instance.jugadorPosesion, -1, null, habilidadUsada);
                        
						        GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.DisparoDespues, GameLogic.Instance.jugadorPosesion);

						        GameLogic.Instance.oponentesEnTrayectoriaPase = GameLogic.Instance.CalcularOponentesEnTrayectoria(GameLogic.Instance.jugadorPosesion, GameLogic.Instance.porteroAChutar);
						        partido.SetTransition(TransitionPartido.IrAE4Chut);
						break;
					// An action outside these three sets no transition, so the empty-queue branch
					// runs again on the next cycle.
					default:
						break;
				}
                GameLogic.Instance.jugadorPosesion = GameLogic.Instance.jugadorPosesion;
			}
			else
			{
				// Moves to E15, which reads the tackler and action stored in InitState, then
				// removes that entry. For example, with tacklers A and B queued and the carrier
				// beating both, the order is E14 to E15 with A, E14 to E15 with B, then E14 with
				// an empty queue and the chosen action.
				partido.SetTransition(TransitionPartido.IrAE15ResolverEntrada);
				GameLogic.Instance.oponentesQueEntran.Remove(GameLogic.Instance.oponentesQueEntran[0]);
			}

			yield return null;
		}
	}

	// E15 Se resuelve la entrada
	private class E15ResolverEntrada : FSMStatePartido
	{
		/// <summary>
		/// True when the tackler wins the ball, set by the resolution roll in InitState.
		/// </summary>
		bool exitoRival;
		private PlayerController.TiposAccion tipoAccion;

		public E15ResolverEntrada()
		{
			this.stateID = StateIDPartido.E15ResolverEntrada;
		}

		/// <summary>
		/// A tackle (Entrada) costs the tackler 5 energy and is set against the carrier's dribble.
		/// Any other queued action is resolved as holding off (Aguantar) without an energy cost.
		/// </summary>
		public override void InitState()
		{
			tipoAccion = GameLogic.Instance.accionActual;
			Habilidad habilidadUsada = GameLogic.Instance.idEquipoPosesion != 1 ? GameLogic.Instance.playerController.habilidadUsada : GameLogic.Instance.iaController.habilidadUsada;
			if (tipoAccion == PlayerController.TiposAccion.Entrada)
			{
				// The defending side's skill is applied only when its atributo is "entrada".
				// Otherwise the clip plays with no skill.
				Habilidad h = habilidadUsada != null && habilidadUsada.atributo == "entrada" ? habilidadUsada : null;
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.EntradaSueloIntencion, GameLogic.Instance.oponenteActual, -1, null, h);
				GameLogic.Instance.oponenteActual.GastaEnergia(5, null);
				exitoRival = GameLogic.Instance.ResolverRegateVsEntrada(GameLogic.Instance.jugadorPosesion, GameLogic.Instance.oponenteActual);
			}
			else
			{
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.Aguantar, GameLogic.Instance.oponenteActual);
				exitoRival = GameLogic.Instance.ResolverRegateVsAguantar(GameLogic.Instance.jugadorPosesion, GameLogic.Instance.oponenteActual);
			}
		}

		public override IEnumerator Reason(NPCPartido partido)
		{
			// The tackler wins: the carrier freezes, the resolution clip (plus the ground-tackle
			// clip for Entrada) plays out, possession moves to the tackler, and the rest of the
			// tackle queue is discarded.
			if (exitoRival)
			{
				GameLogic.Instance.gui.ShowPanelComentarista();
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.TransicionResolucion);
				GameLogic.Instance.jugadorPosesion.CongelarsePorRegate();

				GameLogic.Instance.ResetAvisos();

				while (!GameLogic.Instance.ConsumirAviso(AnimationManager.AnimClip.TransicionResolucion))
				{
					yield return new WaitForSeconds(0.1f);
				}
				if (tipoAccion == PlayerController.TiposAccion.Entrada)
				{
					GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.EntradaSueloResolucion, GameLogic.Instance.oponenteActual);

					while (!GameLogic.Instance.ConsumirAviso(AnimationManager.AnimClip.EntradaSueloResolucion))
					{
						yield return new WaitForSeconds(0.1f);
					}
				}
				GameLogic.Instance.ResetAvisos();

				GameLogic.Instance.CambiarAudioAtaqueDefensa(GameLogic.Instance.oponenteActual, false);
				GameLogic.Instance.jugadorPosesion = GameLogic.Instance.oponenteActual;
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.CorrerFrente, GameLogic.Instance.jugadorPosesion);
				while (!GameLogic.Instance.ConsumirAviso(AnimationManager.AnimClip.CorrerFrente))
				{
					yield return new WaitForSeconds(0.1f);
				}

				// Clearing the queue here means later tacklers are never resolved once one of them
				// has won the ball.
				GameLogic.Instance.oponentesQueEntran.Clear();
				partido.SetTransition(TransitionPartido.IrAE1Corriendo);
			}
			else
			{
				// The carrier beats this tackler: the attacking side's skill shows on the dribble
				// only if its atributo is "regate", the tackler freezes, and E14 moves on to the
				// next queued tackler.
				Habilidad habilidadPosesion = GameLogic.Instance.idEquipoPosesion == 1 ? GameLogic.Instance.playerController.habilidadUsada : GameLogic.Instance.iaController.habilidadUsada;
				Habilidad h = habilidadPosesion != null && habilidadPosesion.atributo == "regate" ? habilidadPosesion : null;
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.Regatear, GameLogic.Instance.jugadorPosesion, -1, null, h);
				GameLogic.Instance.oponenteActual.CongelarsePorRegate();
				partido.SetTransition(TransitionPartido.IrAE14CalcularEntrada);
			}

			yield return null;
		}
	}

	// E16 Gol
	private class E16Gol : FSMStatePartido
	{
		/// <summary>
		/// Captured on entry, because Reason later changes possession to the side restarting play.
		/// </summary>
		bool esGolJugador;

		public E16Gol()
		{
			this.stateID = StateIDPartido.E16Gol;
		}
		
		public override void InitState()
		{
			GameLogic.Instance.esGol = true;
			// A value in [-1, 1) picks between the two net close-ups with about even odds. The
			// rompered flag overrides both with the torn-net clip.
			float rand = UnityEngine.Random.Range(-1f, 1f);

            if(GameLogic.Instance.rompered)
            {
                GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.CloseUpPelotaRedRompe, GameLogic.Instance.jugadorPosesion);
            }
			else if (rand < 0f)
			{
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.CloseUpPelotaRed01, GameLogic.Instance.jugadorPosesion);
			}
			else
			{
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.CloseUpPelotaRed02, GameLogic.Instance.jugadorPosesion);
			}

			esGolJugador = GameLogic.Instance.idEquipoPosesion == 1;
		}

		public override void LeaveState()
		{
			GameLogic.Instance.gui.ShowPanelComentarista();
		}

		public override IEnumerator Reason(NPCPartido partido)
		{
			GameLogic.Instance.ResetAvisos();
			if (esGolJugador)
			{
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.MarcarGol);
				while(!GameLogic.Instance.ConsumirAviso(AnimationManager.AnimClip.MarcarGol))
				{
					yield return new WaitForSeconds(0.1f);
				}
				// The score only goes up after the celebration clip has reported back.
				GameLogic.Instance.golesJugador++;
			}
			else
			{
				GameLogic.Instance.aniManager.EncolarAnimacion(AnimationManager.AnimClip.MeMarcan);
				while (!GameLogic.Instance.ConsumirAviso(AnimationManager.AnimClip.MeMarcan))
				{
					yield return new WaitForSeconds(0.1f);
				}
				GameLogic.Instance.golesCPU++;
			}

			GameLogic.Instance.ResetAvisos();

			GameLogic.Instance.guiHeader.ActualizarMarcador();
			// The side that conceded restarts play: after a goal by the human side, the computer
			// team kicks off.
			List<JugadorCampo> equipoQueSaca = esGolJugador ? GameLogic.Instance.jugadoresEquipoCPU : GameLogic.Instance.jugadoresEquipoJugador;

			foreach(JugadorCampo j in equipoQueSaca)
			{
				// The first player on the restarting team with numerocampo 11 takes possession. If
				// there is none, possession stays as it was.
				if(j.datos.numerocampo == 11)
				{
					GameLogic.Instance.jugadorPosesion = j;
					break;
				}
			}

			GameLogic.Instance.ReposicionaJugadores();

			GameLogic.Instance.CompruebaFinParte();
			// Every goal leads back to kickoff in E0, which shows the pitch again and waits for
			// the kickoff button.
			partido.SetTransition(TransitionPartido.IrAE0Reposicionar);
			yield return null;
		}
	}
	#endregion
}
