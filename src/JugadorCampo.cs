using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Field player. Holds its attack and defence zones, the rivals it senses for tackles, its frozen
/// state after a dribble and its energy spending. Positions are in field units, where one step is a
/// few thousandths.
/// </summary>
public class JugadorCampo : MonoBehaviour {

    //
    //  ATRIBUTOS
    //

    //Distancia a la que el jugador lotero se considera dentro de su "region" y puede hacer otras acciones
    private const float DISTANCIA_PARA_CONSIDERAR_CENTRO_REGION = 0.03f;   
    //Se podria hacer publico, pero es facil calcularlo en funcion de la region y no es di particular interes para modificar por lo que no es NECESARIO
    private const float WIDTH_HEIGHT_REGION_AUXILIAR = 0.09f;           

    //La duracion de la congelacion del jugador despues de un regate        //Para el panel de habilidades
    public const float TIEMPO_CONGELACION_REGATE = 4.5f;

    private const float TIEMPO_ACTUALIZAR_ENTRADAS = 0.1f;
    /// <summary>
    /// A tackle starts only when a listed rival is closer than this; it is smaller than the 0.068
    /// ring used to gather the tacklers.
    /// </summary>
    private const float DISTANCIA_PARA_CONSIDERAR_ENTRADA = 0.04f;
    private const float LIMITE_NO_ENTRADA_TUTORIAL = 0.08f;


    //Informacion sobre el jugador (para mostrar en la ficha, probablemente)
    public Jugador datos;
    //Vectores que indican la posicion a la que va un jugador nada mas sacar de centro o pitido inicial
    public Vector2 posicionInicial;
    //Vector de zona donde debe estar un jugador de manera individual
    public Rect regionAtaque, regionDefensa;        //Publico solo para debug
    //Referencia al campo del radar, desde donde decidimos las áreas y respectivas posiciones
    public Campo campoRadar;
    //Para debug
    public bool drawRegionActual;

    //Atributos auxiliares
    public Campo.LadoCampo lado;
    //Debug de la posicion de la porteria activa
    private Vector2 porteriaDebug;
    //Para debug
    public float tiempoCongelacionRegate;
    public StateIDPlayer estadoAnterior;

    //Esto es solo auxiliar para 8 y 11 para que nunca puedan acceder a los extremos de su region, mantener fijo en 0.045f
    private Rect regionAux;

    //Este bool se puede consultar (ES PUBLICO) y es para indicar que ha regateado y se espera individualmente hasta que pasen 4.5 segundos reanudando el partido
    [HideInInspector]
    public bool esperandoIndividualmente = false;

    /// <summary>
    /// Direction kept between calls of MoverseEnRegion; it starts at zero and each axis becomes -1,
    /// 0 or 1 when it is rolled again.
    /// </summary>
    private Vector2 desplazamiento;


    //Control CLAVE de lista de jugadores que se me acercan
    public ListaJugadoresCercanos listaJugadoresCercanos;
    //Lista donde guardo los jugadores que me quieren entrar o me estan entrando
    public ListaJugadoresCercanos listaJugadoresQueEntran;
    //Si posiblemente se lance directamente a interceptar al rival
    public bool irAAtacar = false;
    public bool irAEsquivar = false;

    //
    //  PROPIEDADES
    //

    public Rect regionActual
    {
        get
        {
            // Which team has possession picks the zone, so every player on a team switches zone
            // the moment possession changes.
            return EstaEnEquipoAtacante() ? regionAtaque : regionDefensa;
        }
    }

    public bool tieneElBalon
    {
        // Compared by reference, so it is false while nobody has the ball.
        get { return SingletonGameLogic<GameLogic>.Instance.jugadorPosesion == this; }
    }


    /// <summary>
    /// Base step per movement call in field units; bonusVelocidad adds up to the same amount again.
    /// </summary>
    private const float VELOCIDAD_MOVIMIENTO = 0.0045f;
    private const float VALOR_MAXIMO_ATRIBUTOS = 999;

