/*
 * Switches a kit entry's display: one method shows the bought label and hides the price and coin,
 * the other sets the localization key for equipped or bought.
 */
using UnityEngine;

public class GestionEquipacion : MonoBehaviour {
	public UILabel lbComprado;
	public UILabel lbprecio;
	public UISprite spmoneda;
	public UILocalize localizacion;
	public void SetEquipacionComprada(){
		lbComprado.gameObject.SetActive(true);
		lbprecio.gameObject.SetActive (false);
		spmoneda.gameObject.SetActive (false);
	}
	public void setEstado(bool equipada){
		if (equipada) {
			localizacion.key = "Equipada";
		} else {
			localizacion.key = "Comprado";
		}
		// Deactivating and then reactivating the object makes UILocalize apply the key just set.
		localizacion.gameObject.SetActive (false);
		localizacion.gameObject.SetActive (true);
	}
}
