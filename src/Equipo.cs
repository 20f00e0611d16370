/*
 * Holds one opponent team's data: power, difficulty, prize, identity, crest and shirt sprite
 * names, and a won flag. The first constructor copies each argument into its field. The second
 * builds an online opponent from the saved score and the manager's division, with a random crest
 * and shirt. Neither constructor sets puntuacionMedia, so it stays 0 unless assigned.
 */
using System;

public class Equipo
{
    [UnityEngine.HideInInspector]
    public int idEquipo;
    [UnityEngine.HideInInspector]
    public int poder;
    [UnityEngine.HideInInspector]
    public string nombre;
    [UnityEngine.HideInInspector]
    public int idTorneo;
    [UnityEngine.HideInInspector]
    public string escudo;
    [UnityEngine.HideInInspector]
    public string camiseta;
    [UnityEngine.HideInInspector]
    public bool ganado;
    [UnityEngine.HideInInspector]
    public string dificultad;
    [UnityEngine.HideInInspector]
    public int cantidadPremio;
    [UnityEngine.HideInInspector]
    public string premio;
    //PUNTUACION MEDIA DEL JUGADORES DEL EQUIPO 
    public int puntuacionMedia;

    public Equipo(int auxPoder, string auxDificultad, int auxCantidadPremio, string auxPremio, int auxIdEquipo, string auxNombre, int auxIdTorneo, string auxEscudo, string auxCamiseta, bool auxGanado)
    {
        poder = auxPoder;
        dificultad = auxDificultad;
        premio = auxPremio;
        cantidadPremio = auxCantidadPremio;
        idEquipo = auxIdEquipo;
        nombre = auxNombre;
        idTorneo = auxIdTorneo;
        escudo = auxEscudo;
        camiseta = auxCamiseta;
        ganado = auxGanado;

    }

    public Equipo(bool esonline)
    {
        // Power is half of the saved score times 100. A SavedScore of 15 gives 15 * 100 / 2 = 750,
        // and the floor applied at the end then raises it.
        poder = SaveLoadTeam.SavedScore * 100 / 2;
        dificultad= string.Empty;
        premio= "botellaazul";
        // The division value is used as the prize amount.
        cantidadPremio= Singleton<Manager>.Instance.division;
        idEquipo= 2;
        nombre= string.Empty;
        idTorneo= 0;
        escudo= string.Empty;
        // With int arguments Random.Range excludes the upper bound, so it returns 1 to 10. Every
        // case below therefore matches, and the empty escudo set above is always replaced.
        switch (UnityEngine.Random.Range(1, 11))
        {
            case 1:
                escudo = "Escudo012";
                break;
            case 2:
                escudo = "Escudo023";
                break;
            case 3:
                escudo = "Escudo074";
                break;
            case 4:
                escudo = "Escudo015";
                break;
            case 5:
                escudo = "Escudo095";
                break;
            case 6:
                escudo = "Escudo084";
                break;
            case 7:
                escudo = "Escudo063";
                break;
            case 8:
                escudo = "Escudo035";
                break;
            case 9:
                escudo = "Escudo052";
                break;
            case 10:
                escudo = "Escudo082";
                break;
        }
        // Range(2,10) yields 2 to 9, giving names from "color002" to "color009".
        camiseta= "color00" + UnityEngine.Random.Range(2,10);
        ganado= true;
        // Any saved score below 20 gives less than 1000 (19 * 100 / 2 = 950), and so does a zero
        // or negative one; all of these are raised to 1000.
        poder = poder< 1000? 1000: poder;
    }
	
}
