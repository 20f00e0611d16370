public class EsperandoState : FSMStatePlayer
{
    //Espera quieto mientras el partido esta en espera; al reanudarse sale segun su papel en la jugada
    public EsperandoState()
    {
        stateID = StateIDPlayer.Esperando;
    }

    public override void Reason(JugadorCampo jugador)
    {
        NPCPlayerControl npc = jugador.gameObject.GetComponent<NPCPlayerControl>();

        //Si le han regateado espera individualmente, aunque el partido siga en espera
        if (jugador.esperandoIndividualmente)
        {
            npc.SetTransition(TransitionPlayer.IrAEsperarIndividualmente);
        }
        else if (!SingletonGameLogic<GameLogic>.Instance.IsEsperando())
        {
            // Play resumes. If it resumes because the carrier went on without acting (continuar),
            // for this stretch of play defenders go straight at it and team-mates keep clear of it;
            // the next wait brings the player back here to decide again.
            jugador.irAAtacar = npc.continuar;
            jugador.irAEsquivar = npc.continuar;
            npc.continuar = false;

            //El que tiene el balon corre a porteria; los demas van antes a su region
            if (jugador.tieneElBalon)
            {
                npc.SetTransition(TransitionPlayer.IrACorrerAPorteria);
            }
            else
            {
                npc.SetTransition(TransitionPlayer.IrARegion);
            }
        }
    }

    public override void Act(JugadorCampo jugador)
    {
        // Nothing: the player stays where it is while the match waits.
    }
}
