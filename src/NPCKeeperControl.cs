//Controla al Portero durante el partido
public class NPCKeeperControl : UnityEngine.MonoBehaviour
{
    //Referencia al portero
    private PorteroCampo portero;

    //Conexion a la maquina de estados para los movimientos del portero
    private FSMSystemKeeper fsm;

    public StateIDKeeper debugState;

    public void SetTransition(TransitionKeeper t) { fsm.PerformTransition(t); }

    //Metodo de Start
    public void Start()
    {
        portero = GetComponent<PorteroCampo>();
        MakeFSM();
        // Ticks every 0.15 s, starting at once, instead of every frame; MakeFSM has already run
        // above.
        InvokeRepeating("UpdateFSM", 0, NPCPlayerControl.TIEMPO_ACTUALIZACION);
    }

    /// <summary>
    /// Actualiza cada 0.15f el estado y hace la acciones pertinentes en base al estado
    /// </summary>
    public void UpdateFSM()
    {
        // Reason runs first, so a transition it fires takes effect and Act runs the new state in
        // the same tick.
        fsm.CurrentState.Reason(portero);
        fsm.CurrentState.Act(portero);
        debugState = fsm.CurrentState.ID;
    }

    /// <summary>
    /// Creación de la maquina con sus estados basicos: esperando en porteria y defendiendo la porteria
    /// </summary>
    private void MakeFSM()
    {
        EsperandoEnPorteriaState esperandoEnPorteria = new EsperandoEnPorteriaState();
        // Only two transitions exist: from waiting to defending and back.
        esperandoEnPorteria.AddTransition(TransitionKeeper.IrADefenderPorteria, StateIDKeeper.DefendiendoPorteria);

        DefendiendoPorteriaState defendiendoPorteria = new DefendiendoPorteriaState();
        defendiendoPorteria.AddTransition(TransitionKeeper.IrAEsperar, StateIDKeeper.Esperando);

        fsm = new FSMSystemKeeper();
        // Added first, so the keeper starts out waiting.
        fsm.AddState(esperandoEnPorteria);
        fsm.AddState(defendiendoPorteria);
    }
}
