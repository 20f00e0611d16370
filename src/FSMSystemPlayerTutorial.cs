using System.Collections.Generic;

/// <summary>
/// Para controlar que hacen los jugadores en el campo
/// Tutorial copy of the field player machine with its own ID and transition types; it runs no
/// enter or leave hooks either.
/// </summary>
public class FSMSystemPlayerTutorial
{
    private List<FSMStatePlayerTutorial> states;

    // The only way one can change the state of the FSM is by performing a transition
    // Don't change the CurrentState directly
    private StateIDPlayerTutorial currentStateID;
    public StateIDPlayerTutorial CurrentStateID { get { return currentStateID; } }

    private FSMStatePlayerTutorial currentState;
    public FSMStatePlayerTutorial CurrentState { get { return currentState; } }

    public FSMSystemPlayerTutorial()
    {
        states = new List<FSMStatePlayerTutorial>();
    }

    public void AddState(FSMStatePlayerTutorial s)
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
        foreach (FSMStatePlayerTutorial state in states)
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
    /// Elimina estados no usados
    /// </summary>
    /// <param name="id"></param>
    public void DeleteState(StateIDPlayerTutorial id)
    {
        //Salida rapida si es nulo
        if (id == StateIDPlayerTutorial.NullStateID)
        {
            return;
        }

        //Si existe en la lista lo elimina
        foreach (FSMStatePlayerTutorial state in states)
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
    public void PerformTransition(TransitionPlayerTutorial trans)
    {
        if (trans == TransitionPlayerTutorial.NullTransition)
        {
            return;
        }

        //Mira si el estado actual tiene la transicion pasada por parametro
        StateIDPlayerTutorial id = currentState.GetOutputState(trans);
        // An unmapped transition leaves the current state as it is.
        if (id == StateIDPlayerTutorial.NullStateID)
        {
            return;
        }

        // If the target ID was never added, currentStateID changes but currentState keeps the old
        // object.
        currentStateID = id;
        //Asigna el estado de id correspondiente
        foreach (FSMStatePlayerTutorial state in states)
        {
            if (state.ID == currentStateID)
            {
                currentState = state;
                break;
            }
        }
    }
}
