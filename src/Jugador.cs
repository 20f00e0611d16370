/*
 * Holds one player's data (identity, position, team, attribute values, energy, experience, level,
 * prices, image and skin strings, and three skill ids) and works out which of its skills can be
 * used. Skill objects are not stored: each read of habilidades resolves the ids through
 * Manager.Instance.habilidades, and GetHabilidadesDelTipo filters that fresh list by action and
 * current energy. Players sort by numerocampo, and Clone gives a field-by-field copy.
 */
using UnityEngine;
using System.Collections.Generic;

public class Jugador : System.IComparable<Jugador>
{
    //-------------------
    // Public Properties
    //-------------------
    [HideInInspector]
    public int idjugador;
    [HideInInspector]
    public int numerocampo;
    [HideInInspector]
    public string nombre;
    [HideInInspector]
    public string posicion;
    [HideInInspector]
    public int idEquipo;
    [HideInInspector]
    public int valorglobal;
    [HideInInspector]
    public int valorvelocidad;
    [HideInInspector]
    public int valordefensa;
    [HideInInspector]
    public int valorregate;
    [HideInInspector]
    public int valordisparo;
    [HideInInspector]
    public int valorpase;
    [HideInInspector]
    public int valorenergiaactual;
    [HideInInspector]
    public int valorenergiamaxima;
    [HideInInspector]
    public int valorexperienciaactual;
    [HideInInspector]
    public int valorexperienciamaxima;
    [HideInInspector]
    public int valornivelactual;
    [HideInInspector]
    public int valornivelmaximo;
    [HideInInspector]
    public string valorfoto;
    [HideInInspector]
    public int valorEstrellas;
    [HideInInspector]
    public string valorEsTitular;
    [HideInInspector]
    public int valorPrecioMoneda;
    [HideInInspector]
    public int valorPrecioPoder;
    [HideInInspector]
    public string valorPiel;
    /// <summary>
    /// There are three skill slots. The value 0 marks an empty slot; any other value is used as an
    /// index into Manager.Instance.habilidades.
    /// </summary>
    [HideInInspector]
    public int idHabilidad1;
    [HideInInspector]
    public int idHabilidad2;
    [HideInInspector]
    public int idHabilidad3;

    /// <summary>
    /// Builds a player from the supplied values only. The signature puts pase before regate and
    /// disparo, and the assignments go by name, so callers must pass values in this order.
    /// </summary>
    public Jugador(int auxIdJugador, int auxNumeroCampo, string auxNombre, string auxPosicion, int auxIdEquipo, int auxGlobal, int auxVelocidad, int auxDefensa, int auxPase, int auxRegate, int auxDisparo, int auxEnergiaActual, int auxEnergiaMaxima, int auxExperienciaActual, int auxExperienciaMaxima, int auxNivelActual, int auxNivelMaximo, string auxFoto, int auxEstrellas, string auxEsTitular, int auxPrecioMoneda, int auxPrecioPoder, string auxPiel, int idHabilidad1, int idHabilidad2, int idHabilidad3)
    {
        //-------------------
        // BASES DE DATOS //
        //-------------------

        this.idjugador = auxIdJugador;
        this.numerocampo = auxNumeroCampo;
        this.nombre = auxNombre;
        this.posicion = auxPosicion;
        this.idEquipo = auxIdEquipo;

        this.valorvelocidad = auxVelocidad;
        this.valordefensa = auxDefensa;
        this.valorpase = auxPase;
        this.valordisparo = auxDisparo;
        this.valorregate = auxRegate;
        this.valorenergiaactual = auxEnergiaActual;
        this.valorenergiamaxima = auxEnergiaMaxima;
        this.valorexperienciaactual = auxExperienciaActual;
        this.valorexperienciamaxima = auxExperienciaMaxima;
        this.valornivelactual = auxNivelActual;
        this.valornivelmaximo = auxNivelMaximo;
        this.valorfoto = auxFoto;
        this.valorEstrellas = auxEstrellas;
        this.valorEsTitular = auxEsTitular;
        this.valorPrecioMoneda = auxPrecioMoneda;
        this.valorPrecioPoder = auxPrecioPoder;
        this.valorPiel = auxPiel;
        this.idHabilidad1 = idHabilidad1;
        this.idHabilidad2 = idHabilidad2;
        this.idHabilidad3 = idHabilidad3;

        this.valorglobal = auxGlobal;
    }

