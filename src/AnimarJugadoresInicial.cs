/*
 * On Start, clones the first player in Manager.Instance.jugadores whose idEquipo is 1 and has
 * GUIGestionLogic fill an energy bar and value label from that clone's numerocampo. It then slides
 * each JugadoresIniciales entry to its PosicionTweenFinal, one per timer tick, using the shared
 * counter i.
 */
using UnityEngine;

public class AnimarJugadoresInicial : MonoBehaviour 
{
	protected int i;
	public CampoDragDropItem[] JugadoresIniciales;
	
	protected Jugador jugadorEquipo;
	protected const int VALOR_UNO = 1;
	
	
	// POSICION (EN EL TWEEN) DEL BANQUILLO NO UTILIZADO EN INICIAL.UNITY
	public UIGrid GridBanquillo;
	
	public UILabel lbValorGlobalAUx;
	public UISprite FilledEnergiaCampo;
	public CampoDragDropItem jugador_12;
	public CampoDragDropItem jugador_13;
	public CampoDragDropItem jugador_14;
	public CampoDragDropItem jugador_15;
	
	void Start () 
	{
		foreach(Jugador jugador in Manager.Instance.jugadores)
		{
			if(jugador.idEquipo == VALOR_UNO)
			{
				jugadorEquipo = jugador.Clone();
				break;
			}
		}
		
		IniciarBanquillo();
		
		GUIGestionLogic gestionLogic = FindObjectOfType(typeof(GUIGestionLogic)) as GUIGestionLogic;
		// Needs at least one player with idEquipo 1, or jugadorEquipo is still null here.
		gestionLogic.FillCard(jugadorEquipo.numerocampo, FilledEnergiaCampo, lbValorGlobalAUx);
		
		// The first tick is at 0.3 s and the rest follow every 0.14 s, so the 0.2 s moves overlap.
		// With 11 players the last move starts at 0.3 + 10 × 0.14 = 1.7 s.
		InvokeRepeating("AnimarTween", 0.3f, 0.14f);
	}
	//---------------------------------------------------------------------------------------------------------------
	public void IniciarBanquillo()
	{
	}
	
	//---------------------------------------------------------------------------------------------------------------
	private void AnimarTween()
	{
		// i is never reset, so each entry is moved once and then the timer stops itself.
		if(i < JugadoresIniciales.Length)
		{
			Manager.Instance.PlaySound("Sacar jugadores");		
			iTween.MoveTo(JugadoresIniciales[i].gameObject, iTween.Hash("x", JugadoresIniciales[i].PosicionTweenFinal.x,"y", JugadoresIniciales[i].PosicionTweenFinal.y, "time",0.2f, "easetype", iTween.EaseType.easeInOutSine, "islocal",true));

			i++;
		}
		else
		{
			CancelInvoke("AnimarTween");
		}	
	}	
}
