using UnityEngine;

// Clase usada para un objeto que guarda la informacion necesaria para mostrar animacion y pasarla a GameLogic
public class AnimacionConJugador
{	
	// Datos del jugador
	public JugadorCampo jugador;
	
	// Animacion a mostrar para ese jugador
	public AnimacionBase animacion;
	
	// numero de defensas de la animacion
	public int numeroDefensas;
	
	// comentario asociado a la animacion
	public string keyComentario;

    // clipAudio asociado a la animacion
    public string clipAudio;

    public AnimationManager.AnimClip clip;

    /// <summary>
    /// When null, ConfigureAnimationAE leaves the special-effect groups untouched.
    /// </summary>
    public Habilidad habilidad;

    //varainte de exito en la animaciones
    public bool exito;

	// Constructor
	public AnimacionConJugador( JugadorCampo j, AnimacionBase a, AnimationManager.AnimClip c, int numeroDefensas= -1, string comentario = null, string _clipaudio = null, Habilidad hab = null, bool exito = false )
	{
		jugador = j;
		animacion = a;
		keyComentario = comentario;
		// The default -1 keeps every defence renderer hidden.
		this.numeroDefensas = numeroDefensas;
        clipAudio = _clipaudio;
        clip = c;
        this.habilidad = hab;
        this.exito = exito;
	}
}
