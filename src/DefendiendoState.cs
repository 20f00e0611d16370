using UnityEngine;

public class DefendiendoState : FSMStatePlayer
{
    //Defensa: se cierra sobre el que lleva el balon cuando este entra en su region
    public DefendiendoState()
    {
        stateID = StateIDPlayer.Defendiendo;
    }

    public override void Reason(JugadorCampo jugador)
    {
        NPCPlayerControl npc = jugador.gameObject.GetComponent<NPCPlayerControl>();

        if (SingletonGameLogic<GameLogic>.Instance.IsEsperando() || jugador.esperandoIndividualmente)
        {
            npc.SetTransition(TransitionPlayer.IrAEsperar);
        }
        //Su equipo ha recuperado el balon: cambia a la region de ataque
        else if (jugador.EstaEnEquipoAtacante())
        {
            npc.SetTransition(TransitionPlayer.IrARegion);
        }
    }

    public override void Act(JugadorCampo jugador)
    {
        Vector2 posicionBalon = SingletonGameLogic<GameLogic>.Instance.jugadorPosesion.transform.position;

        // With irAAtacar it goes straight at a carrier inside its zone; otherwise it cuts the
        // carrier off inside its zone, or wanders there while the carrier is elsewhere.
        if (jugador.irAAtacar && jugador.regionActual.Contains(posicionBalon))
        {
            jugador.AtacarJugadorPosesion();
        }
        else
        {
            jugador.CortarAtacante(posicionBalon);
        }
    }
}
