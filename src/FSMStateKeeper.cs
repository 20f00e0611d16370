using System.Collections.Generic;

/// <summary>
/// Controla los estados segun la posicion de la pelota etc y mueve al portero por el campo
/// Base of the goalkeeper states. Each state maps its own transitions to target state IDs.
/// </summary>
public abstract class FSMStateKeeper
{
    //Cada estado tiene que saber que puedes hacer y en que estados acabarias despues

    //Se guarda como el estado al que se accederia y la trasicion en caso de ello
    protected Dictionary<TransitionKeeper, StateIDKeeper> map = new Dictionary<TransitionKeeper, StateIDKeeper>();
    protected StateIDKeeper stateID;
    public StateIDKeeper ID { get { return stateID; } }

    /// <summary>
    /// Reason may fire a transition; NPCKeeperControl then calls Act on whichever state is current
    /// after it.
    /// </summary>
    public abstract void Reason(PorteroCampo portero);
    public abstract void Act(PorteroCampo portero);


    #region Trasitions
    //Comprueba : si no es la transicion es igual a nulo, o estado, si no esta entre el diccionario lo añade
    public void AddTransition(TransitionKeeper trans, StateIDKeeper id)
    {
        // Null transitions and null targets are never stored, so NullStateID always means "no such
        // transition".
        if (trans == TransitionKeeper.NullTransition || id == StateIDKeeper.NullStateID)
        {
            return;
        }

        // The first mapping wins; removing it is the only way to change its target.
        if (map.ContainsKey(trans))
        {
            return;
        }
        map.Add(trans, id);
    }

    //Transiciones en el diccionario
    public void DeleteTransition(TransitionKeeper trans)
    {
        if (trans == TransitionKeeper.NullTransition)
        {
            return;
        }

        if (map.ContainsKey(trans))
        {
            map.Remove(trans);
            return;
        }
    }

    //Operador de salida para el estado actual, mirar si esta en el campo, si salta el partido, etc
    public StateIDKeeper GetOutputState(TransitionKeeper trans)
    {
        if (trans == TransitionKeeper.NullTransition)
        {
            return StateIDKeeper.NullStateID;
        }
        // An unknown transition returns NullStateID instead of throwing.
        if (map.ContainsKey(trans))
        {
            return map[trans];
        }
        return StateIDKeeper.NullStateID;
    }
    #endregion Trasitions

}
