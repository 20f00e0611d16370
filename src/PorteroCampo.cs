using UnityEngine;

/// <summary>
/// Goalkeeper marker. Everything but the goal defence comes from JugadorCampo; NPCKeeperControl
/// drives it.
/// </summary>
public class PorteroCampo : JugadorCampo
{
    /// <summary>
    /// Se coloca entre el balon y su porteria sin salir de su region (la 1 del Campo)
    /// </summary>
    public void DefenderPorteria()
    {
        // With the ball in its own hands (GameLogic lets play run while the user's keeper holds
        // it) there is nothing to defend.
        if (tieneElBalon)
        {
            return;
        }

        Vector2 posicionBalon = SingletonGameLogic<GameLogic>.Instance.jugadorPosesion.transform.position;
        // Its own goal: the left side defends the left goal, the opposite of IrAPorteria.
        Vector2 posPorteria = lado == Campo.LadoCampo.Izquierdo ? (Vector2)campoRadar.porteriaIzq.position : (Vector2)campoRadar.porteriaDcha.position;

        // The point of the goal-to-ball line nearest the centre of its zone, so the keeper slides
        // across the line of the shot as the ball moves; it is kept inside the zone (id 1 gives the
        // same zone for attack and defence).
        Vector2 objetivo = GameLogic.PuntoDeCorteEntreDosRectasPerpendiculares(posPorteria, posicionBalon, regionDefensa.center);
        objetivo.x = Mathf.Clamp(objetivo.x, regionDefensa.xMin, regionDefensa.xMax);
        objetivo.y = Mathf.Clamp(objetivo.y, regionDefensa.yMin, regionDefensa.yMax);

        MoverHacia(objetivo);
    }
}