	public float bonusVelocidad
	{
		get
		{
			// Scales the speed attribute into 0..VELOCIDAD_MOVIMIENTO, e.g. valorvelocidad 500
			// gives 500 * 0.0045 / 999 ≈ 0.00225, so a full step of about 0.00675.
			return datos.valorvelocidad * VELOCIDAD_MOVIMIENTO / VALOR_MAXIMO_ATRIBUTOS;
		}
	}

    //
    //  METODOS
    //

    void Awake()
    {
        // Built in Awake so both lists exist before any trigger callback uses them.
        listaJugadoresCercanos = new ListaJugadoresCercanos(this);
        listaJugadoresQueEntran = new ListaJugadoresCercanos(this);
    }

    /// <summary>
    /// Si el jugador esta cerca del centro de su region actual
    /// </summary>
    public bool EstaEnRegion()
    {
        // Only closeness to the centre counts: a player elsewhere inside the zone is still
        // reported as outside it.
        return Vector2.Distance(regionActual.center, transform.position) < DISTANCIA_PARA_CONSIDERAR_CENTRO_REGION;
    }

    /// <summary>
    /// Si el jugador pertenece al equipo atacante en ese momento (está en poder del balon)
    /// </summary>
    public bool EstaEnEquipoAtacante()
    {
        // Needs a player in possession, since jugadorPosesion is dereferenced here.
        return SingletonGameLogic<GameLogic>.Instance.jugadorPosesion.datos.idEquipo == datos.idEquipo;
    }
    

    /// <summary>
    /// Call again whenever the side changes. The start point and both zones come from numerocampo
    /// and the side, and campoRadar is fetched on first use.
    /// </summary>
    public void ActualizaRegiones(Campo.LadoCampo ladoCamp)
    {
        lado = ladoCamp;

        if (campoRadar == null)
        {
            InitializeCampo();
        }

        posicionInicial = campoRadar.GetPosicionInicial(datos.numerocampo, ladoCamp);
        regionAtaque = campoRadar.GetRegionAtaque(datos.numerocampo, ladoCamp);
        regionDefensa = campoRadar.GetRegionDefensa(datos.numerocampo, ladoCamp);
    }

    private void InitializeCampo()
    {
        campoRadar = SingletonGameLogic<GameLogic>.Instance.campoRadar.GetComponent<Campo>();
    }

    /// <summary>
    /// Mueve al jugador hacia el objetivo segun su velocidad
    /// </summary>
    public void MoverHacia(Vector2 objetivo)
    {
        Vector2 posicionActual = transform.position;
        Vector2 vectorHaciaObjetivo = objetivo - posicionActual;
        // ClampMagnitude caps the step at the speed but keeps shorter vectors, so the player stops
        // right on the target instead of passing it.
        Vector2 desplazamiento = Vector2.ClampMagnitude(vectorHaciaObjetivo, VELOCIDAD_MOVIMIENTO+bonusVelocidad);
        Vector2 proximaPos = (Vector2)transform.position + desplazamiento;
        transform.position = proximaPos;
    }


    /// <summary>
    /// Si el objetivo esta lejos se mueve en su region, si esta cerca se aleja de el
    /// </summary>
    public void MoversePeroEvitar(Vector2 objetivo)
    {
        Vector2 posicionActual = transform.position;

        float distancia = Vector2.Distance(posicionActual, objetivo);

        // Farther than 0.08 the target is ignored and the player wanders its zone; closer, it
        // moves straight away from it.
        if (distancia > 0.08f)
        {
            MoverseEnRegion();
        }
        else
        {
            Evitar(objetivo);
        }
    }

    /// <summary>
    /// Aleja al jugador del objetivo segun su velocidad
    /// </summary>
    public void Evitar(Vector2 objetivo)
    {
        Vector2 posicionActual = transform.position;
        // If the player stands exactly on the target this vector is zero and it does not move.
        Vector2 vectorDeHuida = posicionActual - objetivo;
        Vector2 desplazamiento = Vector2.ClampMagnitude(vectorDeHuida, VELOCIDAD_MOVIMIENTO + bonusVelocidad);
        Vector2 proximaPos = (Vector2)transform.position + desplazamiento;
        transform.position = proximaPos;
    }


    public void AtacarJugadorPosesion()
    {
        // Needs a player in possession.
        MoverHacia(SingletonGameLogic<GameLogic>.Instance.jugadorPosesion.transform.position);
    }



