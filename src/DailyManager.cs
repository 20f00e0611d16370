using UnityEngine;
using System;

/// <summary>
/// Checks once per menu load whether at least one full day has passed since the daily reward was
/// last opened, and opens it automatically when so.
/// </summary>
public class DailyManager : Singleton<DailyManager>
{
    private ObjetoPlayerPref objetoPlayerPref;

    [HideInInspector]
    public DailyReward dailyReward;

    public bool hayRecompensa;

    protected DailyManager() { }

    /// <summary>
    /// Comprobación del tiempo transcurrido desde que se ha consumido la recompensa.
    /// </summary>
    public void MenuCargado()
    {
        objetoPlayerPref = Singleton<Manager>.Instance.objetoplayer;
        
        // Loaded before the date check so dailyReward is set even when no reward is due.
        dailyReward = Singleton<CargarBBDD>.Instance.RecuperarDailyReward(objetoPlayerPref.idDaily);
        
        if (PlayerPrefs.HasKey("ultimotiempoguardadoDaily")) //Si existe el playerPref para guardar la fecha inicial del Daily...
        {
            DateTime fechaPref = DateTime.Parse(PlayerPrefs.GetString("ultimotiempoguardadoDaily")); //Parseamos la fecha desde los PlayerPrefs.
            
            // Days counts whole 24-hour spans, so 23h59m gives 0; the wait is 24 hours from the
            // last opening, not a calendar day.
            if (DateTime.Now.Subtract(fechaPref).Days >= 1) //Si ha pasado al menos 1 dia desde la última fecha guardada, salta el Daily.
            {
                Singleton<Manager>.Instance.ActualizarPlayerPrefIdDaily();

                // Changes only the copy already loaded; ProcesarDaily reloads dailyReward from the
                // player's idDaily afterwards.
                dailyReward.idDaily++; //Marcamos la recompensa como consumida.
                hayRecompensa = true;
                ProcesarDaily();
            }
            else //En caso de que no haya pasado un día desde el último Daily, no abrimos el Daily automáticamente pero dejamos el botón activado en el menú por si el usuario lo pincha él.
            {
                hayRecompensa = false;
            }
        }
        else //Si es la primera vez que abrimos el juego se crean los PlayerPrefs (y consigue su primera recompensa).
        {
            // First run stores the date and still grants a reward, so a new player gets one
            // straight away.
            string fecha = DateTime.Now.ToString();
            PlayerPrefs.SetString("ultimotiempoguardadoDaily", fecha);
            hayRecompensa = true;
            ProcesarDaily(); //El primer día el Daily se abre automáticamente.
        }
    }

    /// <summary>
    /// Apertura del Daily.
    /// </summary>
    private void ProcesarDaily()
    {
        // Needs a GUIHeaderLogic object in the loaded scene; Find returns null otherwise and the
        // call throws.
        GUIHeaderLogic guiHeaderLogic = GameObject.Find("GUIHeaderLogic").GetComponent<GUIHeaderLogic>();
        guiHeaderLogic.ShowDailyRewards(); //Abrimos las recompensas.
        string fecha = DateTime.Now.ToString();
        // Saving the date here restarts the 24-hour wait from the moment the reward is shown.
        PlayerPrefs.SetString("ultimotiempoguardadoDaily", fecha); //Reiniciamos la cuenta del tiempo para volver a entregarlo a las 24h desde su consumo.
        dailyReward = Singleton<CargarBBDD>.Instance.RecuperarDailyReward(Singleton<Manager>.Instance.objetoplayer.idDaily);
    }

}
