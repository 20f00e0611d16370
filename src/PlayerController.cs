/*
 * Turns UI button presses into match actions for the player. The action handlers set tipoAccion,
 * then either open the special-skills panel through ShowHabilidades, when the relevant player has
 * skills of that type, or record the plain action by raising the action flag with no skill. The
 * four button flags latch: setting one raises it, and the first read returns it and clears it, so
 * a press is seen by one poll only. Skill checks read the shared GameLogic singleton, using
 * jugadorTarjeta for BotonEntrarPulsado and BotonAtraparPulsado and jugadorPosesion elsewhere.
 */
using UnityEngine;

public class PlayerController
{
    public enum TiposAccion
    {
        Ninguna,
        Pasar,
        Regatear,
        Chutar,
        Entrada,
        Aguantar,
        PorteroAtajar,
        PorteroDespejar
    }

    /// <summary>
    /// Set before botonAccionPulsado is raised, so a reader of that flag finds the chosen action
    /// already in place.
    /// </summary>
    public TiposAccion tipoAccion;
    /// <summary>
    /// Holds null when the plain action was chosen; every BotonAccionPulsado call overwrites it.
    /// </summary>
    public Habilidad habilidadUsada;

    private bool _botonSacarPulsado;
    /// <summary>
    /// The getter clears the backing field, so two reads after one press give true, then false.
    /// </summary>
    public bool botonSacarPulsado { get { bool _returnValue = _botonSacarPulsado; _botonSacarPulsado = false; return _returnValue; } set { _botonSacarPulsado = value; } }

    private bool _botonAccionesPulsado;
    public bool botonAccionesPulsado { get { bool _returnValue = _botonAccionesPulsado; _botonAccionesPulsado = false; return _returnValue; } set { _botonAccionesPulsado = value; } }

    private bool _botonContinuarPulsado;
    public bool botonContinuarPulsado { get { bool _returnValue = _botonContinuarPulsado; _botonContinuarPulsado = false; return _returnValue; } set { _botonContinuarPulsado = value; } }

    private bool _botonAccionPulsado;
    public bool botonAccionPulsado { get { bool _returnValue = _botonAccionPulsado; _botonAccionPulsado = false; return _returnValue; } set { _botonAccionPulsado = value; } }

    public void BotonSacarPulsado()
    {
        botonSacarPulsado = true;
    }

    public void BotonEntrarPulsado()
    {
        tipoAccion = TiposAccion.Entrada;
        // The tackle is checked against jugadorTarjeta, and the panel lists that player's skills,
        // not those of the player in possession.
        if (SingletonGameLogic<GameLogic>.Instance.jugadorTarjeta.tieneHabilidadesDelTipo(tipoAccion))
        {
            ShowHabilidades(tipoAccion, SingletonGameLogic<GameLogic>.Instance.jugadorTarjeta);
        }
        else
        {
            BotonAccionPulsado();
        }
    }

    public void BotonAtraparPulsado()
    {
        tipoAccion = TiposAccion.PorteroAtajar;
        // Like the tackle, the save is checked against jugadorTarjeta.
        if (SingletonGameLogic<GameLogic>.Instance.jugadorTarjeta.tieneHabilidadesDelTipo(tipoAccion))
        {
            ShowHabilidades(tipoAccion, SingletonGameLogic<GameLogic>.Instance.jugadorTarjeta);
        }
        else
        {
            BotonAccionPulsado();
        }
    }

    public void BotonDespejarPulsado()
    {
        // There is no skill check here, so a clearance is always recorded as a plain action with a
        // null habilidadUsada.
        tipoAccion = TiposAccion.PorteroDespejar;
        BotonAccionPulsado();
    }

    public void BotonContinuarPulsado()
    {
        // The game logic is notified before the flag is raised.
        SingletonGameLogic<GameLogic>.Instance.NotificaJugadoresContinuar();
        botonContinuarPulsado = true;
    }

    public void BotonMostrarAccionesPulsado()
    {
        botonAccionesPulsado = true;
    }
    public void BotonAccionPulsado(Habilidad hab = null)
    {
        // Both stores happen on every call, so a plain press after a skill press resets
        // habilidadUsada to null.
        habilidadUsada = hab;
        botonAccionPulsado = true;
    }

	public void Aguantar()
    {
        tipoAccion = TiposAccion.Aguantar;
        BotonAccionPulsado();
    }

    public void Entrar()
    {
        tipoAccion = TiposAccion.Entrada;
        // This is the same tackle flow as BotonEntrarPulsado, but it checks the player in
        // possession.
        if (SingletonGameLogic<GameLogic>.Instance.jugadorPosesion.tieneHabilidadesDelTipo(tipoAccion))
        {
            ShowHabilidades(tipoAccion);
        }
        else
        {
            BotonAccionPulsado();
        }
    }

    public void MostrarAccionesPasar()
    {
        tipoAccion = TiposAccion.Pasar;
        // A pass opens the panel with no skill check; with zero skills, ShowHabilidades hides both
        // special buttons, leaving btPaseNormal.
        ShowHabilidades(tipoAccion);
    }

