/*
 * Holds inspector references to the labels, sprites and objects that show a signing's two
 * abilities and its attributes.
 */
using UnityEngine;

public class ContenedorVariablesFichaje : MonoBehaviour 
{
	public UILabel lbHabilidad1Fichaje;
	public UILabel lbHabilidad2Fichaje;
	
	public UISprite spHabilidad1Fichaje;
	public UISprite spHabilidad2Fichaje;
	
	public UILabel lbContadorHabilidadFichaje;
	
	public GameObject cnAtributosFichaje;
	public GameObject infoHabilidadesFichaje;
}
