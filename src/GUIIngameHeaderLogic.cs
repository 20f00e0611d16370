/*
 * Shows the match clock and score. InvokeRepeating refreshes the clock label every 0.1 seconds,
 * while the score changes only when ActualizarMarcador is called. Offline matches also show the
 * tournament opponent's crest.
 */
using UnityEngine;

public class GUIIngameHeaderLogic : MonoBehaviour
{
	public const float REFRESH_TIME_HEADER_GUI = 0.1f;
    public const string TIME_FORMAT = "{0}:00";

	public UILabel lbGolesJugador;
	public UILabel lbGolesCPU;
	public UILabel lbTiempo;

	public UISprite spEscudoOponente;
	
	void Start ()
	{
		SingletonGameLogic<GameLogic>.Instance.IsEsperando ().ToString ();

		if(!Singleton<Manager>.Instance.esOnline) {
			spEscudoOponente.spriteName = Singleton<Manager>.Instance.partidoActualDelTorneo.escudo;
		}

		InvokeRepeating ("UpdateGUIHeader", 0, REFRESH_TIME_HEADER_GUI);
	}

	void OnDestroy ()
	{
		CancelInvoke ("UpdateGUIHeader");
	}

	#region API
	public void UpdateGUIHeader ()
	{ 
		string strTiempo = SingletonGameLogic<GameLogic>.Instance.tiempoPartido.ToString();
		// Pads a one-digit value with a zero before ":00" is appended, so 5 becomes "05:00";
		// longer values stay as they are.
		strTiempo = (strTiempo.Length < 2) ? "0" + strTiempo : strTiempo;
		
		lbTiempo.text = string.Format (TIME_FORMAT, strTiempo);
	}

	public void ActualizarMarcador ()
	{
		lbGolesJugador.text = SingletonGameLogic<GameLogic>.Instance.golesJugador.ToString ();
		lbGolesCPU.text = SingletonGameLogic<GameLogic>.Instance.golesCPU.ToString ();
	}

	#endregion
}