    public void IrAPorteria()
    {
        Vector2 desplazamiento = Vector2.one;

        // The right side runs at the left goal and the left side at the right goal.
        Vector2 posPorteria = lado == Campo.LadoCampo.Derecho ? (Vector2)campoRadar.porteriaIzq.position : (Vector2)campoRadar.porteriaDcha.position;

        // Numbers 2, 5, 6 and 9 take an angled run; every other number runs straight at the goal.
        if (datos.numerocampo != 2 && datos.numerocampo != 5 && datos.numerocampo != 6 && datos.numerocampo != 9)
        {
            desplazamiento = Vector2.ClampMagnitude(posPorteria - (Vector2)transform.position, VELOCIDAD_MOVIMIENTO + bonusVelocidad);
        }
        else
        {
            float distancia = Vector2.Distance(posPorteria, transform.position);

            if (lado == Campo.LadoCampo.Derecho)
            {
                if (distancia >= 0.16f && transform.position.x > posPorteria.x)
                {
                    // From 0.16 or farther it aims one unit left of the goal on x, so the run
                    // comes in at an angle; closer than that, or once past the goal line, it
                    // heads straight for the goal.
                    desplazamiento = Vector2.ClampMagnitude(posPorteria - new Vector2(1, 0) - (Vector2)transform.position, VELOCIDAD_MOVIMIENTO + bonusVelocidad);
                }
                else
                {
                    //seguimos corriendo hacia la porteria
                    desplazamiento = Vector2.ClampMagnitude(posPorteria - (Vector2)transform.position, VELOCIDAD_MOVIMIENTO + bonusVelocidad);
                }
            }
            else
            {
                //movimiento distinto al del lado derecho
                if (distancia >= 0.16f && transform.position.x < posPorteria.x)
                {
                    // Mirror of the right side: it aims one unit right of the goal on x.
                    desplazamiento = Vector2.ClampMagnitude(posPorteria + new Vector2(1, 0) - (Vector2)transform.position, VELOCIDAD_MOVIMIENTO + bonusVelocidad);
                }
                else  //corre directamente a la porteria
                {
                    desplazamiento = Vector2.ClampMagnitude(posPorteria - (Vector2)transform.position, VELOCIDAD_MOVIMIENTO + bonusVelocidad);
                }
            }
        }

        Vector2 proximaPos = (Vector2)transform.position + desplazamiento;
        transform.position = proximaPos;
    }


