/*
 * Drives one animation prefab by filling its renderers with team, skin and head data, showing or
 * hiding its variant pieces, and raising a completion event. Awake runs Initialize to preload the
 * shirt textures for both teams, then finds the AfterEffectAnimation on the same object. Callers
 * then run ConfigureAnimationAE, which reads the flag fields to decide which renderer groups to
 * change. Completion comes from the animation's own event for non-looping clips, or from a timer
 * of duracionBucle seconds. Either way it reaches Finished and the static OnFinished event, which
 * every instance shares.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Clase base de las animaciones. Se encarga de gestionar la animacion y su evento de fin
/// </summary>
public class AnimacionBase : MonoBehaviour 
{
	#region Delegados

	public delegate void AnimAction();

	/// <summary>
	/// Static, so one subscriber list serves every instance, and Finished on any of them notifies
	/// all subscribers.
	/// </summary>
	public static event AnimAction OnFinished;

	#endregion
	
	#region constants

	/// <summary>
	/// Splits texture names in GetName; the text before the first separator is the part that gets
	/// replaced by an id.
	/// </summary>
	public const char SEPARATOR = '_';
	
	#endregion
	
	#region references

	public AfterEffectAnimation aeAnimation;

    /// <summary>
    /// Seconds after enabling at which Finished is invoked; zero turns the timer off.
    /// </summary>
    public float duracionBucle;

	#endregion
	
	#region Cabeza

	public bool tieneCabeza;
	
	public MeshRenderer [] referenciasCabeza;
	
	#endregion
	
	#region Camiseta
	
	public bool tieneCamiseta;
	
	public MeshRenderer [] refenciasCamiseta;
	//Textura para la camiseta del Team Player
	private Texture [] texturesCamisetaEquipoJugador;
	//Textura para la camiseta de Team CPU
	private Texture [] texturesCamisetaEquipoCPU;

	#endregion

	#region Piel
	
	public bool tienePiel;
	
	public MeshRenderer [] referenciasPiel;
	
	#endregion
	
	#region Uniformidad
	
	public bool tieneDefensas;
	
	public MeshRenderer [] referenciasDefensas;
	
	#endregion
	
	#region Variante Exito

	public bool varianteExito;
	
	public MeshRenderer [] referenciasExito;
	
	public MeshRenderer [] referenciasNoExito;
	
	#endregion
	
	#region Animaciones Especiales

	public bool esEspecial;

	#endregion
    #region Animaciones Especia Basica

    public GameObject[] referenciasBasico;

    #endregion
    #region Animaciones Especia Fuego

    public GameObject[] referenciasFuego;

    #endregion
    #region Animaciones Especia Trueno

    public GameObject[] referenciasTrueno;

    #endregion
    #region Animaciones Especia Pantera

    public GameObject[] referenciasPantera;
    #endregion
    #region Animaciones Especia Mono

    public GameObject[] referenciasMono;

    #endregion
    #region Animaciones Especia Oso1

    public GameObject[] referenciasOso1;

    #endregion
    #region Animaciones Especia Oso2

    public GameObject[] referenciasOso2;

    #endregion
    #region Animaciones Especia Lobo1

    public GameObject[] referenciasLobo1;

    #endregion
    #region Animaciones Especia Lobo2

    public GameObject[] referenciasLobo2;

    #endregion

	#region Animaciones	
	private Texture[] textureCabezas;
	
	private Texture[] texturesCamisetaEquipoMaximo;
	private Texture[] texturesCamisetaEquipoMinimo;
	
	private string value;
	#endregion
	
	#region Datos


	private static Dictionary<string, int> aiu;
	
	#endregion
	
	#region Internal Methods

	void Awake ()
	{
		// Runs before aeAnimation is looked up, because it only needs the shirt renderers and
		// GameLogic's two teams.
		Initialize();
		
		aeAnimation = GetComponent<AfterEffectAnimation>();
		
		// Only non-looping clips report completion through this listener; looping ones finish
		// through the duracionBucle timer set in OnEnable.
		if( aeAnimation && !aeAnimation.Loop )
		{
			aeAnimation.addEventListener( "animation_complete", Finished );
		}
	}
	
	void OnEnable ()
	{		
		if( aeAnimation )
		{
			aeAnimation.Play();

            if ( duracionBucle != 0 )
            {
                // The timer starts whether or not the clip loops, so a non-looping clip with a
                // nonzero duracionBucle can call Finished twice.
                Invoke( "Finished", duracionBucle );
            }
		}
	}

    void DetenerAnimacion()
    {
        aeAnimation.GoToAndStop( 0 );
    }
	
	public void ConfigureAnimationAE( JugadorCampo jugadorCampo = null, Habilidad habilidad = null, int numeroDefensas = -1, bool exito = false )
	{
		Vector3 scale = Vector3.one;
		
		if( jugadorCampo != null )
		{
			// Mirrors the prefab horizontally when team 1 is not on the left, or when any other
			// team is on the left. With no player given, the scale stays at one.
			if( ( jugadorCampo.datos.idEquipo == 1 && GameLogic.Instance.estaJugadorEnLadoIzquierdo == false ) ||
			    ( jugadorCampo.datos.idEquipo != 1 && GameLogic.Instance.estaJugadorEnLadoIzquierdo == true ) )
			{
				scale.x = -1;			
			}
		}
		
		transform.localScale = scale;
		
		if( tieneCamiseta && jugadorCampo != null )
		{
			if( jugadorCampo.datos.idEquipo == 1 )
			{
				// Swaps in textures that Initialize preloaded, so configuring does not load the
				// shirts again.
				ChangeMeshRenderer( refenciasCamiseta, texturesCamisetaEquipoJugador );
			}
			else
			{
				ChangeMeshRenderer( refenciasCamiseta, texturesCamisetaEquipoCPU );
			}
		}
		
		if( tienePiel && jugadorCampo != null )
		{
			foreach( MeshRenderer mr in referenciasPiel )
			{
				string hexColorValue = jugadorCampo.datos.valorPiel;

				// Only the first six characters are read, as RRGGBB. For example, "FFCC99" gives
				// 255, 204, 153, which becomes the colour (1, 0.8, 0.6). A shorter value falls
				// back to white.
				if( hexColorValue.Length >= 6 )
				{
					string r = hexColorValue.Substring( 0, 2 );
					string g = hexColorValue.Substring( 2, 2 );
					string b = hexColorValue.Substring( 4, 2 );

					// Parsing as HexNumber accepts upper or lower case, and any other character in
					// these pairs makes int.Parse throw.
					int ri = int.Parse( r, System.Globalization.NumberStyles.HexNumber );
					int gi = int.Parse( g, System.Globalization.NumberStyles.HexNumber );
					int bi = int.Parse( b, System.Globalization.NumberStyles.HexNumber );

					mr.material.color = new Color( ri / 255.0f, gi / 255.0f, bi / 255.0f );
				}
				else
				{
					mr.material.color = new Color( 1, 1, 1 );
				}
			}
		}

		if( tieneCabeza && jugadorCampo != null )
		{
			textureCabezas = new Texture[ referenciasCabeza.Length ];

			string id = jugadorCampo.datos.valorfoto;
			
			for( int i = 0; i != referenciasCabeza.Length; i++ )
			{
				// The new name is built from the texture the renderer shows now. A texture loaded
				// by an earlier call still has the id_rest form, so a later call only swaps the
				// id.
				string newTexture = GetName( id, referenciasCabeza[ i ].material.mainTexture.name );
				
				textureCabezas[ i ] = Resources.Load< Texture >( newTexture );
			}

			ChangeMeshRenderer( referenciasCabeza, textureCabezas );
		}

		if( tieneDefensas )
		{
			// Clamped to the range -1 to 3. With 2 and four renderers, the first two are shown and
			// the rest hidden. Both -1 and 0 hide all of them.
			numeroDefensas = Mathf.Clamp( numeroDefensas, -1, 3 );
			
			for( int i = 0; i != referenciasDefensas.Length; i++ )
			{
				if( numeroDefensas != -1 && i < numeroDefensas )
				{
					NGUITools.SetActive( referenciasDefensas[ i ].gameObject, true );
				}
				else 
				{
					NGUITools.SetActive( referenciasDefensas[ i ].gameObject, false );
				}
			}			
		}
		
		// The success and failure groups are set as opposites, so exactly one of the two groups is
		// visible.
		if( varianteExito )
		{
			foreach( MeshRenderer mr in referenciasExito )
			{
				mr.gameObject.SetActive( exito );
			}

			foreach( MeshRenderer mr in referenciasNoExito )
			{
				mr.gameObject.SetActive( !exito );
			}
		}
		
		if( habilidad != null )
		{
			// Runs last, after any renderer change above.
			ConfigureAnimationEspecial( habilidad );
		}
	}

	public void Initialize ()
	{
		if( tieneCamiseta )
		{
			texturesCamisetaEquipoJugador = new Texture[ refenciasCamiseta.Length ];
			texturesCamisetaEquipoCPU = new Texture[ refenciasCamiseta.Length ];

			string idCamisetaEquipoJugador = GameLogic.Instance.equipoJugador.camiseta;
			string idCamisetaEquipoCPU = GameLogic.Instance.equipoCPU.camiseta;
			
			for( int i = 0; i != refenciasCamiseta.Length; i++ )
			{
				// Each texture path is the team's shirt id plus the tail of the texture the
				// renderer currently shows.
				texturesCamisetaEquipoJugador[i] = Resources.Load< Texture >( GetName( idCamisetaEquipoJugador, refenciasCamiseta[i].material.mainTexture.name ) );
				texturesCamisetaEquipoCPU[i] = Resources.Load< Texture >( GetName( idCamisetaEquipoCPU, refenciasCamiseta[i].material.mainTexture.name ) );
			}
		}
	}
	
	void OnDisable ()
	{	
		if( aeAnimation )
		{
			// Rewinds to frame 0 so the next OnEnable plays the clip from its start.
			aeAnimation.GoToAndStop( 0 );
		}		
	}
	
	public void Finished ()
	{
		OnFinished();
	}
	
	/// <summary>
	/// Pairs the two arrays by index, so renderersValores needs at least as many entries as
	/// renderersReferencias. An entry that failed to load sets a null texture.
	/// </summary>
	private void ChangeMeshRenderer ( MeshRenderer [] renderersReferencias, Texture [] renderersValores )
	{
		for( int i = 0; i != renderersReferencias.Length; i++ )
		{
			renderersReferencias[i].material.mainTexture = renderersValores[i];
		}
	}
	
	/// <summary>
	/// Keeps only the pieces after the first separator and joins them with no separator between
	/// them. For example, id "12" with template "cabeza_a_b" gives "12_ab". A template with no
	/// separator gives just "12_".
	/// </summary>
	public static string GetName ( string id, string template )
	{		
		string[] originalTemplate = template.Split( SEPARATOR );
		
		string newTemplate = id + SEPARATOR;
		
		for( int i = 1; i != originalTemplate.Length; i++ )
		{
			newTemplate += originalTemplate[i];
		}
		
		return newTemplate;
	}

	private void ConfigureAnimationEspecial ( Habilidad habilidad )
	{
        // Clears every group first, so only the group chosen below stays visible after the switch.
        DesactivaTodasReferencias();

		switch( habilidad.poder )
		{
            #region Basico
            case "chute_especial":
            case "driblar_especial":
            case "entrada_especial":
            case "pase_especial":
            case "fenix_basico":
                ActivarReferenciasAnimEspecial(referenciasBasico, true);
                break;
                #endregion
            #region Fuego
            case "chute_fuego":
            case "pase_fuego":
            case "driblar_fuego":
            case "entrada_fuego":
            case "fenix_fuego":
            case "dragon_fuego":
                ActivarReferenciasAnimEspecial(referenciasFuego, true);
                break;
                #endregion
            #region Trueno
            case "atrapar_especial_trueno":
            case "chute_trueno":
            case "dragon_trueno":
            case "driblar_trueno":
            case "entrada_trueno":
            case "pase_trueno":
                ActivarReferenciasAnimEspecial(referenciasTrueno, true);
                break;
                #endregion
            #region Juego Especial Mono
            case "atrapar_especial_mono":
            case "atrapar_especial_mono2":
                ActivarReferenciasAnimEspecial(referenciasMono, true);
                break;
                #endregion
            #region Juego Especial Lobo
            case "chute_lobo1":
                ActivarReferenciasAnimEspecial(referenciasLobo1, true);
                break;

            case "chute_lobo2":
                ActivarReferenciasAnimEspecial(referenciasLobo2, true);
                break;
            #endregion
            #region Juego Especial Oso
            case "entrada_oso1":
                ActivarReferenciasAnimEspecial(referenciasOso1, true);
                break;

            case "entrada_oso2":
                ActivarReferenciasAnimEspecial(referenciasOso2, true);
                break;
            #endregion
            #region Juego Especial Pantera
            case "chute_pantera":
            case "entrada_pantera":
                ActivarReferenciasAnimEspecial(referenciasPantera, true);
                break;

            #endregion
            // Any power not listed, including ones with an empty name, shows the basic group.
            default:
                ActivarReferenciasAnimEspecial(referenciasBasico, true);
                break;
		}
	}

    private void ActivarReferenciasAnimEspecial(GameObject[] referencias, bool activar)
    {
        // Sets every object in the group; an empty array changes nothing.
        foreach (GameObject go in referencias)
        {
            go.SetActive(activar);
        }
    }

    private void DesactivaTodasReferencias()
    {
        ActivarReferenciasAnimEspecial(referenciasBasico, false);
        ActivarReferenciasAnimEspecial(referenciasFuego, false);
        ActivarReferenciasAnimEspecial(referenciasTrueno, false);
        ActivarReferenciasAnimEspecial(referenciasMono, false);
        ActivarReferenciasAnimEspecial(referenciasOso1, false);
        ActivarReferenciasAnimEspecial(referenciasOso2, false);
        ActivarReferenciasAnimEspecial(referenciasPantera, false);
        ActivarReferenciasAnimEspecial(referenciasLobo1, false);
        ActivarReferenciasAnimEspecial(referenciasLobo2, false);
    }
	#endregion
}
