using UnityEngine;

/// <summary>
/// The player's wallet and progress, read from PlayerPrefs when it is built. A new player starts
/// with the default values below. Manager saves each change through its ActualizarPlayerPref
/// methods, under the same keys.
/// </summary>
public class ObjetoPlayerPref
{
	public int poder = PlayerPrefs.GetInt("poder", 1000);

	public int monedas = PlayerPrefs.GetInt("monedas", 100);

	public int botellasazules = PlayerPrefs.GetInt("botellasazules", 2);

	public int botellasrojas = PlayerPrefs.GetInt("botellasrojas", 1);

	// Id of the daily reward handed out next. Rewards are numbered from 1.
	public int idDaily = PlayerPrefs.GetInt("idDaily", 1);

	// Highest tournament whose transfer market is unlocked. The first one is open from the start.
	public int fichajetorneo = PlayerPrefs.GetInt("fichajetorneo", 1);
}
