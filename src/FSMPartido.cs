using System.Collections.Generic;

//Clase para controlar la ejecucion (maquina de estados) general del partido
public class FSMPartido
{
    /// <summary>
    /// States of the match, at most one per ID. The first one added becomes current.
    /// </summary>
    private List<FSMStatePartido> states;

    //The current state is the one the match is at the moment
    private StateIDPartido currentStateID;
    public StateIDPartido CurrentStateID { get { return currentStateID; } }

    private FSMStatePartido currentState;
    public FSMStatePartido CurrentState { get { return currentState; } }

    public FSMPartido()
    {
        states = new List<FSMStatePartido>();
    }

    public void AddState(FSMStatePartido s)
    {
        //If it's the first state it becomes the current one
        if (states.Count == 0)
        {
            // The first state becomes current without InitState being called.
            states.Add(s);
            currentState = s;
            currentStateID = s.ID;
            return;
        }

        //Look if it exists another copy inside the list
        foreach (FSMStatePartido state in states)
        {
            // A state whose ID is already registered is ignored, so the first one added is kept.
            if (state.ID == s.ID)
            {
                return;
            }
        }

        states.Add(s);
    }


    /// <summary>
    /// Elimina un estado de la lista
    /// </summary>
    /// <param name="id"></param>
    public void DeleteState(StateIDPartido id)
    {
        if (id == StateIDPartido.NullStateID)
        {
            return;
        }

        //Busca el estado y lo elimina
        foreach (FSMStatePartido state in states)
        {
            if (state.ID == id)
            {
                // Returns right after Remove, so the loop never goes on over the changed list.
                states.Remove(state);
                return;
            }
        }
    }

    public void PerformTransition(TransitionPartido trans)
    {
        if (trans == TransitionPartido.NullTransition)
        {
            return;
        }

        //Mira si el estado actual tiene la transicion pasada por parametro
        // A transition with no target leaves the current state as it is, without LeaveState.
        StateIDPartido id = currentState.GetOutputState(trans);
        if (id == StateIDPartido.NullStateID)
        {
            return;
        }
        currentState.LeaveState(); //Cuando se sale de un estado que no se utilice para despues (limpiar para evitar memory leaks)

        currentStateID = id;
        // If the target ID was never added, currentStateID changes but currentState keeps the old
        // object.
        foreach (FSMStatePartido state in states)
        {
            if (state.ID == currentStateID)
            {
                currentState = state;
                // InitState runs only on a state entered through a transition.
                state.InitState();  //Al cambiar un estado se inicializa el siguiente
                break;
            }
        }
    }
}
