public class EsperandoEnPorteriaState : FSMStateKeeper
{
    //Espera en la porteria a que se cumpla la proxima condición para defender
    public EsperandoEnPorteriaState()
    {
        stateID = StateIDKeeper.Esperando;
    }

    public override void Reason(PorteroCampo portero)
    {
        //Cuando el partido deja de estar en espera pasa a defender la porteria
        if (!SingletonGameLogic<GameLogic>.Instance.IsEsperando())
        {
            // Leaves as soon as the match stops waiting; Act does nothing, so the keeper stays
            // still until then.
            portero.gameObject.GetComponent<NPCKeeperControl>().SetTransition(TransitionKeeper.IrADefenderPorteria);
        }
    }

    public override void Act(PorteroCampo portero)
    {
    }
}
