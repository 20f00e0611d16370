/// <summary>
/// Holds one skill's data: an id, a name key, a bonus, an attribute, an energy value and a power
/// name, each copied from the constructor's arguments. The constructor's last parameter has the
/// same name as the poder field, so the field is reached through this. The ATRIBUTO_HABILIDAD
/// constants give lowercase attribute strings such as "disparo" and "entrada". The PODER constants
/// give power names written as action_variant. They are grouped by tackle, dribble, pass, shot,
/// dragon and fenix, and catch.
/// </summary>
public class Habilidad
{
    public const string ATRIBUTO_HABILIDAD_CHUTAR = "disparo";
    public const string ATRIBUTO_HABILIDAD_PASAR = "pase";
    public const string ATRIBUTO_HABILIDAD_REGATEAR = "regate";
    public const string ATRIBUTO_HABILIDAD_ENTRAR = "entrada";
    public const string ATRIBUTO_HABILIDAD_ATRAPAR = "atrapar";

	public const string PODER_ENTRADA_ESPECIAL = "entrada_especial";
	public const string PODER_ENTRADA_TRUENO = "entrada_trueno";
	public const string PODER_ENTRADA_FUEGO = "entrada_fuego";
	public const string PODER_ENTRADA_OSO1 = "entrada_oso1";
	public const string PODER_ENTRADA_OSO2 = "entrada_oso2";
	public const string PODER_ENTRADA_PANTERA = "entrada_pantera";

	public const string PODER_DRIBLAR_ESPECIAL = "driblar_especial";
	public const string PODER_DRIBLAR_TRUENO = "driblar_trueno";
	public const string PODER_DRIBLAR_FUEGO = "driblar_fuego";

	public const string PODER_PASE_ESPECIAL = "pase_especial";
	public const string PODER_PASE_TRUENO = "pase_trueno";
	public const string PODER_PASE_FUEGO = "pase_fuego";

	public const string PODER_CHUTE_ESPECIAL = "chute_especial";
	public const string PODER_CHUTE_TRUENO = "chute_trueno";
	public const string PODER_CHUTE_FUEGO = "chute_fuego";
	public const string PODER_CHUTE_PANTERA = "chute_pantera";
	public const string PODER_CHUTE_LOBO1 = "chute_lobo1";
	public const string PODER_CHUTE_LOBO2 = "chute_lobo2";
	
	public const string PODER_DRAGON_TRUENO = "dragon_trueno";
	public const string PODER_DRAGON_FUEGO = "dragon_fuego";
	public const string PODER_FENIX_FUEGO = "fenix_fuego";
	public const string PODER_FENIX_BASICO = "fenix_basico";

	public const string PODER_ATRAPAR_ESPECIAL_MONO = "atrapar_especial_mono";
	public const string PODER_ATRAPAR_ESPECIAL_MONO2 = "atrapar_especial_mono2";
	public const string PODER_ATRAPAR_ESPECIAL_TRUENO = "atrapar_especial_trueno";


    [UnityEngine.HideInInspector]
    public int idhabilidad;
    [UnityEngine.HideInInspector]
    public string keyNombre;
    [UnityEngine.HideInInspector]
    public int bonificacion;
    [UnityEngine.HideInInspector]
    public string atributo;
    [UnityEngine.HideInInspector]
    public int energia;
    [UnityEngine.HideInInspector]
    public string poder;



    public Habilidad(int auxIdhabilidad, string auxKeyNombre, int auxBonificacion, string auxAtributo, int auxEnergia, string poder)
    {
        idhabilidad = auxIdhabilidad;
        keyNombre = auxKeyNombre;
        bonificacion = auxBonificacion;
        atributo = auxAtributo;
        energia = auxEnergia;
        this.poder = poder;
    }

	
}
