public class DefendiendoPorteriaState : FSMStateKeeper
{
    public DefendiendoPorteriaState()
    {
        stateID = StateIDKeeper.DefendiendoPorteria;
    }

    public override void Reason(PorteroCampo portero)
    {
        //Si en un determinado punto del partido no se cumple el estado volvera a su posicion inicial en la porteria "esperar"
        if (SingletonGameLogic<GameLogic>.Instance.IsEsperando())
        {
            // Goes back to waiting while the match is waiting. NPCKeeperControl must sit on the
            // keeper's own object.
            portero.gameObject.GetComponent<NPCKeeperControl>().SetTransition(TransitionKeeper.IrAEsperar);
        }
    }

    public override void Act(PorteroCampo portero)
    {
        // Runs on every 0.15 s tick while defending.
        portero.DefenderPorteria();
    }
}
