//Controla a un jugador de campo durante el partido
public class NPCPlayerControl : UnityEngine.MonoBehaviour
{
    //Cada cuanto se actualiza la maquina de estados, en segundos
    public const float TIEMPO_ACTUALIZACION = 0.15f;

    //Referencia al jugador
    private JugadorCampo jugador;

    //Conexion a la maquina de estados para los movimientos del jugador
    private FSMSystemPlayer fsm;

    /// <summary>
    /// Set by GameLogic.NotificaJugadoresContinuar when play goes on without the carrier acting.
    /// EsperandoState reads and clears it when play resumes.
    /// </summary>
    public bool continuar;

    public StateIDPlayer debugState;

    public void SetTransition(TransitionPlayer t)
    {
        // estadoAnterior keeps the state being left, for debug.
        jugador.estadoAnterior = fsm.CurrentStateID;
        fsm.PerformTransition(t);
    }

    //Metodo de Start
    public void Start()
    {
        jugador = GetComponent<JugadorCampo>();
        MakeFSM();
        // Same rhythm as the keeper: one tick every TIEMPO_ACTUALIZACION seconds, starting at once.
        InvokeRepeating("UpdateFSM", 0, TIEMPO_ACTUALIZACION);
    }

    /// <summary>
    /// Actualiza cada 0.15f el estado y hace la acciones pertinentes en base al estado
    /// </summary>
    public void UpdateFSM()
    {
        // Reason runs first, so a transition it fires takes effect and Act runs the new state in
        // the same tick.
        fsm.CurrentState.Reason(jugador);
        fsm.CurrentState.Act(jugador);
        debugState = fsm.CurrentState.ID;
    }

    /// <summary>
    /// Creación de la maquina: esperar es el estado central; de él se sale segun el papel del jugador
    /// (con el balon, compañero o defensa) y a él se vuelve cuando el partido espera.
    /// </summary>
    private void MakeFSM()
    {
        EsperandoState esperando = new EsperandoState();
        esperando.AddTransition(TransitionPlayer.IrAEsperarIndividualmente, StateIDPlayer.EsperandoIndividualmente);
        esperando.AddTransition(TransitionPlayer.IrARegion, StateIDPlayer.YendoARegion);
        esperando.AddTransition(TransitionPlayer.IrACorrerAPorteria, StateIDPlayer.CorriendoAPorteria);

        EsperandoIndividualmenteState esperandoIndividualmente = new EsperandoIndividualmenteState();
        esperandoIndividualmente.AddTransition(TransitionPlayer.IrAEsperar, StateIDPlayer.Esperando);

        YendoARegionState yendoARegion = new YendoARegionState();
        yendoARegion.AddTransition(TransitionPlayer.IrAEsperar, StateIDPlayer.Esperando);
        yendoARegion.AddTransition(TransitionPlayer.IrAMoverseEnRegion, StateIDPlayer.MoviendoseEnRegion);
        yendoARegion.AddTransition(TransitionPlayer.IrADefender, StateIDPlayer.Defendiendo);
        yendoARegion.AddTransition(TransitionPlayer.IrACorrerAPorteria, StateIDPlayer.CorriendoAPorteria);

        MoviendoseEnRegionState moviendoseEnRegion = new MoviendoseEnRegionState();
        moviendoseEnRegion.AddTransition(TransitionPlayer.IrAEsperar, StateIDPlayer.Esperando);
        moviendoseEnRegion.AddTransition(TransitionPlayer.IrARegion, StateIDPlayer.YendoARegion);
        moviendoseEnRegion.AddTransition(TransitionPlayer.IrACorrerAPorteria, StateIDPlayer.CorriendoAPorteria);

        DefendiendoState defendiendo = new DefendiendoState();
        defendiendo.AddTransition(TransitionPlayer.IrAEsperar, StateIDPlayer.Esperando);
        defendiendo.AddTransition(TransitionPlayer.IrARegion, StateIDPlayer.YendoARegion);

        CorriendoAPorteriaState corriendoAPorteria = new CorriendoAPorteriaState();
        corriendoAPorteria.AddTransition(TransitionPlayer.IrAEsperar, StateIDPlayer.Esperando);
        corriendoAPorteria.AddTransition(TransitionPlayer.IrARegion, StateIDPlayer.YendoARegion);

        fsm = new FSMSystemPlayer();
        // Added first, so the player starts out waiting.
        fsm.AddState(esperando);
        fsm.AddState(esperandoIndividualmente);
        fsm.AddState(yendoARegion);
        fsm.AddState(moviendoseEnRegion);
        fsm.AddState(defendiendo);
        fsm.AddState(corriendoAPorteria);
    }
}
