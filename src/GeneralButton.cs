/*
 * A menu button that, depending on its chosen function, sends its configured power or coin amount
 * to the header logic.
 */
using UnityEngine;

public class GeneralButton : MonoBehaviour
{
    private GUIHeaderLogic guiHeaderLogic;
    public MenuButtonFunction function;
    public enum MenuButtonFunction
    {
        CompraPoder,
        CompraMonedas
    }

    public int poderAumentado;
    public int monedasAumentadas;

    // Use this for initialization
    void Start()
    {
        // The header logic is looked up by object name once, so it must already exist when Start
        // runs.
        guiHeaderLogic = GameObject.Find("GUIHeaderLogic").GetComponent<GUIHeaderLogic>();
    }

    /// <summary>
    /// NGUI calls this by message on click, not by a direct call.
    /// </summary>
    private void OnClick()
    {
        switch (function)
        {
            case MenuButtonFunction.CompraPoder:
                guiHeaderLogic.UpdatePoder(poderAumentado, true);
                break;
            case MenuButtonFunction.CompraMonedas:
                guiHeaderLogic.UpdateMoneda(monedasAumentadas, true);
                break;
            default:
                break;
        }
    }
}
