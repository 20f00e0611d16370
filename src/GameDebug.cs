/*
 * Draws a debug overlay on every GUI pass: fixed title and version labels, plus labels showing the
 * static debug strings that other code can set. Positions are offsets from the screen centre in
 * two rows, at y 5 and y 20. The component also quits the application when Escape is pressed.
 */
using UnityEngine;

public class GameDebug : MonoBehaviour {

	public GUIStyle debugStyle;
    /// <summary>
    /// These statics are shared by every instance. Labels show the text "null" until they are
    /// written. debugB starts as a null reference, which concatenates as empty text.
    /// </summary>
    public static string debugA = "null";
    public static string debugB;
    public static string debugC = "null";
    public static string debugD = "null";
    public static string debugE = "null";
    public static string debugF = "null";
    public static string debugG = "null";
    public static string debugH = "null";

    void OnGUI()
    {
		GUI.Label(new Rect(30, 20, 100, 20), "( GAME )",debugStyle);
        GUI.Label(new Rect(30, 5, 100, 20), "Proyecto Soccer  v 0.1.27 ",debugStyle);
        GUI.Label(new Rect((Screen.width / 2) - 250, 20, 100, 20), "Def_Player "+ debugE,debugStyle);
        GUI.Label(new Rect((Screen.width / 2) - 250, 5, 100, 20), "Ata_Player "+ debugF,debugStyle);
        GUI.Label(new Rect((Screen.width / 2)-50, 20, 100, 20), "Def_Cpu "+debugG,debugStyle);
        GUI.Label(new Rect((Screen.width / 2)-50, 5, 100, 20), "Ata_Cpu "+debugH,debugStyle);
        GUI.Label(new Rect((Screen.width / 2) + 130, 20, 100, 20), "Player: " + debugC,debugStyle);
        GUI.Label(new Rect((Screen.width / 2) + 130, 5, 100, 20), "Cpu: " + debugD,debugStyle);
        GUI.Label(new Rect((Screen.width / 2) + 272, 5, 100, 20), "WhoHasBall? " + debugB, debugStyle);     
    }

    void Update()
    {
        // GetKeyDown fires once per press, not while the key is held. Application.Quit has no
        // effect inside the Unity editor.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
