/*
 * A plain data record for one tournament: unlock price, id, name, prize, minutes as a string, and
 * activo, bloqueado and mercadodesbloqueado as ints.
 */
using UnityEngine;

public class Torneo  {

	//-------------------
	// Public Properties
	//-------------------
	[HideInInspector]
	public int preciodesbloqueo;
	[HideInInspector]
	public int mercadodesbloqueado;
	[HideInInspector]
	public int activo;
	[HideInInspector]
	public int bloqueado;
	[HideInInspector]
	public int idTorneo;
	[HideInInspector]
	public string nombre;
	[HideInInspector]
	public int premio;
	[HideInInspector]
	public string minutos;
	
	
	//-------------------
	// Constructor
	//-------------------
	
	public Torneo(int auxPrecioDesbloqueo, int auxMercadoDesbloqueado, int auxActivo, string auxMinutos, int auxBloqueado, int auxIdTorneo, string auxNombre, int auxPremio)
	{

		// The parameter order differs from the field order, with auxMinutos between auxActivo and
		// auxBloqueado, so positional callers must follow this signature.
		this.preciodesbloqueo = auxPrecioDesbloqueo;
		this.mercadodesbloqueado = auxMercadoDesbloqueado;
		this.activo = auxActivo;
		this.minutos = auxMinutos;
		this.bloqueado= auxBloqueado;
		this.idTorneo = auxIdTorneo;
		this.nombre = auxNombre;
		this.premio = auxPremio;

	}
	
	
	
}
