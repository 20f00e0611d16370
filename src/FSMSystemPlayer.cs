using System.Collections.Generic;

/// <summary>
/// Para controlar que hacen los jugadores en el campo
/// </summary>
public class FSMSystemPlayer
{
    /// <summary>
    /// States of a field player, at most one per ID. Change state only through PerformTransition,
    /// which runs no enter or leave hooks.
    /// </summary>
    private List<FSMStatePlayer> states;

    // The only way one can change the state of the FSM is by performing a transition
    // Don't change the CurrentState directly
    private StateIDPlayer currentStateID;
    public StateIDPlayer CurrentStateID { get { return currentStateID; } }

    private FSMStatePlayer currentState;
    public FSMStatePlayer CurrentState { get { return currentState; } }

    public FSMSystemPlayer()
    {
        states = new List<FSMStatePlayer>();
    }

    public void AddState(FSMStatePlayer s)
    {
        //If it's the first state it becomes the current one
        if (states.Count == 0)
        {
            states.Add(s);
            currentState = s;
            currentStateID = s.ID;
            return;
        }

        //paramos si ya existe otro!!
        foreach (FSMStatePlayer state in states)
        {
            // A state whose ID is already registered is ignored; the first one is kept.
            if (state.ID == s.ID)
            {
                return;
            }
        }

        states.Add(s);
    }

    /// <summary>
    ///	Elimina estados no usados
    /// </summary>
    /// <param name="id"></param>
    public void DeleteState(StateIDPlayer id)
    {
        //Salida rapida si es nulo
        if (id == StateIDPlayer.NullStateID)
        {
            return;
        }

        //Si existe en la lista lo elimina
        foreach (FSMStatePlayer state in states)
        {
            if (state.ID == id)
            {
                // Returns right after Remove, so the loop does not go on over the changed list.
                states.Remove(state);
                return;
            }
        }
    }

    /// <summary>
    /// Va moviendo por los estados a los jugadores CLAVE
    /// </summary>
    /// <param name="trans"></param>
    public void PerformTransition(TransitionPlayer trans)
    {
        if (trans == TransitionPlayer.NullTransition)
        {
            return;
        }

        //Mira si el estado actual tiene la transicion pasada por parametro
        StateIDPlayer id = currentState.GetOutputState(trans);
        // An unmapped transition leaves the current state as it is.
        if (id == StateIDPlayer.NullStateID)
        {
            return;
        }

        // If the target ID was never added, currentStateID changes but currentState keeps the old
        // object.
        currentStateID = id;
        //Asigna el estado de id correspondiente
        foreach (FSMStatePlayer state in states)
        {
            if (state.ID == currentStateID)
            {
                currentState = state;
                break;
            }
        }
    }
}
