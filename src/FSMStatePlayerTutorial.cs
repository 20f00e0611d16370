using System.Collections.Generic;

/// <summary>
/// Controla los estados segun la posicion de la pelota etc y mueve al jugador por el campo
/// Base of the tutorial states. Each state maps its own transitions to target state IDs.
/// </summary>
public abstract class FSMStatePlayerTutorial
{
    //Se guarda como el estado al que se accederia y la trasicion en caso de ello
    protected Dictionary<TransitionPlayerTutorial, StateIDPlayerTutorial> map = new Dictionary<TransitionPlayerTutorial, StateIDPlayerTutorial>();
    protected StateIDPlayerTutorial stateID;
    public StateIDPlayerTutorial ID { get { return stateID; } }

    /// <summary>
    /// Both methods also get the controlling NPCPlayerControlTutorial, unlike the match player
    /// states.
    /// </summary>
    public abstract void Reason(JugadorCampo jugador, NPCPlayerControlTutorial stateMachine);
    public abstract void Act(JugadorCampo jugador, NPCPlayerControlTutorial stateMachine);

    #region Trasitions
    //Comprueba : si no es la transicion es igual a nulo, o estado, si no esta entre el diccionario lo añade
    public void AddTransition(TransitionPlayerTutorial trans, StateIDPlayerTutorial id)
    {
        // Null transitions and null targets are never stored, so NullStateID means "no such
        // transition".
        if (trans == TransitionPlayerTutorial.NullTransition || id == StateIDPlayerTutorial.NullStateID)
        {
            return;
        }

        // The first mapping wins; delete a transition before giving it a new target.
        if (map.ContainsKey(trans))
        {
            return;
        }
        map.Add(trans, id);
    }

    //Eliminiar transiciones del diccionario para no generar mas
    public void DeleteTransition(TransitionPlayerTutorial trans)
    {
        if (trans == TransitionPlayerTutorial.NullTransition)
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
    public StateIDPlayerTutorial GetOutputState(TransitionPlayerTutorial trans)
    {
        if (trans == TransitionPlayerTutorial.NullTransition)
        {
            return StateIDPlayerTutorial.NullStateID;
        }
        // An unknown transition returns NullStateID instead of throwing.
        if (map.ContainsKey(trans))
        {
            return map[trans];
        }
        return StateIDPlayerTutorial.NullStateID;
    }
    #endregion Trasitions
}
