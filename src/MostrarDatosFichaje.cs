/*
 * Fills a signing card's labels and photo sprite from the values passed to RellenarDatos, and
 * keeps the star count in totalEstrellas. Each numeric value is written as plain text, and energy
 * and experience are shown as fractions.
 */
using UnityEngine;

public class MostrarDatosFichaje : MonoBehaviour
{
    public UILabel valorVelocidad;
    public UILabel valorDefensa;
    public UILabel valorRegate;
    public UILabel valorPase;
    public UILabel valorDisparo;
    public UILabel valorGlobal;
    public UILabel valorEnergia;
    public UILabel valorExperiencia;
    public UILabel valorNombre;
    public UILabel valorPosicion;
    public UILabel valorPrecioMoneda;
    public UILabel valorPrecioPoder;
    public UISprite valorFoto;
    public UISprite valorEstrellas;
    public UISprite valorCuerpo;
    public UILabel lbBuy;
    public int totalEstrellas;
    public GameObject rellenocarta;

    public void RellenarDatos(int id, int Velocidad, int Defensa, int Regate, int Pase, int Disparo, int Global, int Energia, int ExperienciaActual, int ExperienciaMaxima, string Nombre, string Posicion, int PrecioMoneda, int PrecioPoder, int Estrellas, string foto, int NivelActual, int NivelMaximo)
    {
        totalEstrellas = Estrellas;

        valorVelocidad.text = Velocidad.ToString();
        valorDefensa.text = Defensa.ToString();
        valorRegate.text = Regate.ToString();
        valorPase.text = Pase.ToString();
        valorDisparo.text = Disparo.ToString();
        valorGlobal.text = Global.ToString();
        // Energy always shows out of a fixed 100, so 40 becomes "40/100".
        valorEnergia.text = Energia.ToString() + "/100";
        // Nombre and Posicion must not be null, because calling ToString on a null string throws.
        valorNombre.text = Nombre.ToString();
        // There is a space after the slash, so 120 and 300 show as "120/ 300".
        valorExperiencia.text = ExperienciaActual.ToString() + "/ " + ExperienciaMaxima.ToString();
        valorPosicion.text = Posicion.ToString();
        valorPrecioMoneda.text = PrecioMoneda.ToString();
        valorPrecioPoder.text = PrecioPoder.ToString();
        // The sprite name is the photo name with "_fron" appended, so every photo needs a matching
        // sprite in the atlas.
        valorFoto.spriteName = foto + "_fron";
    }

    public void ActivarBotonComprar()
    {
    }

}
