using System.Collections.Generic;

/// <summary>
/// Clase para controlar al portero segun evolucion del partido
/// Goalkeeper state machine. It works like the others, but PerformTransition calls no enter or
/// leave hooks.
/// </summary>
public class FSMSystemKeeper
{
    //Para las transiciones de un estado a otro
    private List<FSMStateKeeper> states;
    private StateIDKeeper currentStateID;
    public StateIDKeeper CurrentStateID { get { return currentStateID; } }

    private FSMStateKeeper currentState;
    public FSMStateKeeper CurrentState { get { return currentState; } }

    public FSMSystemKeeper()
    {
        states = new List<FSMStateKeeper>();
    }

    public void AddState(FSMStateKeeper s)
    {
        //If it's the first state it becomes the current one
        if (states.Count == 0)
        {
            states.Add(s);
            currentState = s;
            currentStateID = s.ID;
            return;
        }

        //paramos si existe otro igual
        foreach (FSMStateKeeper state in states)
        {
            // A duplicate ID is ignored; the first state with that ID is kept.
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
	public void DeleteState(StateIDKeeper id)
	{
		if (id == StateIDKeeper.NullStateID)
		{
            return;
        }

		//Busca el estado y lo elimina
		foreach (FSMStateKeeper state in states)
		{
			if (state.ID == id)
			{
				// Returns right after Remove, so the loop does not go on over the changed list.
				states.Remove(state);
				return;
			}
		}
    }

    public void PerformTransition(TransitionKeeper trans)
    {
        if (trans == TransitionKeeper.NullTransition)
        {
            return;
        }

        //Mira si el estado actual tiene la transicion pasada por parametro
        StateIDKeeper id = currentState.GetOutputState(trans);
        // An unmapped transition leaves the current state as it is.
        if (id == StateIDKeeper.NullStateID)
        {
            return;
        }

        currentStateID = id;
        // If the target ID was never added, the ID changes but currentState keeps the old object.
        foreach (FSMStateKeeper state in states)
        {
            if (state.ID == currentStateID)
            {
                currentState = state;
                break;
            }
        }
    }
}
