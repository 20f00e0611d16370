public class CorriendoAPorteriaState : FSMStatePlayer
{
    //El que lleva el balon corre hacia la porteria rival
    public CorriendoAPorteriaState()
    {
        stateID = StateIDPlayer.CorriendoAPorteria;
    }

    public override void Reason(JugadorCampo jugador)
    {
        NPCPlayerControl npc = jugador.gameObject.GetComponent<NPCPlayerControl>();

        if (SingletonGameLogic<GameLogic>.Instance.IsEsperando() || jugador.esperandoIndividualmente)
        {
            npc.SetTransition(TransitionPlayer.IrAEsperar);
        }
        //Ha perdido el balon: vuelve a su region
        else if (!jugador.tieneElBalon)
        {
            npc.SetTransition(TransitionPlayer.IrARegion);
        }
    }

    public override void Act(JugadorCampo jugador)
    {
        jugador.IrAPorteria();
    }
}
