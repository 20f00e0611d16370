public class YendoARegionState : FSMStatePlayer
{
    //Va hacia el centro de su region actual (ataque o defensa segun la posesion)
    public YendoARegionState()
    {
        stateID = StateIDPlayer.YendoARegion;
    }

    public override void Reason(JugadorCampo jugador)
    {
        NPCPlayerControl npc = jugador.gameObject.GetComponent<NPCPlayerControl>();

        if (SingletonGameLogic<GameLogic>.Instance.IsEsperando() || jugador.esperandoIndividualmente)
        {
            npc.SetTransition(TransitionPlayer.IrAEsperar);
        }
        else if (jugador.tieneElBalon)
        {
            npc.SetTransition(TransitionPlayer.IrACorrerAPorteria);
        }
        //Ya en su region puede hacer otras acciones: moverse en ella si ataca su equipo, defender si no
        else if (jugador.EstaEnRegion())
        {
            if (jugador.EstaEnEquipoAtacante())
            {
                npc.SetTransition(TransitionPlayer.IrAMoverseEnRegion);
            }
            else
            {
                npc.SetTransition(TransitionPlayer.IrADefender);
            }
        }
    }

    public override void Act(JugadorCampo jugador)
    {
        jugador.MoverHacia(jugador.regionActual.center);
    }
}