    /// <summary>
    /// Takes the numeric values from the caller and looks up name, position, photo, starter flag
    /// and skin in CargarBBDD.Instance by player id. The team id is set to 2.
    /// </summary>
    public Jugador(int auxIdJugador, int auxNumeroCampo, int auxIdEquipo, int auxGlobal, int auxVelocidad, int auxDefensa, int auxPase, int auxRegate, int auxDisparo, int auxEnergiaActual, int auxEnergiaMaxima, int auxExperienciaActual, int auxExperienciaMaxima, int auxNivelActual, int auxNivelMaximo, int auxEstrellas, int auxPrecioMoneda, int auxPrecioPoder, int idHabilidad1, int idHabilidad2, int idHabilidad3)
    {
        //-------------------
        // BASES DE DATOS //
        //-------------------

        this.idjugador = auxIdJugador;
        this.numerocampo = auxNumeroCampo;
        // idjugador is assigned above because every CargarBBDD lookup here is keyed on it.
        this.nombre = CargarBBDD.Instance.getNombre(idjugador);
        this.posicion = CargarBBDD.Instance.getPosicion(idjugador);
        this.idEquipo = 2;

        this.valorvelocidad = auxVelocidad;
        this.valordefensa = auxDefensa;
        this.valorpase = auxPase;
        this.valordisparo = auxDisparo;
        this.valorregate = auxRegate;
        this.valorenergiaactual = auxEnergiaActual;
        this.valorenergiamaxima = auxEnergiaMaxima;
        this.valorexperienciaactual = auxExperienciaActual;
        this.valorexperienciamaxima = auxExperienciaMaxima;
        this.valornivelactual = auxNivelActual;
        this.valornivelmaximo = auxNivelMaximo;
        this.valorfoto = CargarBBDD.Instance.getfoto(idjugador);
        this.valorEstrellas = auxEstrellas;
        this.valorEsTitular = CargarBBDD.Instance.getestitular(idjugador);
        this.valorPrecioMoneda = auxPrecioMoneda;
        this.valorPrecioPoder = auxPrecioPoder;
        this.valorPiel = CargarBBDD.Instance.getpiel(idjugador);
        this.idHabilidad1 = idHabilidad1;
        this.idHabilidad2 = idHabilidad2;
        this.idHabilidad3 = idHabilidad3;

        this.valorglobal = auxGlobal;
    }

    /// <summary>
    /// Not cached: each read builds a new list, so later changes to the ids show up on the next
    /// read.
    /// </summary>
    public List<Habilidad> habilidades
    {
        get { return GetHabilidadesEspeciales(); }
    }

    /// <summary>
    /// Reads slots 1, 2 and 3 in order and leaves out null results, so ids 5, 0, 8 give a two-item
    /// list. The same id in two slots adds that skill twice.
    /// </summary>
    private List<Habilidad> GetHabilidadesEspeciales()
    {
        List<Habilidad> lista = new List<Habilidad>();
        Habilidad habilidadTemp = null;

        habilidadTemp = GetHabilidad(idHabilidad1);
        if (habilidadTemp != null)
        {
            lista.Add(habilidadTemp);
        }

        habilidadTemp = GetHabilidad(idHabilidad2);
        if (habilidadTemp != null)
        {
            lista.Add(habilidadTemp);
        }

        habilidadTemp = GetHabilidad(idHabilidad3);
        if (habilidadTemp != null)
        {
            lista.Add(habilidadTemp);
        }

        return lista;
    }

    Habilidad GetHabilidad(int idHabilidad)
    {
        return idHabilidad != 0 ? Manager.Instance.habilidades[idHabilidad] : null;
    }

    /// <summary>
    /// Orders by numerocampo only, so field number 3 sorts before 10, and equal numbers compare as
    /// 0.
    /// </summary>
    public int CompareTo(Jugador other)
    {
        return this.numerocampo.CompareTo(other.numerocampo);
    }

    public Jugador Clone()
    {
        // Makes a shallow copy with MemberwiseClone. Every field is an int or a string, so the
        // copy shares no mutable state with the original.
        return (Jugador)this.MemberwiseClone();
    }

    /// <summary>
    /// Keeps the skills whose atributo matches the action (Chutar "disparo", Entrada "entrada",
    /// Pasar "pase", Regatear "regate", PorteroAtajar "atrapar") and whose energia cost does not
    /// exceed current energy. With valorenergiaactual 30, a cost of 30 is kept and 31 is dropped.
    /// Any other action gets an empty list.
    /// </summary>
    public List<Habilidad> GetHabilidadesDelTipo(PlayerController.TiposAccion tipo)
    {
        switch (tipo)
        {
            case PlayerController.TiposAccion.Chutar:
                return habilidades.FindAll(h => h.atributo == "disparo" && !(h.energia > valorenergiaactual));

            case PlayerController.TiposAccion.Entrada:
                return habilidades.FindAll(h => h.atributo == "entrada" && !(h.energia > valorenergiaactual));

            case PlayerController.TiposAccion.Pasar:
                return habilidades.FindAll(h => h.atributo == "pase" && !(h.energia > valorenergiaactual));

            case PlayerController.TiposAccion.Regatear:
                return habilidades.FindAll(h => h.atributo == "regate" && !(h.energia > valorenergiaactual));

            case PlayerController.TiposAccion.PorteroAtajar:
                return habilidades.FindAll(h => h.atributo == "atrapar" && !(h.energia > valorenergiaactual));

            default:
                return new List<Habilidad>();
        }
    }
}
