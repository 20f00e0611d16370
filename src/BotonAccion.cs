/*
 * Each time the button is enabled, it reads the current action type from the game logic's player
 * controller and sets the name label, icon sprite and energy cost label to match. The name label
 * is hidden while these are rewritten and is shown again afterwards.
 */
using UnityEngine;

public class BotonAccion : MonoBehaviour {

    public UILabel lbNombreAccion;
    public UISprite spIconoAccion;
    public UILabel lbCosteEnergia;

    void OnEnable()
    {
        NGUITools.SetActive(lbNombreAccion.gameObject, false);

        // An action type with no case here keeps the text and sprite left over from the previous
        // enabling.
        switch (SingletonGameLogic<GameLogic>.Instance.playerController.tipoAccion)
        {
            case PlayerController.TiposAccion.Pasar:
                lbNombreAccion.text = Localization.Get("Pass");
                spIconoAccion.spriteName = "Icono001_Pasar";
                lbCosteEnergia.text = "-" + 5;
                break;
            case PlayerController.TiposAccion.Chutar:
                lbNombreAccion.text = Localization.Get("Shoot");
                spIconoAccion.spriteName = "Icono014_Chutar";
                // Shooting shows "-10"; the other four listed actions show "-5".
                lbCosteEnergia.text = "-" + 10;
                break;
            case PlayerController.TiposAccion.Entrada:
                lbNombreAccion.text = Localization.Get("Entrada");
                spIconoAccion.spriteName = "Icono010_Entrada";
                lbCosteEnergia.text = "-" + 5;
                break;
            case PlayerController.TiposAccion.Regatear:
                lbNombreAccion.text = Localization.Get("Dribble");
                spIconoAccion.spriteName = "Icono006_Driblar";
                lbCosteEnergia.text = "-" + 5;
                break;
            case PlayerController.TiposAccion.PorteroAtajar:
                lbNombreAccion.text = Localization.Get("Atajar");
                spIconoAccion.spriteName = "Icono019_Atrapar";
                lbCosteEnergia.text = "-" + 5;
                break;
        }

        NGUITools.SetActive(lbNombreAccion.gameObject, true);
    }
}
