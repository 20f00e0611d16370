using System.Collections.Generic;

/// <summary>
/// Controla los estados segun la posicion de la pelota etc y mueve al jugador por el campo
/// Base of the field player states. Each state maps its own transitions to target state IDs.
/// </summary>
public abstract class FSMStatePlayer
{
    //Se guarda como el estado al que se accederia y la trasicion en caso de ello
    protected Dictionary<TransitionPlayer, StateIDPlayer> map = new Dictionary<TransitionPlayer, StateIDPlayer>();
    protected StateIDPlayer stateID;
    public StateIDPlayer ID { get { return stateID; } }

    public abstract void Reason(JugadorCampo jugador);
    public abstract void Act(JugadorCampo jugador);

    #region Trasitions
    //Comprueba : si no es la transicion es igual a nulo, o estado, si no esta entre el diccionario lo añade
    public void AddTransition(TransitionPlayer trans, StateIDPlayer id)
    {
        // Null transitions and null targets are never stored, so NullStateID from GetOutputState
        // means "no such transition".
        if (trans == TransitionPlayer.NullTransition || id == StateIDPlayer.NullStateID)
        {
            return;
        }

        // The first mapping wins: adding the same transition again is ignored until it is deleted.
        if (map.ContainsKey(trans))
        {
            return;
        }
        map.Add(trans, id);
    }

    //Eliminiar transiciones del diccionario para no generar mas
    public void DeleteTransition(TransitionPlayer trans)
    {
        if (trans == TransitionPlayer.NullTransition)
        {
            return;
        }

        if (map.ContainsKey(trans))
        {
            map.Remove(trans);
            return;
        }
    }

    //Operador de salida para el estado actual, moverse por el campo, en porteria etc
    public StateIDPlayer GetOutputState(TransitionPlayer trans)
    {
        if (trans == TransitionPlayer.NullTransition)
        {
            return StateIDPlayer.NullStateID;
        }
        // An unknown transition returns NullStateID instead of throwing.
        if (map.ContainsKey(trans))
        {
            return map[trans];
        }
        return StateIDPlayer.NullStateID;
    }
    #endregion Trasitions
}
