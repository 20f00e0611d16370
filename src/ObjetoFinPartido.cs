/*
 * Carries one finished match's data: tournament id, match id, end flag, reward player id and field
 * number.
 */
using UnityEngine;

public class ObjetoFinPartido {

	//-------------------
	// Public Properties
	//-------------------
	[HideInInspector]
	public int idTorneoActual;
	[HideInInspector]
	public int idPartidoActual;
	[HideInInspector]
	public bool isFinPartido;
	[HideInInspector]
	public int idJugadorRecompensa;
	[HideInInspector]
	public int numeroCampo = 16;

	//-------------------
	// Constructor
	//-------------------
	public ObjetoFinPartido(int auxIdTorneoActual, int auxIdPartidoGanado, bool auxIsFinPartido, int auxIdJugadorRecompensa, int auxNumeroCampo){
		// Every field is set from an argument, so numeroCampo's default of 16 is always replaced.
		// idPartidoActual receives auxIdPartidoGanado.
		this.idJugadorRecompensa = auxIdJugadorRecompensa;
		this.idTorneoActual = auxIdTorneoActual;
		this.idPartidoActual = auxIdPartidoGanado;
		this.isFinPartido = auxIsFinPartido;
		this.numeroCampo = auxNumeroCampo;
	}
}
