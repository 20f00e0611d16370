/*
 * Fills one player card with two faces from a single call: a front face (name, stars, energy and
 * experience bars) and an attribute face (the ...Atributo fields). Every value comes from the
 * caller, and the body sprite name comes from Manager.Instance.RetornarCuerpo, so both faces
 * always show the same player.
 */
using UnityEngine;

public class DatosCarta : MonoBehaviour 
{
	public UILabel LabelNombre;
	public UILabel LabelValor;		
	public UILabel LabelNivel;
	public UILabel LabelEnergiaActual;
	public UILabel LabelExperienciaActual;
	public UILabel LabelVelocidad;
	public UILabel LabelDefensa;
	public UILabel LabelPase;
	public UILabel LabelRegate;
	public UILabel LabelDisparo;
	public UILabel LabelEstrellas;
	
	public UISprite FilledEnergia;
	public UISprite spFoto;
	public UISprite spCuerpo;
	public UISprite spEstrellas;
	
	public UISprite spEstrellasAtributo;
	public UISprite spFotoAtributo;
	public UISprite spCuerpoAtributo;
	
	public UISprite FilledExperiencia;
	
	public UILabel LabelNombreAtributo;
	public UILabel LabelValorAtributo;
	public UILabel LabelNivelAtributo;
	public UILabel LabelVelocidadAtributo;
	public UILabel LabelDefensaAtributo;
	public UILabel LabelPaseAtributo;
	public UILabel LabelRegateAtributo;
	public UILabel LabelDisparoAtributo;
	
	protected int ValorVelocidad;
	protected int ValorDefensa;
	protected int ValorPase;
	protected int ValorRegate;
	protected int ValorDisparo;
	
	protected float ValorEnergiaActual;
	protected float ValorEnergiaMaxima;
	protected float ValorExperienciaActual = 1;
	protected float ValorExperienciaMaxima;
	protected int ValorNivel = 1;
	protected int ValorValor;
	protected int ValorEstrellas;
	protected int ValorPrecio;
	
	protected string ValorNombre = string.Empty;
	
	protected float ValorSliderEnergia;
	protected float ValorSliderExperiencia;
	
	public UISprite[] spEstrellasSubir;
	

	// Use this for initialization
	void Start () 
	{
	
	}
	
	/// <summary>
	/// Levels are only compared for equality, to choose the max-level text. valorestrellas selects
	/// both the star strip sprite and how many spEstrellasSubir icons are turned on.
	/// </summary>
	public void RellenarCamposCarta(string nombre, int valorvelocidad, int valordefensa, int valorpase, int valorregate, 
		int valordisparo, int valorglobal, float valorexperienciaactual, float valorexperienciamaxima, float valorenergiaactual, 
		float valorenergiamaxima, int valornivelactual, int valornivelmaximo, string valorposicion, string valorfoto, int valorestrellas, UILabel lbValorGlobalCampo)
	{
		// A Unity object tests false when null or destroyed, so callers with no field label can
		// pass null and that update is skipped.
		if(lbValorGlobalCampo)
		{
			lbValorGlobalCampo.text = valorglobal.ToString();
		}
		
		
		LabelNombre.text = nombre;
		LabelVelocidad.text = valorvelocidad.ToString();
		LabelDefensa.text = valordefensa.ToString();
		LabelPase.text = valorpase.ToString();
		LabelRegate.text = valorregate.ToString();
		LabelDisparo.text = valordisparo.ToString();
		
		LabelValor.text = valorglobal.ToString();
		
		// Values are joined as text, so 40 and 100 show as "40 / 100".
		LabelExperienciaActual.text = valorexperienciaactual + " / " + valorexperienciamaxima;
		LabelEnergiaActual.text = valorenergiaactual + " / " + valorenergiamaxima;
		
		// At max level the label shows the localized "levelMax" and the position in red (1, 0.3,
		// 0.3). Otherwise, level 3 of 10 at position DEF reads "<level> 3 / 10  DEF" in white.
		if(valornivelactual == valornivelmaximo)
		{
			LabelNivel.text = Localization.Get("levelMax") + " " + valorposicion;
			LabelNivel.color = new Color(1,0.3f,0.3f,1);
		}
		else
		{
			LabelNivel.text = Localization.Get("level") + " " + valornivelactual + " / " + valornivelmaximo + "  " + valorposicion;
			LabelNivel.color = Color.white;
		}
		
		// The photo sprite name is valorfoto plus "_fron". The body sprite also depends on the
		// position.
		spFoto.spriteName = valorfoto + "_fron";
		spCuerpo.spriteName = Manager.Instance.RetornarCuerpo(valorfoto, valorposicion);
		
		// Only 1, 2 or 3 change the strip sprites; any other value leaves the previous names in
		// place.
		switch(valorestrellas)
		{
			case 1:
				spEstrellas.spriteName = "estrellasCarta_01";
				spEstrellasAtributo.spriteName = "estrellasCarta_01";
				break;
			case 2:
				spEstrellas.spriteName = "estrellasCarta_02";
				spEstrellasAtributo.spriteName = "estrellasCarta_02";
				break;
			case 3:
				spEstrellas.spriteName = "estrellasCarta_03";
				spEstrellasAtributo.spriteName = "estrellasCarta_03";
				break;
		}

		// Every star icon is turned off before the player's stars are turned on; more stars than
		// spEstrellasSubir holds throws.
		foreach (UISprite estrella in spEstrellasSubir) estrella.enabled = false;
		for(int i = 0; i < valorestrellas; i++)
		{
			spEstrellasSubir[i].enabled = true;
		}
		
		//Porcentaje del fillbar
		float valorporcentajeexperiencia = (valorexperienciaactual/valorexperienciamaxima);
		// Both are float divisions, so 40 of 100 fills 0.4 of the bar. A maximum of 0 does not
		// throw; it gives Infinity or NaN.
		float valorporcentajeenergia = (valorenergiaactual/valorenergiamaxima);
		
		FilledExperiencia.fillAmount =  valorporcentajeexperiencia;
		FilledEnergia.fillAmount = valorporcentajeenergia;
		
		// The attribute face repeats the front face's values so the two stay in step.
		LabelNombreAtributo.text = nombre;
		LabelValorAtributo.text = valorglobal.ToString();
		
		if(valornivelactual == valornivelmaximo)
		{
			LabelNivelAtributo.text = Localization.Get("levelMax") + " " + valorposicion;
			LabelNivelAtributo.color = new Color(1,0.3f,0.3f,1);
		}
		else
		{
			LabelNivelAtributo.text = Localization.Get("level") + " " + valornivelactual + " / " + valornivelmaximo + "  " + valorposicion;
			LabelNivelAtributo.color = Color.white;
		}
		
		LabelVelocidadAtributo.text = valorvelocidad.ToString();
		LabelDefensaAtributo.text = valordefensa.ToString();
		LabelPaseAtributo.text = valorpase.ToString();
		LabelRegateAtributo.text = valorregate.ToString();
		LabelDisparoAtributo.text = valordisparo.ToString();
		
		spFotoAtributo.spriteName = valorfoto + "_fron";
		spCuerpoAtributo.spriteName = Manager.Instance.RetornarCuerpo(valorfoto, valorposicion);
	}
}
