/*
 * Shows the skill's energy cost when enabled and, when clicked, gives that skill to the player
 * controller as the one used.
 */
using UnityEngine;

public class BotonEspecial : MonoBehaviour
{

    public Habilidad habilidad;


    public UISprite spIconoAccion;
    public UILabel lbCosteEnergia;


    void OnEnable()
    {
        lbCosteEnergia.text = "-" + habilidad.energia;
    }

    void OnClick()
    {
        SingletonGameLogic<GameLogic>.Instance.playerController.habilidadUsada = habilidad;
    }
}