    public void MostrarAccionesChutar()
    {
        // Restores opaque white on every object tagged equipousuario except those whose sprite is
        // ball; each tagged object needs a UISprite.
        GameObject[] todos = GameObject.FindGameObjectsWithTag("equipousuario");
        for (int cont = 0; cont < todos.Length; cont++)
        {
            if (todos[cont].GetComponent<UISprite>().spriteName != "ball")
                todos[cont].GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
        }
        tipoAccion = TiposAccion.Chutar;
        if (SingletonGameLogic<GameLogic>.Instance.jugadorPosesion.tieneHabilidadesDelTipo(tipoAccion))
        {
            ShowHabilidades(tipoAccion);
        }
        else
        {
            BotonAccionPulsado();
        }
    }

    public void BotonRegatearPulsado()
    {
        GameObject[] todos = GameObject.FindGameObjectsWithTag("equipousuario");
        for (int cont = 0; cont < todos.Length; cont++)
        {
            if (todos[cont].GetComponent<UISprite>().spriteName != "ball")
                todos[cont].GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
        }
        tipoAccion = TiposAccion.Regatear;
        if (SingletonGameLogic<GameLogic>.Instance.jugadorPosesion.tieneHabilidadesDelTipo(tipoAccion))
        {
            
            ShowHabilidades(tipoAccion);
        }
        else
        {
            BotonAccionPulsado();
        }
    }

    static void ShowHabilidades(TiposAccion tipoAccion, JugadorCampo jugador = null)
    {
        if (jugador == null)
        {
            // When no player is given, the skills come from the player in possession.
            jugador = SingletonGameLogic<GameLogic>.Instance.jugadorPosesion;
        }

        var habilidadesDelTipo = jugador.datos.GetHabilidadesDelTipo(tipoAccion);

        string habilidad1Name = string.Empty;
        string habilidad2Name = string.Empty;

        // The first two skills give the sprite names of the two buttons they are set on; a skill
        // with a null poder leaves its button's name empty.
        for (int i = 0; i < habilidadesDelTipo.Count && i < 2; i++)
        {
            var item = habilidadesDelTipo[i];
            if (item.poder != null)
            {
                if (i == 0)
                {
                    habilidad1Name = item.poder.ToString();
                }
                else
                {
                    habilidad2Name = item.poder.ToString();
                }
            }
        }
        // A count of 0 hides both special buttons. A count of 1 shows btEspecial1 at x -144 with
        // the normal button at 0. A count of 2 or more shows both buttons, at -144 and 144. With
        // three skills, the first two are bound and the third is never shown.
        switch (habilidadesDelTipo.Count)
        {
            case 0:
                NGUITools.SetActive(SingletonGameLogic<GameLogic>.Instance.gui.btEspecial1.gameObject, false);
                NGUITools.SetActive(SingletonGameLogic<GameLogic>.Instance.gui.btEspecial2.gameObject, false);
                break;
            case 1:
                // The button keeps the skill object itself, so a press can pass it on as the used
                // skill.
                SingletonGameLogic<GameLogic>.Instance.gui.btEspecial1.GetComponent<BotonEspecial>().habilidad = habilidadesDelTipo[0];
                SingletonGameLogic<GameLogic>.Instance.gui.btEspecial1.transform.localPosition = new Vector3(-144, 0, 0);
                SingletonGameLogic<GameLogic>.Instance.gui.btPaseNormal.transform.localPosition = new Vector3(0, 0, 0);
                NGUITools.SetActive(SingletonGameLogic<GameLogic>.Instance.gui.btEspecial1.gameObject, true);
                NGUITools.SetActive(SingletonGameLogic<GameLogic>.Instance.gui.btEspecial2.gameObject, false);
                // This is empty when the first skill's poder is null.
                SingletonGameLogic<GameLogic>.Instance.gui.spEspecial1.spriteName = habilidad1Name;
                break;
            default:
                SingletonGameLogic<GameLogic>.Instance.gui.btEspecial1.GetComponent<BotonEspecial>().habilidad = habilidadesDelTipo[0];
                SingletonGameLogic<GameLogic>.Instance.gui.btEspecial2.GetComponent<BotonEspecial>().habilidad = habilidadesDelTipo[1];
                SingletonGameLogic<GameLogic>.Instance.gui.btEspecial1.transform.localPosition = new Vector3(-144, 0, 0);
                SingletonGameLogic<GameLogic>.Instance.gui.btEspecial2.transform.localPosition = new Vector3(144, 0, 0);
                SingletonGameLogic<GameLogic>.Instance.gui.btPaseNormal.transform.localPosition = new Vector3(0, 0, 0);
                NGUITools.SetActive(SingletonGameLogic<GameLogic>.Instance.gui.btEspecial1.gameObject, true);
                NGUITools.SetActive(SingletonGameLogic<GameLogic>.Instance.gui.btEspecial2.gameObject, true);
                SingletonGameLogic<GameLogic>.Instance.gui.spEspecial1.spriteName = habilidad1Name;
                SingletonGameLogic<GameLogic>.Instance.gui.spEspecial2.spriteName = habilidad2Name;
                break;
        }

        // The panel is shown only after the buttons are configured. Reposition then lays the grid
        // out again, since which children are active may have changed.
        SingletonGameLogic<GameLogic>.Instance.gui.ShowPanelPasar();
        SingletonGameLogic<GameLogic>.Instance.gui.botonesPasar.GetComponent<UIGrid>().Reposition();

    }
}
