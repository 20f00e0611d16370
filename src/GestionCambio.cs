/*
 * Holds only static fields, so each value is shared by every instance of the class; it defines no
 * methods.
 */
using UnityEngine;

public class GestionCambio : MonoBehaviour
{
    protected static GameObject Jugador1 = null;
    protected static GameObject Jugador2;
    public static int JugadorActivo;
    public static int CantidadEstrellas;
    public static Transform JugadorPulsado;
    public static bool estaComprando;
    public static bool estaVendiendo;
}
