/*
 * Half a second after Start, fetches the player for this field slot from Manager and shows their
 * position, face, energy fill, stars and global rating. When the player's position does not fit
 * the slot, the rating is halved and drawn in red.
 */
using UnityEngine;

public class RecuperarJugadorCampo : MonoBehaviour
{

    public UILabel lbGlobal;
    public UILabel lbPosicion;
    public UISprite spEnergia;
    protected Jugador j;
    public UISprite FotoCara;
    public Vector2 PosicionTweenFinal;
    public float TiempoEspera;
    public bool ColorRed = false;
    public UISprite spEstrellas;

    void Start()
    {

        // Invoke calls the method by name, so renaming InicializarObjetos breaks this call without
        // a compile error.
        Invoke("InicializarObjetos", 0.5f);

    }

    public void InicializarObjetos()
    {
        float energiaActual = 0;
        float energiaMaxima = 0;
        float cuentaEnergia = 0;

        // The object's name is the player's field number and must parse as an integer.
        j = Singleton<Manager>.Instance.RecuperarJugador(int.Parse(gameObject.name),true);

        lbPosicion.text = j.posicion.ToString();

        energiaActual = j.valorenergiaactual;
        energiaMaxima = j.valorenergiamaxima;

        FotoCara.spriteName = j.valorfoto;

        // Both values are floats, so energy 30 of 120 fills 0.25. A maximum of 0 gives infinity or
        // NaN instead of throwing.
        cuentaEnergia = energiaActual / energiaMaxima;
        spEnergia.fillAmount = cuentaEnergia;

        // Star counts outside 1 to 3 leave the sprite unchanged.
        switch (j.valorEstrellas)
        {
            case 1:
                spEstrellas.spriteName = "Miniatura_star01";
                break;
            case 2:
                spEstrellas.spriteName = "Miniatura_star02";
                break;
            case 3:
                spEstrellas.spriteName = "Miniatura_star03";
                break;
        }

        // DEF fits slots 2 to 5, MF fits 6 to 9 and FWD fits 10 to 11. A DEF rated 80 in slot 7
        // shows 40 in red. Any other position text goes to the final branch and keeps its full
        // rating.
        if (j.posicion=="DEF" && j.numerocampo != 2 && j.numerocampo != 3 && j.numerocampo != 4 && j.numerocampo != 5)
        {
			lbGlobal.text = ( j.valorglobal / 2 ).ToString();
			lbGlobal.color = Color.red;
			ColorRed = true;
        }
        else if (j.posicion=="MF" && j.numerocampo != 6 && j.numerocampo != 7 && j.numerocampo != 8 && j.numerocampo != 9)
        {
			lbGlobal.text = ( j.valorglobal / 2 ).ToString();                  
			lbGlobal.color = Color.red;
			ColorRed = true;
        }
        else if (j.posicion=="FWD" && j.numerocampo != 10 && j.numerocampo != 11)
        {
			lbGlobal.text = (j.valorglobal / 2).ToString();
			lbGlobal.color = Color.red;
			ColorRed = true;
        }
        else
        {
			lbGlobal.text = j.valorglobal.ToString ();
        }
    }
}
