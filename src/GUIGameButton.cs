/*
 * Turns NGUI clicks and presses on a button into game actions, chosen by the GameButtonFunction
 * set in the inspector. Most cases play a click or event sound first. Each case then calls either
 * the player controller held by the GameLogic singleton or the GUIIngameLogic panel found at
 * Start. ShowCampoAcciones is handled only on press and release, not on click.
 */
using UnityEngine;

public class GUIGameButton : MonoBehaviour
{
	public enum GameButtonFunction
	{
		Sacar,
		Esperar,
		ShowPausa,
		SeleccionJugadorPase,
		ShowCampoAcciones,
		VoltearCartaJugador,
		Continuar,
		Regatear,
		Pasar,
		Chutar,
		AccionNormal,
		Accion,
		Atras,
		HidePausa,
		GoToMenu,
		Despejar,
		Atrapar,
		Aguantar,
		Entrar,
		Ganado,
		Perdido,
		GoToMenuFinish,
		ExitGame,
	}

	/// <summary>
	/// Picked per button; a value with no case in OnClick or OnPress makes the button do nothing.
	/// </summary>
	public GameButtonFunction function;

	/// <summary>
	/// Looked up once in Start; FindObjectOfType gives null if the scene has no GUIIngameLogic, and
	/// the cases that use gui would then throw.
	/// </summary>
	[HideInInspector]
	public GUIIngameLogic gui;


	void Start ()
	{
		gui = GameObject.FindObjectOfType<GUIIngameLogic>();
	}
	
	void OnClick ()
	{
		switch (function)
		{
		case GameButtonFunction.Sacar:
			{
				SingletonGameLogic<GameLogic>.Instance.playerController.BotonSacarPulsado ();
				break;
			}
		case GameButtonFunction.Esperar:
			{
				Singleton<Manager>.Instance.PlaySound ("043 Clic");

				SingletonGameLogic<GameLogic>.Instance.playerController.BotonMostrarAccionesPulsado ();
				break;
			}
		case GameButtonFunction.Pasar:
			{
				// Clears the entry flag before the passing choice is shown.
				SingletonGameLogic<GameLogic>.Instance.isEntrada = false;
				GameObject[] jugadoresUsuario = GameObject.FindGameObjectsWithTag ("equipousuario");
				for (int i = 0; i < jugadoresUsuario.Length; i++ )
				{
					// The ball shares the user-team tag; skipping it means only the players start
					// their scale tween.
					if(jugadoresUsuario[i].GetComponent<UISprite>().spriteName == "ball")
						continue;
					else
						jugadoresUsuario[i].GetComponent<TweenScale>().enabled = true;
				}
				// Rivals are dimmed to half alpha while the user makes the passing choice.
				GameObject[] jugadoresRival = GameObject.FindGameObjectsWithTag ("equiporival");
				for (int i = 0; i < jugadoresRival.Length; i++ )
					jugadoresRival[i].GetComponent<UISprite>().color = new Color(1f,1f,1f, 0.5f);
				
				Singleton<Manager>.Instance.PlaySound ("043 Clic");

				SingletonGameLogic<GameLogic>.Instance.playerController.MostrarAccionesPasar ();
				break;
			}
		case GameButtonFunction.Chutar:
			{
				Singleton<Manager>.Instance.PlaySound ("043 Clic");
				SingletonGameLogic<GameLogic>.Instance.playerController.MostrarAccionesChutar ();
				break;
			}
		case GameButtonFunction.Regatear:
			{
				Singleton<Manager>.Instance.PlaySound ("043 Clic");

				SingletonGameLogic<GameLogic>.Instance.playerController.BotonRegatearPulsado ();
				break;
			}
		case GameButtonFunction.Accion:
			{
				// Stays null for a plain action button; a BotonEspecial on the same object
				// supplies its habilidad instead.
				Habilidad habilidad = null;
				if(GetComponent<BotonEspecial>()) {
					habilidad = GetComponent<BotonEspecial>().habilidad;
				}
				SingletonGameLogic<GameLogic>.Instance.playerController.BotonAccionPulsado (habilidad);
				break;
			}
		case GameButtonFunction.ShowPausa:
			{
				gui.ShowPanelPausa ();
				break;
			}
		case GameButtonFunction.SeleccionJugadorPase:
			{
				Singleton<Manager>.Instance.PlaySound ("043 Clic");

				// The button sits on a player object, so that object's JugadorCampo is the player
				// passed on as the selection.
				JugadorCampo jugador = GetComponent<JugadorCampo> ();
				gui.SeleccionarJugadorPase (jugador);
				break;
			}
		case GameButtonFunction.VoltearCartaJugador:
			{
				gui.VoltearCarta ();
				break;
			}
		case GameButtonFunction.Continuar:
			{
				Singleton<Manager>.Instance.PlaySound ("043 Clic");
				SingletonGameLogic<GameLogic>.Instance.playerController.BotonContinuarPulsado ();
				break;
			}
		case GameButtonFunction.Atras:
			{
				Singleton<Manager>.Instance.PlaySound ("052 Cancelar");

				gui.Atras ();
				break;
			}
		case GameButtonFunction.HidePausa:
			{
				gui.HidePanelPausa ();
				break;
			}
		case GameButtonFunction.GoToMenu:
			{
				Singleton<Manager>.Instance.PlaySound ("063 Evento");
				// Only this exit logs the abandon event; Perdido reaches the same GoToMenu without
				// it.
				UnityEngine.Analytics.Analytics.CustomEvent("Partido abandonado");
				gui.GoToMenu ();
				break;
			}
		case GameButtonFunction.Ganado: 
			{
				Singleton<Manager>.Instance.PlaySound ("063 Evento");

				gui.GoToMenuGanado();
				break;
			}

		case GameButtonFunction.Perdido: 
			{
				Singleton<Manager>.Instance.PlaySound ("063 Evento");

				gui.GoToMenu();
				break;
			}

		case GameButtonFunction.GoToMenuFinish:
			{
				Singleton<Manager>.Instance.PlaySound ("063 Evento");
				gui.GoToMenuFinish ();
				break;
			}
		case GameButtonFunction.Despejar:
			{
				Singleton<Manager>.Instance.PlaySound ("043 Clic");
				SingletonGameLogic<GameLogic>.Instance.playerController.BotonDespejarPulsado ();
				break;
			}
		case GameButtonFunction.Atrapar:
			{
				Singleton<Manager>.Instance.PlaySound ("043 Clic");

				SingletonGameLogic<GameLogic>.Instance.playerController.BotonAtraparPulsado ();
				break;
			}
		case GameButtonFunction.Aguantar:
			{
				Singleton<Manager>.Instance.PlaySound ("043 Clic");

				SingletonGameLogic<GameLogic>.Instance.playerController.Aguantar();
				break;
			}
		case GameButtonFunction.Entrar:
			{
				Singleton<Manager>.Instance.PlaySound ("043 Clic");

				SingletonGameLogic<GameLogic>.Instance.playerController.BotonEntrarPulsado ();
				break;
			}
		case GameButtonFunction.ExitGame: 
			{
				Singleton<Manager>.Instance.PlaySound ("043 Clic");

				gui.ExitGame();
				break;
			}
		}
	}

	/// <summary>
	/// NGUI sends true on press and false on release, so the actions panel shows only while the
	/// button is held.
	/// </summary>
	void OnPress (bool pressed)
	{
		switch (function)
		{
		case GameButtonFunction.ShowCampoAcciones:
			{
				gui.ShowCampoAcciones(pressed);
				break;
			}	
		}
	}
}
