using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base of the match states. Each state holds its own table from transition to target state; Reason
/// is a coroutine driven with the NPCPartido.
/// </summary>
public abstract class FSMStatePartido
{
    //Cada estado sabe que puede hacer y en que estados acabaria despues

    //Se guarda como el estado al que se accederia y la trasicion en caso de ello
    protected Dictionary<TransitionPartido, StateIDPartido> map = new Dictionary<TransitionPartido, StateIDPartido>();
    protected StateIDPartido stateID;
    public StateIDPartido ID { get { return stateID; } }

    //Para controlar que hacer con cada estado
    public abstract void InitState();
    public abstract IEnumerator Reason(NPCPartido partido);

    #region Trasitions
    //Comprueba : si no es la transicion es igual a nulo, o estado, si no esta entre el diccionario lo añade
    public void AddTransition(TransitionPartido trans, StateIDPartido id)
    {
        // Null transitions and null targets are never stored, so NullStateID from GetOutputState
        // always means "no such transition".
        if (trans == TransitionPartido.NullTransition || id == StateIDPartido.NullStateID)
        {
            return;
        }

        // The first mapping wins: adding the same transition again is ignored, so changing a
        // target needs DeleteTransition first.
        if (map.ContainsKey(trans))
        {
            return;
        }
        map.Add(trans, id);
    }

    //Transiciones en el diccionario
    public void DeleteTransition(TransitionPartido trans)
    {
        if (trans == TransitionPartido.NullTransition)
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
    public StateIDPartido GetOutputState(TransitionPartido trans)
    {
        if (trans == TransitionPartido.NullTransition)
        {
            return StateIDPartido.NullStateID;
        }
        // An unknown transition returns NullStateID instead of throwing.
        if (map.ContainsKey(trans))
        {
            return map[trans];
        }
        return StateIDPartido.NullStateID;
    }
    #endregion Trasitions

    /// <summary>
    /// Accion opcional del estado y limpieza al salir de el
    /// </summary>
    public virtual void Act() { }
    /// <summary>
    /// Act and LeaveState do nothing by default; a state overrides only what it needs.
    /// </summary>
    public virtual void LeaveState() { }
}
