public class EsperandoIndividualmenteState : FSMStatePlayer
{
    //Congelado tras un regate: no se mueve hasta que pasa TIEMPO_CONGELACION_REGATE con el partido en juego
    public EsperandoIndividualmenteState()
    {
        stateID = StateIDPlayer.EsperandoIndividualmente;
    }

    public override void Reason(JugadorCampo jugador)
    {
        if (jugador.tiempoCongelacionRegate >= JugadorCampo.TIEMPO_CONGELACION_REGATE)
        {
            // Thaws (collider and flag back) and goes back to waiting, which sends it on by its
            // role once the match is running.
            jugador.DescongelarsePorRegate();
            jugador.gameObject.GetComponent<NPCPlayerControl>().SetTransition(TransitionPlayer.IrAEsperar);
        }
    }

    public override void Act(JugadorCampo jugador)
    {
        // Only time with the match running counts; CongelarsePorRegate resets it to 0.
        if (!SingletonGameLogic<GameLogic>.Instance.IsEsperando())
        {
            jugador.tiempoCongelacionRegate += NPCPlayerControl.TIEMPO_ACTUALIZACION;
        }
    }
}
