/*
 * One component type serves every management-screen button. Its inspector-chosen function field
 * selects what NGUI's press and click messages do. Most cases forward to the GUIGestionLogic found
 * at Start, passing values from this button's own fields, such as IdJugador, botellas,
 * TotalEstrellas or the parsed price label. OnPress covers hold behaviour: a FillCard button is
 * highlighted and raised while held, and UpLevel runs from press until release. OnClick handles
 * the rest, including unlocking signings by spending power or sending the player to the shop.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class GestionButton : MonoBehaviour
{
    private GUIGestionLogic guiLogic;

    /// <summary>
    /// Nothing, GoToTutorial and ListInvitations match no case in either handler, so a button set
    /// to one of them does nothing.
    /// </summary>
    public enum MenuButtonFunction
    {
        HideInitPanel,
        ShowMarket,
        ShowMenu,
        FillCard,
        FiltrarStar,
        UpLevel,
        ShowPanelSubirNivel,
        HidePanelSubirNivel,
        GoToMatch,
        UpAtributo,
        FillBlueBottle,
        BuyPlayer,
        SellPlayer,
        Nothing,
        UnlockFichaje,
        BuyBlueBottle,  // BOTON COMPRAR BOTELLA AZUL
        BuyRedBottle,   // BOTON COMPRAR BOTELLA ROJA
        HidePanelBottle,
        GoToMenu,
        ShowBuy,
        ShowSell,
        FillRedBottle,
        HideMessageWindowPanel,
        GoToTutorial,
        VoltearCartaJugador,
        VoltearCartaFichaje,
		RVRedBottles,
		ShowPanelEquipaciones,
		HidePanelEquipaciones,
		ComprarEquipacion,
		GoToOnlineMatch,
        ListInvitations,
    }

    /// <summary>
    /// SubirAtributo receives the value's name as text through ToString, so these exact lowercase
    /// names are what it gets, for example "disparo".
    /// </summary>
    public enum TipoAtributo 
    { 
        velocidad, 
        defensa,
        pase,
        regate,
        disparo,
    }

    /// <summary>
    /// The label must hold an integer, because the two bottle purchase cases int.Parse its text,
    /// which throws on empty or non-numeric text.
    /// </summary>
    public UILabel lbPrecioBottle;

    protected const string AUDIO_CLICK_046 = "046 Clic";
    protected const string AUDIO_CLICK_051 = "051 Clic";
    protected const string AUDIO_CLICK_042 = "042 Clic";
    protected const string AUDIO_CANCEL_053 = "053 Cancelar";
    protected const string AUDIO_RELLENAR_BARRA = "055 Rellenar Barra";

    public UISprite filledEnergy;
    /// <summary>
    /// FillCard uses this list to reset the highlight on every card button before selecting the
    /// pressed one.
    /// </summary>
    protected GestionButton[] ScriptBotones;

    protected const string AUDIO_ENERGIA = "060 Vs (Energia)";
    protected const string AUDIO_TRUENO = "061 Vs (Trueno)";

    public UILabel lbValorGlobal;
    public GestionButton.MenuButtonFunction function;
    protected Jugador j;
    public int TotalEstrellas;
    public int botellas;
    public int IdJugador;
    public GestionButton.TipoAtributo Atributo;
    public int torneoFichaje;
    public int poderAumentado;
    public UISprite SpriteSeleccion;
    [HideInInspector]
    public bool estrellaActiva;
    public int precioequipacion;
    public int numEquipacion;
    private VideoManager videomanager;
    private Google_Play_Games_Manager onlineManager;

    void Start()
    {
        // The three lookups run once. ScriptBotones holds only the buttons present at Start, and
        // Find returns null when no object has exactly that name, which makes GetComponent throw.
        guiLogic = FindObjectOfType<GUIGestionLogic>();
        ScriptBotones = FindObjectsOfType<GestionButton>();
        videomanager = GameObject.Find("VideoManagerinGame").GetComponent<VideoManager>();
    }

    /// <summary>
    /// NGUI sends true on press and false on release, and the two switches below must stay paired.
    /// A child widget at depth 5 draws at 15 while held and returns to 5 on release. UpLevel's
    /// disabled button is re-enabled only by the release branch.
    /// </summary>
    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            switch (function)
            {
                case MenuButtonFunction.FillCard:
                    // Slots tagged "Vacio" are skipped on both press and release, which keeps the
                    // depth shift balanced.
                    if (gameObject.tag != "Vacio")
                    {
                        // Each FillCard button gets the unselected sprite first, and only then
                        // does this button get the selected one, so exactly one card shows as
                        // selected.
                        for (int i = 0; i < ScriptBotones.Length; i++)
                        {

                            if (ScriptBotones[i].function == GestionButton.MenuButtonFunction.FillCard)
                            {

                                ScriptBotones[i].SpriteSeleccion.spriteName = "Miniatura_circuloN";
                            }
                        }
                        SpriteSeleccion.spriteName = "Miniatura_circuloS";
                        Singleton<Manager>.Instance.PlaySound("043 Clic");
                        
                        // The object's name is the player's field number and must parse as an
                        // integer, otherwise int.Parse throws.
                        guiLogic.FillCard(int.Parse(gameObject.name), filledEnergy, lbValorGlobal);

                        // GetComponentsInChildren also returns widgets on this object itself.
                        // Raising their depth draws the held card above its neighbours.
                        UIWidget[] widgets = gameObject.GetComponentsInChildren<UIWidget>();
                        
                        for (int i = 0; i < widgets.Length; i++)
                        {
                            widgets[i].depth += 10;
                        }
                    }

                    break;

                case MenuButtonFunction.UpLevel:

                    // The button stays disabled until release. Levelling continues in guiLogic
                    // until the release branch calls StopUpLevel.
                    GetComponent<UIButton>().isEnabled = false;
                    guiLogic.UpLevel();

                    break;
            }
        }

        else
        {
            switch (function)
            {
                case MenuButtonFunction.FillCard:

                    if (gameObject.tag != "Vacio")
                    {
                        UIWidget[] widgets = gameObject.GetComponentsInChildren<UIWidget>();

                        for (int i = 0; i < widgets.Length; i++)
                        {
                            widgets[i].depth -= 10;
                        }
                    }

                    break;

                case MenuButtonFunction.UpLevel:

                    // Levelling is stopped before the button is re-enabled.
                    guiLogic.StopUpLevel();
                    GetComponent<UIButton>().isEnabled = true;

                    break;
            }
        }
    }

    private void OnClick()
    {
        switch (function)
        {
            case MenuButtonFunction.HideInitPanel:

                guiLogic.HidePanelMercado();

                break;

            case MenuButtonFunction.HideMessageWindowPanel:

                guiLogic.HideMessageWindowPanel();

                break;

            case MenuButtonFunction.ShowMarket:
                
                Singleton<Manager>.Instance.PlaySound("043 Clic");
                guiLogic.ShowPanelMercado();
                guiLogic.ShowBuy(true);
                guiLogic.CambiarKeys(true);
                break;

            case MenuButtonFunction.ShowMenu:
                    
                guiLogic.ShowMenu();

                break;

            case MenuButtonFunction.HidePanelBottle:

                guiLogic.HidePanelBottle();

                break;
            
            case MenuButtonFunction.FiltrarStar:

                // The flag is passed before it is toggled, so the first click sends false, the
                // next sends true, and so on. ShowSell and ShowBuy reset it to false.
                guiLogic.FiltrarStar(TotalEstrellas, estrellaActiva);
                estrellaActiva = !estrellaActiva;

                break;

            case MenuButtonFunction.VoltearCartaJugador:

                guiLogic.VoltearCartaGestion();

                break;

            case MenuButtonFunction.VoltearCartaFichaje:

                // The card object is this button's parent, so the button must sit directly under
                // the card.
                guiLogic.VoltearCartaFichaje(transform.parent.gameObject);

                break;

            case MenuButtonFunction.HidePanelSubirNivel:

                guiLogic.HidePanelSubirNivel();

                break;

            case MenuButtonFunction.ShowPanelSubirNivel:

                guiLogic.ShowPanelSubirNivel();

                break;

            case MenuButtonFunction.FillBlueBottle:
                
                guiLogic.FillBlueBottle();

                break;

            case MenuButtonFunction.FillRedBottle:
                
                guiLogic.FillRedBottle();

                break;

            case MenuButtonFunction.UpAtributo:

                guiLogic.SubirAtributo(Atributo.ToString());

                break;
            
            case MenuButtonFunction.GoToMatch:

                Singleton<Manager>.Instance.PlaySound("063 Evento");
                guiLogic.GoToMatch();

                break;

            case MenuButtonFunction.GoToMenu:

                guiLogic.GoToMenu();

                break;

            case MenuButtonFunction.BuyPlayer:
                    
                guiLogic.BuyPlayer(IdJugador);

                break;

            case MenuButtonFunction.SellPlayer:

                guiLogic.SellPlayer(IdJugador);

                break;

                    
            case MenuButtonFunction.UnlockFichaje:

                // Equal power is enough. With poder 500 and poderAumentado 300, the remainder 200
                // is shown and saved. With poder 200 the shop branch runs instead and nothing is
                // spent.
                if(Singleton<Manager>.Instance.objetoplayer.poder >= poderAumentado)
                {
					//ANALYTICS
					string name = "Ampliación mercado";
					// The custom event carries the unlock cost as its only segmentation value.
					Dictionary<string,object> segmentation = new Dictionary<string, object>();
					segmentation.Add("Amplica mercado :", poderAumentado);
					Analytics.CustomEvent(name, segmentation);

                    int temporal = Singleton<Manager>.Instance.objetoplayer.poder - poderAumentado;
                    // This needs a scene object named exactly "lbPower" with a UILabel. The label
                    // is updated directly with the remaining power.
                    GameObject.Find("lbPower").GetComponent<UILabel>().text = temporal.ToString();
                    Singleton<Manager>.Instance.ActualizarPlayerPrefPoder(temporal);

                    guiLogic.AddPlayers(torneoFichaje, transform.parent.gameObject);
                }

                else
                {
                    // Without enough power, the header is put into shop mode, its message window
                    // is hidden, the manager is flagged, and the shop panel is shown before the
                    // store kit's Enlazar runs.
                    GameObject.Find("GUIHeaderLogic").GetComponent<GUIHeaderLogic>().tipoPanel = GUIHeaderLogic.panelActual.esTienda;
                    GameObject.Find("GUIHeaderLogic").GetComponent<GUIHeaderLogic>().HideMessageWindowPanel();
                    Singleton<Manager>.Instance.esTienda = true;
                    Singleton<Manager>.Instance.PlaySound("058 Carta (Aparecer)");
                    FindObjectOfType<GUIHeaderLogic>().ShowPanelTienda();
                    GameObject.Find("StoreSoccerKit").GetComponent<SoccerHeroesStoreKit>().Enlazar();
                }
                
                break;

            case MenuButtonFunction.BuyBlueBottle:

                int preciobb = int.Parse(lbPrecioBottle.text);
                guiLogic.BuyBlueBottle(botellas, preciobb);

                break;

            case MenuButtonFunction.BuyRedBottle:

                int preciorb = int.Parse(lbPrecioBottle.text);
                guiLogic.BuyRedBottle(preciorb);

                break;

            case MenuButtonFunction.ShowSell:

                // The search runs again here instead of using ScriptBotones, so star filters
                // created after Start are included too. Each filter's toggle is switched on and
                // its flag reset, so its next click passes false.
                GestionButton[] aux = FindObjectsOfType<GestionButton>();
                
                for(int i = 0; i < aux.Length; i++)
                {
                    if(aux[i].function == MenuButtonFunction.FiltrarStar)
                    {
                        aux[i].GetComponent<UIToggle>().value = true;
                        aux[i].estrellaActiva = false;
                    }
                }

                guiLogic.ShowSell();

                break;
            
            case MenuButtonFunction.ShowBuy:

                GestionButton[] aux2 = FindObjectsOfType<GestionButton>();
                
                for(int i = 0; i < aux2.Length; i++)
                {
                    if(aux2[i].function == MenuButtonFunction.FiltrarStar)
                    {
                        aux2[i].GetComponent<UIToggle>().value = true;
                        aux2[i].estrellaActiva = false;
                    }
                }

                // Unlike ShowMarket, which passes true, this passes false and opens no panel and
                // calls no CambiarKeys.
                guiLogic.ShowBuy(false);

                break;

			case MenuButtonFunction.RVRedBottles:

				// The coroutine runs on this button, so it stops if this object is disabled or
				// destroyed before the video flow ends.
				StartCoroutine(videomanager.ShowRewardedVideo("RedBottle"));

				break;

			case MenuButtonFunction.ShowPanelEquipaciones:

				guiLogic.showEquipaciones ();
				// CheckEquipaciones runs both after opening the panel and after each purchase, so
				// kit states are rechecked each time.
				guiLogic.CheckEquipaciones ();

				break;

			case MenuButtonFunction.HidePanelEquipaciones:

				guiLogic.hidePanelEquipaciones();

				break;

			case MenuButtonFunction.ComprarEquipacion:

				guiLogic.comprarEquipacion (precioequipacion, numEquipacion);
				guiLogic.CheckEquipaciones ();

				break;

			case MenuButtonFunction.GoToOnlineMatch:

				Singleton<Manager>.Instance.PlaySound("063 Evento");
				guiLogic.GoToMatchOnline();

				break;

            default:

                break;
        }
    }
}
