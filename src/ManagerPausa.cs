/*
 * Static helpers block input and show a dark backdrop. Start caches the MeshRenderer of the scene
 * object "FondoNegro", which PonerFondoNegro needs, and the blocking helpers switch Colliders
 * found in the scene.
 */
using UnityEngine;

public class ManagerPausa : MonoBehaviour {

    public static MeshRenderer FondoNegro;

    void Start()
    {
        FondoNegro = GameObject.Find("FondoNegro").GetComponent<MeshRenderer>();
    }

    #region //************ PUBLIC FUNCTIONS ************ 
    public static void BloquearBotonesTodos(bool habilitar)
    {
        foreach (Collider i in GameObject.FindObjectsOfType(typeof(Collider)) as Collider[])
        {
            i.enabled = habilitar;
        }
    }

    public static void PonerFondoNegro(bool Pausa)
    {
        FondoNegro.enabled = Pausa;
    }

    /// <summary>
    /// Sets every collider first and then the listed ones the opposite way, so with IsBloqueo true
    /// only the listed ones stay enabled.
    /// </summary>
    public static void BloquearBotonesExceptoVarios(Collider[] _ColliderBoton, bool IsBloqueo)
    {
        BloquearBotonesTodos(!IsBloqueo);//deshabilitamos todos los botones

        for (int i = 0; i < _ColliderBoton.Length; i++)//habilitamos solo los que queramos mientras habilitamos
        {
            _ColliderBoton[i].enabled = IsBloqueo;
        }

    }
    #endregion //************ PUBLIC FUNCTIONS************
}