    /// <summary>
    /// En la colision con otro jugador del equipo rival "lo guarda en su lista"
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        // Only the ball carrier tracks rivals; every other player ignores triggers.
        if (tieneElBalon)
        {
            JugadorCampo jugAux = other.GetComponent<JugadorCampo>();
            if (jugAux != null)
            {
                if (jugAux.datos.idEquipo != datos.idEquipo)
                {
                    // Only players of the other team are added.
                    listaJugadoresCercanos.Add(jugAux.transform);
                }
            }
        }
    }

    public void OnTriggerStay(Collider other)
    {
        if (tieneElBalon)
        {
            JugadorCampo jugAux = other.GetComponent<JugadorCampo>();
            if (jugAux != null)
            {
                if (jugAux.datos.idEquipo != datos.idEquipo)
                {
                    if (listaJugadoresCercanos.Count > 0)
                    {
                        // Run through Invoke so CancelInvoke can stop it by name. It is queued
                        // again on every stay callback while the list has rivals.
                        Invoke("ActualizarEntrada", 0);
                    }
                }
            }
        }
    }
    public void OnTriggerExit(Collider other)
    {
        if (tieneElBalon)
        {
            // An exit only matters for a transform that is already listed.
            if (listaJugadoresCercanos.Contains(other.transform))
            {
                listaJugadoresCercanos.Remove(other.transform);

                if (listaJugadoresCercanos.Count == 0)
                {
                    // When the last rival leaves, pending checks are dropped and the list is
                    // emptied.
                    CancelarActualizarEntrada();
                }
            }
        }
    }

    /// <summary>
    /// Cuando no queda nadie cerca se le para el tiempo de comprobacion de entrada hasta que se vuelve a entrar
    /// </summary>
    public void CancelarActualizarEntrada()
    {
        CancelInvoke("ActualizarEntrada");
        // Clearing here also empties the list after a tackle starts, so only new trigger entries
        // fill it again.
        listaJugadoresCercanos.Clear();
    }


    /// <summary>
    /// Consulta al que está más cerca e inicia la entrada si está a menos de cierta distancia, y al mismo tiempo guarda en una nueva lista los jugadores que colisionan contra el jugador que se entra
    /// </summary>
    private void ActualizarEntrada()
    {
        // If several rivals are under 0.04, the last one in list order becomes the opponent.
        JugadorCampo jugRival = null;
        /**** PARA ENTRADAS ****/
        foreach (Transform go in listaJugadoresCercanos)
        {
            if (Vector2.Distance(transform.position, go.transform.position) < DISTANCIA_PARA_CONSIDERAR_ENTRADA)
            {
                jugRival = go.GetComponent<JugadorCampo>();
            }
        }

        if (jugRival)
        {
            // Every rival within 0.068 counts as tackling. The ring is wider than the 0.04 start
            // distance, so the chosen rival is always in it.
            listaJugadoresQueEntran.Clear();
            foreach (Transform go in this.listaJugadoresCercanos)
            {
                if (Vector2.Distance(transform.position, go.transform.position) < 0.068f)
                {
                    listaJugadoresQueEntran.Add(go);
                }
            }

            // The tackle is handed to GameLogic. The checks are then cancelled and the list
            // cleared, so queued calls cannot start a second tackle.
            SingletonGameLogic<GameLogic>.Instance.isEntrada = true;
            SingletonGameLogic<GameLogic>.Instance.oponenteActual = jugRival;

            CancelarActualizarEntrada();
        }

    }

    /// <summary>
    /// Each axis is clamped on its own; a point already inside comes back unchanged.
    /// </summary>
    private Vector2 ClampEnUnaRegion(Rect regionActual, Vector2 pos)
    {
        if (pos.x < regionActual.xMin)
        {
            pos.x = regionActual.xMin;
        }
        else if (pos.x > regionActual.xMax)
        {
            pos.x = regionActual.xMax;
        }
        if (pos.y < regionActual.yMin)
        {
            pos.y = regionActual.yMin;
        }
        else if (pos.y > regionActual.yMax)
        {
            pos.y = regionActual.yMax;
        }
        return pos;
    }

    //
    //  REGION DE ATAQUE
    //

    public void CortarAtacante(Vector2 jugadorConBalon)
    {
        // The player cuts only while the carrier is inside its own zone; otherwise it keeps
        // wandering.
        if (regionActual.Contains(jugadorConBalon))
        {
            CortarHueco(jugadorConBalon);
        }
        else  //Si el jugador no está en mi región!!!
        {
            MoverseEnRegion();
        }
    }

    /// <summary>
    /// Movimiento aleatorio del jugador dentro de una zona auxiliar en el centro de su region
    /// </summary>
    public void MoverseEnRegion()
    {
        Vector2 posicionActual = transform.position;
        Vector2 despl = Vector2.ClampMagnitude(desplazamiento, VELOCIDAD_MOVIMIENTO + bonusVelocidad);
        Vector2 aMoverse = posicionActual + despl;

        //Para el auxiliar 8, y el 11-> Rect = { x: centro.x – 0.045f, y: centro.y – 0.045f, width: 0.09f, height: 0.09f }
        if (regionAux.center != regionActual.center)
        {
            // Rebuilt only when the zone centre moves, e.g. after a change of possession. 0.045 is
            // half of 0.09, so the square stays centred: centre (0.5, 0.3) gives x and y from
            // 0.455 to 0.545 and 0.255 to 0.345.
            regionAux = new Rect(regionActual.center.x - 0.045f, //xmin
                                    regionActual.center.y - 0.045f, //ymin
                                    WIDTH_HEIGHT_REGION_AUXILIAR,  //width
                                    WIDTH_HEIGHT_REGION_AUXILIAR); //height
        }

        //Comprobamos si está dentro de la zona auxiliar
        if (regionAux.Contains(aMoverse))
        {
            //Nos movemos
            transform.position = aMoverse;
        }
        else
        {
            //Si nos salimos cambiamos el cálculo y lo dejamos como mínimo en 0 o 1 en uno de los dos ejes
            int xRandom = Random.Range(-1, 2);
            // The integer Random.Range leaves out its upper bound, so each axis gets -1, 0 or 1,
            // and (0, 0) is possible.
            int yRandom = Random.Range(-1, 2);
            // A step that would leave the square is not taken; the new direction is used from the
            // next call.
            desplazamiento.x = xRandom;
            desplazamiento.y = yRandom;
        }
    }

    /// <summary>
    /// Para cortar el pase a un delantero
    /// </summary>
    /// <param name="jugadorConBalon"></param>
    private void CortarHueco(Vector2 jugadorConBalon)
    {
        // Here the right side uses the right goal, the opposite of IrAPorteria.
        Vector2 objetivo = lado == Campo.LadoCampo.Derecho ? (Vector2) campoRadar.porteriaDcha.position : (Vector2) campoRadar.porteriaIzq.position;
        Vector2 puntoDeCorte = GameLogic.PuntoDeCorteEntreDosRectasPerpendiculares(jugadorConBalon, objetivo, transform.position);
        // Midpoint of the carrier and the cut point, e.g. carrier (0.2, 0.4) and cut point (0.4,
        // 0.2) give (0.3, 0.3).
        Vector2 mitad = new Vector2((jugadorConBalon.x + puntoDeCorte.x) / 2, (jugadorConBalon.y + puntoDeCorte.y) / 2);
        Debug.DrawRay(mitad, Vector3.up);
        // Unclamped, so the step may point outside the zone; ClampEnUnaRegion then pulls the
        // position back into it.
        Vector2 despl = Vector2.ClampMagnitude(mitad - (Vector2)transform.position, VELOCIDAD_MOVIMIENTO + bonusVelocidad);
        Vector2 aMoverse = (Vector2)transform.position + despl;

        //Nos movemos a la mitad siempre, la clampeamos para que no nos salgamos de nuestra region
        transform.position = ClampEnUnaRegion(regionActual, aMoverse);
    }






    /// <summary>
    /// Congelacion natural de X segundos de los jugadores al hacer un regate con lo cual no pueden moverse durante ese tiempo
    /// </summary>
    public void CongelarsePorRegate()
    {
        // The timer is only reset here. Turning off the sphere collider stops this player's
        // trigger callbacks while it is frozen.
        tiempoCongelacionRegate = 0;
        esperandoIndividualmente = true;
        GetComponent<SphereCollider>().enabled = false;
    }

    public void DescongelarsePorRegate()
    {
        // Undoes CongelarsePorRegate: the collider and the flag come back together.
        GetComponent<SphereCollider>().enabled = true;
        esperandoIndividualmente = false;
    }




    private void OnDrawGizmos()
    {
        if (drawRegionActual)
        {
            Gizmos.DrawWireCube(regionAux.center, new Vector2(regionAux.width, regionAux.height));
        }

        //PARA DEBUG
        Gizmos.DrawSphere(campoRadar.porteriaDcha.position, 0.05f);
        Gizmos.DrawSphere(campoRadar.porteriaIzq.position, 0.05f);


        if (drawRegionActual)
        {
            Gizmos.DrawWireCube(regionActual.center, new Vector2(regionActual.width, regionActual.height));

        }
    }

    public bool tieneHabilidadesDelTipo(PlayerController.TiposAccion tipoAccion)
    {
        // True if the player has at least one skill of this type.
        return datos.GetHabilidadesDelTipo(tipoAccion).Count != 0;
    }

    public void GastaEnergia(int cantidad, Habilidad habilidadEspecial = null)
    {
        if (habilidadEspecial != null)
        {
            // A special skill's energy is added on top of the base cost.
            cantidad += habilidadEspecial.energia;
        }

        // Energy already at zero is left as it is; otherwise it stops at zero, e.g. 3 minus a cost
        // of 5 gives 0.
        if (datos.valorenergiaactual > 0)
        {
            datos.valorenergiaactual -= cantidad;

            if (datos.valorenergiaactual < 0)
            {
                datos.valorenergiaactual = 0;
            }
        }
    }
}
