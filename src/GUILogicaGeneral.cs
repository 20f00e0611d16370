/*
 * Keeps the player's power and coin totals in step with their on-screen labels across scene loads.
 * The object survives scene changes. Each time a scene with build index 1, 2 or 4 loads, it looks
 * up the "lbPower" and "lbCoins" labels again. Both Add methods change the shared player object
 * held by Manager, show the new total, then hand it back to Manager to store.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GUILogicaGeneral : MonoBehaviour {

    private UILabel LabelPoder;
    protected UILabel LabelMonedas;

	private void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable means the handler only runs while this
		// object is enabled.
		SceneManager.sceneLoaded += EscenaCargada;
	}

	private void OnDisable()
	{
		SceneManager.sceneLoaded -= EscenaCargada;
	}

    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }

	private void EscenaCargada(Scene scene, LoadSceneMode mode)
	{
		if (scene.buildIndex == 2 || scene.buildIndex == 1 || scene.buildIndex == 4)
		{
			LabelPoder = GameObject.Find("lbPower").GetComponent<UILabel>();
			LabelMonedas = GameObject.Find("lbCoins").GetComponent<UILabel>();
		}
	}

    /// <summary>
    /// Añadir poder cuando se consigue.
    /// </summary>
    /// <param name="PoderRecibido">Poder que recibe.</param>
    public void AddPoder(int PoderRecibido)
    {
        ObjetoPlayerPref Player = Singleton<Manager>.Instance.objetoplayer;

        // For example, 10 power plus 5 received gives 15, which is both shown and stored.
        Player.poder += PoderRecibido;
        LabelPoder.text = Player.poder.ToString();
        Singleton<Manager>.Instance.ActualizarPlayerPrefPoder(Player.poder);
    }

    /// <summary>
    /// Añadir monedas cuando se consiguen.
    /// </summary>
    /// <param name="MonedasRecibidas">Monedas que recibe.</param>
    public void AddMonedas(int MonedasRecibidas)
    {
        ObjetoPlayerPref Player = Singleton<Manager>.Instance.objetoplayer;

        Player.monedas += MonedasRecibidas;
        LabelMonedas.text = Player.monedas.ToString();
        Singleton<Manager>.Instance.ActualizarPlayerPrefMonedas(Player.monedas);
    }
}
