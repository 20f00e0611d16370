public class MoviendoseEnRegionState : FSMStatePlayer
{
    //Compañero del que lleva el balon: se mueve por su region de ataque
    public MoviendoseEnRegionState()
    {
        stateID = StateIDPlayer.MoviendoseEnRegion;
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
        // The zone changed (possession lost) or evading took the player out of it.
        else if (!jugador.EstaEnEquipoAtacante() || !jugador.regionActual.Contains(jugador.transform.position))
        {
            npc.SetTransition(TransitionPlayer.IrARegion);
        }
    }

    public override void Act(JugadorCampo jugador)
    {
        if (jugador.irAEsquivar)
        {
            // Keeps clear of the carrier, where the defenders are closing in, so it stays free for
            // a pass.
            jugador.MoversePeroEvitar(SingletonGameLogic<GameLogic>.Instance.jugadorPosesion.transform.position);
        }
        else
        {
            jugador.MoverseEnRegion();
        }
    }
}
