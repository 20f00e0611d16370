/*
 * Shows one defender object per player in the possessing side's entering list, capped at three,
 * while enabled, and hides every one when disabled.
 */
using UnityEngine;

public class AnimacionQuietoScript : AnimacionBase {
	
	public GameObject[] defensas;

    void OnEnable()
    {
		int numeroDefensas = SingletonGameLogic<GameLogic>.Instance.jugadorPosesion.listaJugadoresQueEntran.Count;
		// For example, five entering players still activate only the first three entries.
		numeroDefensas = Mathf.Clamp (numeroDefensas , 0, 3);
		for(int i = 0; i < numeroDefensas; i++)
		{
			defensas[i].SetActive (true);
		}
	}

	void OnDisable()
	{
		foreach(GameObject g in defensas)
		{
		    g.SetActive (false);
		}
	}
}
