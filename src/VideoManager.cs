using System.Collections;
using UnityEngine;
using com.fyber.unity.plugin;

/// <summary>
/// Rewarded videos, on the scene-0 object "VideoManagerinGame". A video watched to the end pays its reward the way
/// the game pays it elsewhere: coins through the header, energy refilled for the whole team, one red bottle.
/// </summary>
public class VideoManager : MonoBehaviour
{
	private const int MONEDAS_VIDEO = 10;

	/// <summary>
	/// tipoRecompensa is "Coins", "Energy" or "RedBottle". With no video to show, the header asks to wait for one;
	/// a video closed before its end pays nothing.
	/// </summary>
	public IEnumerator ShowRewardedVideo(string tipoRecompensa)
	{
		Ad video = RewardedVideoRequester.Create().Request();
		if (video == null)
		{
			GameObject.Find(GUIHeaderLogic.GAME_OBJECT_NAME).GetComponent<GUIHeaderLogic>().MostrarVentanaMensaje(LocalizationKeys.ESPERAR_VIDEO);
			yield break;
		}
		video.Start();
		while (!video.IsFinished)
		{
			yield return null;
		}
		if (video.Result.Status != AdStatus.OK || video.Result.Message != AdResult.CloseFinished)
		{
			yield break;
		}

		switch (tipoRecompensa)
		{
			case "Coins":
				GameObject.Find(GUIHeaderLogic.GAME_OBJECT_NAME).GetComponent<GUIHeaderLogic>().UpdateMoneda(MONEDAS_VIDEO, true);
				break;
			case "Energy":
				Singleton<Manager>.Instance.ActualizarEnergiaTodosLosJugadores();
				break;
			case "RedBottle":
				// As a red bottle bought in team management: counted, saved and shown on both labels.
				ObjetoPlayerPref objPlayer = Singleton<Manager>.Instance.objetoplayer;
				objPlayer.botellasrojas++;
				Singleton<Manager>.Instance.ActualizarPlayerPrefBotellaRoja(objPlayer.botellasrojas);
				GUIGestionLogic gestion = FindObjectOfType<GUIGestionLogic>();
				gestion.lbBotellasRojas.text = objPlayer.botellasrojas.ToString();
				gestion.ActualizarBotellasRojasTotales();
				break;
		}
	}
}
