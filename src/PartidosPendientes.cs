/*
 * A plain data record for one pending match against a rival. It holds the match and rival ids as
 * strings, the rival's display name and image URL, my and rival scores for Ida and Vuelta, and a
 * rival total.
 */
using UnityEngine;

public class PartidosPendientes{
	//-------------------
	// Public Properties
	//-------------------

	[HideInInspector]
	public string idPartido;
    [HideInInspector]
    public string idRival;
	[HideInInspector]
	public string displayName;
	[HideInInspector]
	public string imageURL;
	[HideInInspector]
	public int myScoreIda;
	[HideInInspector]
	public int rivalScoreIda;
    public int myScoreVuelta;
    [HideInInspector]
    public int rivalScoreVuelta;
    [HideInInspector]
    public int rivalScoreTotal;
	
	//-------------------
	// Constructor
	//-------------------
	
	public PartidosPendientes(string auxIdPartido, string auxIdRival, string auxDisplayName, string auxImageURL, int auxMyScoreIda, int auxRivalScoreIda, int auxMyScoreVuelta, int auxRivalScoreVuelta, int auxRivalScoreTotal){
		// Copies each argument as given, with no checks. The signature puts the display name
		// before the image URL, and there is no own total to match rivalScoreTotal.
		this.idPartido = auxIdPartido;
        this.idRival = auxIdRival;
		this.imageURL = auxImageURL;
		this.displayName = auxDisplayName;
		this.myScoreIda = auxMyScoreIda;
		this.rivalScoreIda = auxRivalScoreIda;
        this.myScoreVuelta = auxMyScoreVuelta;
        this.rivalScoreVuelta = auxRivalScoreVuelta;
        this.rivalScoreTotal = auxRivalScoreTotal;
	}
}
