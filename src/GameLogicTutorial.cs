/*
 * Declares a tutorial version of GameLogic whose Start, Update and player repositioning do
 * nothing, and an NPCPartido subclass whose Start builds a state machine holding one state. That
 * state logs when initialised, its Reason coroutine yields once and ends, and Act defers to the
 * base behaviour.
 */
using System;
using System.Collections;
using Object = UnityEngine.Object;
using UnityEngine;

public class GameLogicTutorial : GameLogic
{
    public GameLogicTutorial()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

 
    #region Reloj+Periodos
	
	private void ReposicionaJugadores()
    {
    }
    #endregion

	}

public class NPCTutorial:NPCPartido
{

    // Use this for initialization
    void Start()
    {
        // The state machine exists only after this runs, so nothing may use fsm before Start.
        MakeFSM();
    }




    //-----------------------------------------------------
    private void MakeFSM()
    {
        Debug.Log("MAKE FSM");
        E0Reposicionar ReposicionarS = new E0Reposicionar();
        
        // Assigned to the inherited fsm field, replacing any earlier machine, and given only the
        // reposition state.
        this.fsm = new FSMPartido();
        this.fsm.AddState(ReposicionarS);
    }
    
    private class E0Reposicionar : FSMStatePartido
    {
        
        public E0Reposicionar()
        {
            stateID = StateIDPartido.E0Reposicionar;
        }
        
        public override void InitState()
        {
            Debug.Log("ESTADOINICIAL");
        }

        public override IEnumerator Reason(NPCPartido partido)
        {
            // Yields for one frame and then finishes without changing state.
            yield return null;
        }

        //---------------Action-------------------------
        public override void Act()
        {
            base.Act();
        }
    }
}
