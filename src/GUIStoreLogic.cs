/*
 * Static entry that forwards a coin purchase amount to Manager.HacerCompra.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class GUIStoreLogic : MonoBehaviour {
	protected static GameObject Jugador1;

	public static void PurchaseItem(int coinsPurchases){
		Singleton<Manager>.Instance.HacerCompra(coinsPurchases);
	}
}
