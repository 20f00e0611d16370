/*
 * Highlights the card whose collider is inside this trigger and arms that card's child
 * GestionButton.
 */
using UnityEngine;

public class CentrarCartaFichaje : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
	
	}
	//---------------------------------------------------------------------------------------------------------------
	void OnTriggerEnter(Collider collider)
	{
		// Only cards tagged CartaFichaje or CartaTorneo react. They grow to 1.2 scale while inside
		// and return to 1 on exit.
		if(collider.gameObject.tag == "CartaFichaje" || collider.gameObject.tag == "CartaTorneo")
		{
			iTween.ScaleTo(collider.gameObject, iTween.Hash("x",1.2f,"y",1.2f, "time",0.3f, "easetype", iTween.EaseType.easeOutSine));

			if(collider.gameObject.tag == "CartaFichaje")
			{
				collider.transform.GetComponentInChildren<GestionButton>().function = GestionButton.MenuButtonFunction.BuyPlayer;
				// The card's GameObject name must be an integer player id, or int.Parse throws.
				collider.transform.GetComponentInChildren<GestionButton>().IdJugador = int.Parse(collider.gameObject.name);
			}
			else
			{
				collider.transform.GetComponentInChildren<GestionButton>().function = GestionButton.MenuButtonFunction.UnlockFichaje;
			}
		}
	}
	//---------------------------------------------------------------------------------------------------------------
	void OnTriggerExit(Collider collider)
	{
		if(collider.gameObject.tag == "CartaFichaje" || collider.gameObject.tag == "CartaTorneo")
		{
			iTween.ScaleTo(collider.gameObject, iTween.Hash("x",1f,"y",1f, "time",0.3f, "easetype", iTween.EaseType.easeOutSine));

			// Setting the function to Nothing keeps a card that has left the trigger from acting
			// on a click.
			collider.transform.GetComponentInChildren<GestionButton>().function = GestionButton.MenuButtonFunction.Nothing;
		}
	}
}
