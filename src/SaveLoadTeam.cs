using System.Collections.Generic;

/// <summary>
/// The online rival's side of a match, as Google Play Games hands it over: the line-up and score
/// saved with the rival's turn, and whether the match being played is the return leg (1).
/// </summary>
public static class SaveLoadTeam
{
	public static List<Jugador> SavedTeam = new List<Jugador>();

	public static int SavedScore;

	public static int esPartidoVuelta;
}
