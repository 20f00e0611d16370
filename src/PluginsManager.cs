/*
 * Persistent singleton that sets the localization language from the device, initializes the
 * Facebook SDK once, and activates the FacebookManager object when scene 1 loads. Its string
 * constants are event names that other classes pass to CrearEventoConParametros or
 * CrearEventoSinParametros, as StoreKitSoccerManager does for purchases.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook;

public class PluginsManager : Singleton<PluginsManager>
{
	public FacebookManager fbManager;
	
    /// <summary>
    /// These strings are passed verbatim as the event name argument, so changing a value changes
    /// the name recorded for that event.
    /// </summary>
    public const string FLURRY_SHUTDOWN = "Game Shutdown";
    public const string FLURRY_NIVEL_CARGADO = "Scene Loaded";

    public const string FLURRY_PARTIDOJUGADO = "Partido Jugado";
    public const string FLURRY_PURCHASE = "In App Purchase";
    public const string FLURRY_DAILY_REWARD = "Daily Reward Screen";
    public const string FLURRY_FICHAJE = "Mercado Fichaje";

    public const string FLURRY_BOTELLA_COMPRADA = "Botella Comprada";
    public const string FLURRY_BOTELLA_USADA = "Botella Usada";

    public const string FLURRY_BOTONES_HEADER = "Welcome to Shop";

    public const string FLURRY_ENTER_CUP = "Enter Cup";
    public const string FLURRY_ENTER_CUP1 = "Enter Cup1";
    public const string FLURRY_ENTER_CUP2 = "Enter Cup2";
    public const string FLURRY_ENTER_CUP3 = "Enter Cup3";
    public const string FLURRY_ENTER_CUP4 = "Enter Cup4";
    public const string FLURRY_ENTER_CUP5 = "Enter Cup5";
    public const string FLURRY_ENTER_CUP6 = "Enter Cup6";
    public const string FLURRY_ENTER_CUP7 = "Enter Cup7";
    public const string FLURRY_ENTER_MARKET = "Enter Transfer Market";
    public const string FLURRY_ENTER_MARKET_BUY = "Enter Transfer Market to Buy";
    public const string FLURRY_ENTER_MARKET_SELL = "Enter Transfer Market to Sell";

    public const string FLURRY_START_MATCH = "Start Match";
    public const string FLURRY_MATCH_COMPLETED = "Partido terminado";
    public const string FLURRY_MATCH_FAILED = "Match Failed";
    public const string FLURRY_MATCH_TRY_AGAIN = "Match Try Again";
    public const string FLURRY_FINISH_MATCH = "Finish Match";
    public const string FLURRY_QUIT_MATCH = "Quit Match";

    public const string FLURRY_NO_BEAM = "No power";
    public const string FLURRY_BUY_BEAM = "Buy Beams";

    public const string FLURRY_BUY_COINS = "Buy Coins";

    public const string FLURRY_BUY_PLAYER = "Buy Football Player";
    public const string FLURRY_SELL_PLAYER = "Sell Football Player";
	public const string FLURRY_LEVEL_UP_PLAYER = "Jugador que sube de nivel";
	
    public const string FLURRY_TEAM_BOTTLE_USED = "Team Bottle Used";
    public const string FLURRY_PLAYER_BOTTLE_USED = "Player Bottle Used";

    public const string FLURRY_NO_TEAM_BOTTLE = "No Team Bottle";
    public const string FLURRY_NO_PLAYER_BOTTLE = "No Player Bottle";
    public const string FLURRY_BUY_BOTTLE = "Buy Bottles";

	public const string FLURRY_LOG_FACEBOOK = "Facebook Login";
	public const string FLURRY_Invite_FACEBOOK = "Facebook Invite";
	public const string FLURRY_FACEBOOK = "Facebook";
	public const string FLURRY_Ranking_FACEBOOK = "Facebook Ranking";

    private static Dictionary<string, int> np;

	protected PluginsManager()
	{


    }

	/// <summary>
	/// Static, so it survives scene changes and identifies which instance came first.
	/// </summary>
	private static bool created = false;

	void Awake ()
	{
		// The first instance keeps itself across scene loads. Any later copy, such as one in a
		// scene that is loaded again, destroys its own GameObject.
		if (!created) {
						
						string systemlanguage = Application.systemLanguage.ToString ();

						// The enum name of Application.systemLanguage selects the Localization
						// language. For example, French maps to "French", while Italian or any
						// other unmatched name falls back to English.
						switch (systemlanguage) {
								case "Spanish":
										Localization.language = "Spanish";
										break;
								case "German":
								case "Deutsche":
										Localization.language = "German";
										break;
								case "French":
										Localization.language = "French";
										break;
								case "English":
										Localization.language = "English";
										break;
								default:
										Localization.language = "English";
										break;
						}

						DontDestroyOnLoad (gameObject);
			
						// The SDK init callback only switches this component back on.
						FB.Init (SetInit, OnHideUnity);
			
						created = true;
				} else {
						Destroy (this.gameObject);
				}
						
				
				

	}

	void SetInit() {
		enabled = true; // "enabled" is a property inherited from MonoBehaviour
	}

	void OnLevelWasLoaded(int level)
	{
		// Expects fbManager to be assigned in the inspector. Activating it triggers
		// FacebookManager.OnEnable, which calls FB.Init.
		if(level == 1)
		{
			fbManager.gameObject.SetActive(true);
		}
	}

    /// <summary>
    /// Same pause rule as FacebookManager: timeScale is 0 while the SDK covers the game and 1 when
    /// the game is shown again.
    /// </summary>
    void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // start the game back up - we're getting focus again
            Time.timeScale = 1;
        }
    }


    public void CrearEventoConParametros(string nombreEvento, string eventoParametro, string parametro)
    {
    }

    public void StartBanner()
    {
    }

    public void StopBanner()
    {
    }

    public void CrearEventoSinParametros(string nombreEvento)
    {
    }

}
