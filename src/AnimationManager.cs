/*
 * Runs the match's cut-scene animations one at a time through a first-in, first-out queue, with a
 * sound effect and a commentator line for each. Callers pass a clip id, an optional player and an
 * optional special ability to `EncolarAnimacion`. That method picks the scene animation, the sound
 * name and the comment key, swaps in a special-ability variant when there is one, and enqueues the
 * result. An entry plays at once only when nothing is running or the running animation may be cut
 * short. Otherwise it waits until the static `AnimacionBase.OnFinished` event makes
 * `DesencolarAnimation` start the next entry. `Play` also sets notice flags on the `GameLogic`
 * singleton.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimationManager : MonoBehaviour
{ 
	/// <summary>
	/// Scene animation objects, one per regular clip. `LanzaAviso` tells them apart by reference,
	/// so two clips that share one object (both campo-scroll clips use `campoScroll01`) raise the
	/// same notices.
	/// </summary>
	public AnimacionBase aguantar;
	public AnimacionBase arbitro;
	public AnimacionBase balonViajando01;
	public AnimacionBase balonViajando02;
	public AnimacionBase campoScroll01PrimeraVez;
	public AnimacionBase campoScroll01;
	public AnimacionBase chutePie;
	public AnimacionBase chutarFrente;
	public AnimacionBase closeUpPelotaRed01;
	public AnimacionBase closeUpPelotaRed02;
	public AnimacionBase closeUpPelotaRedRompe;
	public AnimacionBase correrFrente;
	public AnimacionBase disparoDespues;
	public AnimacionBase entradaSueloIntencion;
	public AnimacionBase entradaSueloResolucion;
	public AnimacionBase esperandoEntranAtacantes;
	public AnimacionBase esperandoAtacantesQuietos;
	public AnimacionBase interceptarSueloIntencion;
	public AnimacionBase interceptarSueloResolucionSi;
	public AnimacionBase interceptarSueloResolucionNo;
	public AnimacionBase marcarGol;
	public AnimacionBase meMarcanGol;
	public AnimacionBase paseCorto;
	public AnimacionBase pasePortero;
	public AnimacionBase paseLargo;
	public AnimacionBase porteroAtrapaIntencion;
	public AnimacionBase porteroDespejaIntencion;
	public AnimacionBase porteroDespejaSi;
	public AnimacionBase porteroDespejaNo;
	public AnimacionBase porteroNoAtrapa;
	public AnimacionBase porteroQuieto;
	public AnimacionBase porteroQuietoConPelota;
	public AnimacionBase porteroSiAtrapa;
	public AnimacionBase recibirPase;
	public AnimacionBase regatear;
	public AnimacionBase transicionResolucion;

	/// <summary>
	/// Special-ability variants. `ConvierteEnEspecial` chooses among these instead of the regular
	/// object whenever `EncolarAnimacion` receives a non-null `habEspecial`.
	/// </summary>
	public AnimacionBase chuteLadoEspecialAnimales;
	public AnimacionBase chuteLadoEspecialDragon;
	public AnimacionBase chuteLadoEspecialFenix;
	public AnimacionBase chuteLadoEspecialTodos;
	public AnimacionBase closeUpPorteroPies;
	public AnimacionBase driblarEspecialTodos;
	public AnimacionBase entradaSueloEspecialAnimales;
	public AnimacionBase entradaSueloEspecialTodas;
	public AnimacionBase paseLargoEspecialTodos;
	public AnimacionBase pelotaViajandoTodos;
	public AnimacionBase pieChuteEspecialTodos;
	public AnimacionBase porteroAtrapaEspecialResolucionNo;
	public AnimacionBase porteroAtrapaEspecialResolucionSi;
	public AnimacionBase porteroAtrapaEspecialTodos;
	public GameObject[] defensasEntrada;

	/// <summary>
	/// Is queued for `AnimClip.AvisoFinalSecuencia`; the assignment there means
	/// `AnimAvisoFinalSecuencia` derives from `AnimacionBase`.
	/// </summary>
	public AnimAvisoFinalSecuencia aviso;
	/// <summary>
	/// Replaced in `Start` by whatever `FindObjectOfType` returns, so a value set in the inspector
	/// only matters before `Start` runs.
	/// </summary>
	public Comentarista comentarista;

	/// <summary>
	/// The numbers are explicit and not in declaration order, so entries can be reordered freely.
	/// Changing a number changes the int that Unity serializes for any inspector field holding this
	/// enum.
	/// </summary>
	public enum AnimClip {
		AvisoFinalSecuencia = 0, Aguantar = 1, Arbitro = 31, BalonViajando01 = 2, BalonViajando02 = 3, CampoScroll01 = 34, CampoScroll01PrimeraVez = 50, ChutarFrente = 4, 
		ChutePie = 5, CloseUpPelotaRed01 = 6, CloseUpPelotaRed02 = 7, CloseUpPelotaRedRompe = 8, CorrerFrente = 9, DisparoDespues = 10, EntradaSueloIntencion = 11, 
		EntradaSueloResolucion = 12, EsperandoEntranAtacantes = 13, EsperandoAtacantesQuietos = 14, InterceptarSueloIntencion = 15, InterceptarSueloResolucionSi = 16, 
		InterceptarSueloResolucionNo = 17, MarcarGol = 35, MeMarcan = 32, PaseCorto = 18, PasePortero = 19, PaseLargo = 20, PorteroAtrapaIntencion = 21, PorteroDespejaIntencion = 22, PorteroDespejaSi = 23, 
		PorteroDespejaNo = 24, PorteroNoAtrapa = 25, PorteroQuieto = 26, PorteroQuietoConPelota = 27, PorteroSiAtrapa = 28, RecibirPase = 29, Regatear = 30, TransicionResolucion = 33,
		ChuteLadoEspecialAnimales = 36, ChuteLadoEspecialDragon = 37, ChuteLadoEspecialFenix = 38, ChuteLadoEspecialTodos = 39, CloseUpPorteroPies = 40, DriblarEspecialTodos = 41, EntradaSueloEspecialAnimales = 42, EntradaSueloEspecialTodas = 43, PaseLargoEspecialTodos = 44, PelotaViajandoTodos = 45, PieChuteEspecialTodos = 46, PorteroAtrapaEspecialResolucionNo = 47, PorteroAtrapaEspecialResolicionSi = 48, PorteroAtrapaEpecialTodos = 49 };

	/// <summary>
	/// Pending entries, played in the order they arrived. `Play` only ever receives items taken
	/// from here, so skipping the queue is not possible.
	/// </summary>
	private Queue<AnimacionConJugador> colaAnimaciones = new Queue<AnimacionConJugador>();

	/// <summary>
	/// The animation that is active now, or null. Only `Play` sets it to an object and only
	/// `StopAnimation` clears it; the `if (playing)` checks rely on Unity's object-to-bool
	/// conversion.
	/// </summary>
	public AnimacionBase playing
	{
		get;
		private set;
	}

	/// <summary>
	/// Looks up the commentator once at start-up; every comment call in `EncolarAnimacion` and
	/// `Play` depends on this reference.
	/// </summary>
	void Start()
	{
		comentarista = Object.FindObjectOfType<Comentarista>();
	}

	/// <summary>
	/// The event is static, so this manager hears every `AnimacionBase` that finishes, not only the
	/// one it started.
	/// </summary>
	void OnEnable()
	{
		AnimacionBase.OnFinished += DesencolarAnimation;
	}

	/// <summary>
	/// Unsubscribing mirrors `OnEnable`, so a disabled manager no longer advances the queue and the
	/// static event keeps no handler pointing at it.
	/// </summary>
	void OnDisable()
	{
		AnimacionBase.OnFinished -= DesencolarAnimation;
	}

	/// <summary>
	/// Starts one dequeued entry: it hides the current animation, raises notices, shows and
	/// configures the new one, then triggers its sound and comment.
	/// </summary>
	void Play(AnimacionConJugador animConJugador)
	{
		AnimacionBase aux = animConJugador.animacion;
		// The previous animation must be hidden and cleared before `playing` is reassigned below;
		// otherwise two scenes would stay active at once.
		StopAnimation();
		
		LanzaAviso(aux);	

		aux.gameObject.SetActive(true);
		
		// Entries with no player, such as the referee or the ball close-ups, keep the animation's
		// own setup, because `ConfigureAnimationAE` is skipped for them.
		if(animConJugador.jugador != null)
		{
			aux.ConfigureAnimationAE(animConJugador.jugador, animConJugador.habilidad, animConJugador.numeroDefensas, animConJugador.exito);
		}
		// Set after activation, so an enqueue made from a handler in this chain sees the new
		// animation as the one running.
		playing = aux;

		if (animConJugador.clipAudio != null)
		{
			// These three names go through `PlaySoundOnPlayList`; every other non-null name goes
			// through `PlaySound`. A null name, as left by clips with no sound, plays nothing.
			if (animConJugador.clipAudio == "Goal!! (Con Fondo)" || animConJugador.clipAudio == "Oh No" || animConJugador.clipAudio == "Estadio")
			{
				Manager.Instance.PlaySoundOnPlayList(animConJugador.clipAudio);
			}
			else
			{
				Manager.Instance.PlaySound(animConJugador.clipAudio);
			}
		}

		// The commentator is deactivated and reactivated even when there is no new key. The toggle
		// runs on every play, and a null key keeps the previous text.
		NGUITools.SetActive(comentarista.gameObject, false);
		if (animConJugador.keyComentario != null)
		{
			comentarista.SetComentario(animConJugador.keyComentario);
		}
		NGUITools.SetActive(comentarista.gameObject, true);
	}

	/// <summary>
	/// Encola el AnimationClip en el animSprite correspondiente
	/// </summary>
	/// <param name="clip">Clip.</param>
	public void EncolarAnimacion(AnimClip clip, JugadorCampo jc = null, int numerodeDefensas = -1, string keyComentario = null, Habilidad habEspecial = null)
	{
		// Starts as the running animation, and only clips with a case below replace it. A clip
		// that reaches `default` (the special ids from 36 to 49 other than 36 and 40) enqueues
		// whatever is playing.
		AnimacionBase animacionBase = playing;
		
		// Defaults: no sound, no player name, and `exito` false. `PorteroSiAtrapa` is the only
		// case that sets `exito` to true.
		string clipSonido = null;
		string nombreFinal = null;
		bool exito = false;
		
		// Most cases follow one pattern: choose the object, maybe a sound, and take the name from
		// `jc.datos.nombre` when both are non-null. Then they pass the caller's key, that name and
		// a set of candidate keys to `EscogeComentario`.
		switch(clip){
			case AnimClip.Aguantar:
				animacionBase = aguantar;
				if(jc != null && jc.datos != null){
					nombreFinal = jc.datos.nombre;
				}
                // Whatever `EscogeComentario` returns replaces `keyComentario`. In cases that call
                // it, the caller's key is therefore an input to the commentator rather than the
                // final key.
                keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                    new string[] { "CommentMarcar1", "CommentMarcar2", "CommentMarcar3" }
                );
				break;
			case AnimClip.Arbitro:
				clipSonido = "037 Pitido";
				animacionBase = arbitro;
				// The commentary for the referee follows the match state. At full time it uses
				// "finpartido". Otherwise it uses the kickoff keys while `SaqueInicial` is true,
				// then "finprimeraparte" during the half-time break, then the second-half restart
				// keys.
				if(!SingletonGameLogic<GameLogic>.Instance.esFinPartido){
					if(SingletonGameLogic<GameLogic>.Instance.SaqueInicial){
                        keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                            new string[] { "CommentSacar1", "CommentSacar2", "CommentSacar3" }
                        );
					}else if(SingletonGameLogic<GameLogic>.Instance.esDescanso){
                        keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal, 
                            new string[] { "finprimeraparte" }
                        );
					}else{
                        keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                            new string[] { "CommentSacarDescanso1", "CommentSacarDescanso2", "CommentSacarDescanso3" }
                        );
					}
				}
				else{
                    keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal, 
                        new string[] { "finpartido" }
                    );
				}
				break;
			// No sound and no comment, so the current commentator text is left unchanged by
			// `Play`.
			case AnimClip.AvisoFinalSecuencia:
				animacionBase = aviso;
				break;
			case AnimClip.BalonViajando01:
				clipSonido = "Recorrido Balon Normal";
				animacionBase = balonViajando01;
				break;
			case AnimClip.BalonViajando02:
				clipSonido = "Recorrido Balon Normal";
				animacionBase = balonViajando02;
                keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                    new string[] { "CommentBalonViaja1", "CommentBalonViaja2", "CommentBalonViaja3" }
                );
				break;
			case AnimClip.CampoScroll01:
				animacionBase = campoScroll01;
				clipSonido = "Estadio";
				// Here the name is the team name, not a player's. With `esGol` true the scroll
				// uses the after-goal keys, otherwise the break keys.
				nombreFinal = Manager.Instance.nombreequipo;
				if(SingletonGameLogic<GameLogic>.Instance.esGol==true){
                    keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                        new string[] { "CommentCampoScroll1", "CommentCampoScroll2", "CommentCampoScroll3" }
                    );
				}
				else{
                    keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                        new string[] { "CommentDescanso1", "CommentDescanso2", "CommentDescanso3" }
                    );
				}
				break;
			case AnimClip.CampoScroll01PrimeraVez:
				// Uses the same `campoScroll01` object as the regular scroll, so `LanzaAviso`
				// raises `avisoCampoScroll` for both clips. This case passes no name.
				animacionBase = campoScroll01;
				clipSonido = "Estadio";
                keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                    new string[] { "commentInicio1", "commentInicio2", "commentInicio3" }
                );
				break;
			case AnimClip.ChutarFrente:
			    // With an ability, the sound comes from `poder`. A value not listed here, for
			    // example "chute_especial", which `ConvierteEnEspecial` does handle, leaves
			    // `clipSonido` null, so the shot plays without sound.
			    if(habEspecial != null){
					switch(habEspecial.poder){
						case "chute_lobo1":
						case "chute_lobo2":
							clipSonido = "Chut Lobo";
							break;
						case "chute_fuego":
							clipSonido = "Chut Fuego";
							break;
						case "chute_trueno":
							clipSonido = "Chut Trueno";
							break;
						case "chute_pantera":
							clipSonido = "Chut Pantera";
							break;
						case "fenix_basico":
							clipSonido = "Chut Fenix Hielo";
							break;
						case "fenix_fuego":
							clipSonido = "Chut Fenix Fuego";
							break;
						case "dragon_trueno":
							clipSonido = "Chut Dragon Trueno";
							break;
						case "dragon_fuego":
							clipSonido = "Chut Dragon";
							break;
						default:
							break;
					}
				}else{
					clipSonido = "Chut Normal";
				}
				animacionBase = chutarFrente;
				if(jc != null && jc.datos != null){
					nombreFinal = jc.datos.nombre;
				}
                keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                    new string[] { "CommentShoot1", "CommentShoot2", "CommentShoot3" }
                );
				break;
			case AnimClip.ChutePie:
				clipSonido = "Pie Chutando Normal";
				animacionBase = chutePie;
				break;
			case AnimClip.CloseUpPelotaRed01:
				animacionBase = closeUpPelotaRed01;
				// Both net close-ups share the goal whistle and the goal comment keys.
				// `CloseUpPelotaRedRompe` has the whistle but no comment.
				clipSonido = "041 Pitido_GOL";
                keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                    new string[] { "CommentGol1", "CommentGol2", "CommentGol3" }
                );
				break;
			case AnimClip.CloseUpPelotaRed02:
				animacionBase = closeUpPelotaRed02;
				clipSonido = "041 Pitido_GOL";
                keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                    new string[] { "CommentGol1", "CommentGol2", "CommentGol3" }
                );
				break;
			case AnimClip.CloseUpPelotaRedRompe:
				clipSonido = "041 Pitido_GOL";
				animacionBase = closeUpPelotaRedRompe;
				break;
			case AnimClip.CorrerFrente:
				animacionBase = correrFrente;
				break;
			case AnimClip.DisparoDespues:
				animacionBase = disparoDespues;
				break;
			case AnimClip.EntradaSueloIntencion:
			    animacionBase = entradaSueloIntencion;
				if(habEspecial != null){
					switch(habEspecial.poder){
						case "entrada_oso1":
						case "entrada_oso2":
							clipSonido = "Entrada Oso";
							break;
						case "entrada_especial":
							clipSonido = "Entrada Especial";
							break;
						case "entrada_fuego":
							clipSonido = "Entrada Fuego";
							break;
						case "entrada_pantera":
							clipSonido = "Entrada Pantera";
							break;
						case "entrada_trueno":
							clipSonido = "Entrada Trueno";
							break;
						default:
							break;
					}
				}else{
					// With no ability, the tackle uses the normal sound. The ability branch above
					// does the same name-based lookup as the shot case.
					clipSonido = "Entrada Normal";
				}
				
				if(jc != null && jc.datos != null){
					nombreFinal = jc.datos.nombre;
				}
                keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                    new string[] { "CommentIntencionEntrar1", "CommentIntencionEntrar2", "CommentIntencionEntrar3" }
                );
				break;
			case AnimClip.EntradaSueloResolucion:
				animacionBase = entradaSueloResolucion;
				if(jc != null && jc.datos != null){
					nombreFinal = jc.datos.nombre;
				}
                keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                    new string[] { "CommentSiEntrada1", "CommentSiEntrada2", "CommentSiEntrada3" }
                );
				break;
			case AnimClip.EsperandoEntranAtacantes:
				animacionBase = esperandoEntranAtacantes;
				 if(jc != null && jc.datos != null){
					nombreFinal = jc.datos.nombre;
				}
                keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                    new string[] { "CommentEntrada1", "CommentEntrada2", "CommentEntrada3" }
                );
				
				break;
			case AnimClip.EsperandoAtacantesQuietos:
				animacionBase = esperandoAtacantesQuietos;
				break;
			case AnimClip.InterceptarSueloIntencion:
				animacionBase = interceptarSueloIntencion;
				if(jc != null && jc.datos != null){
					nombreFinal = jc.datos.nombre;
				}
                keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                    new string[] { "CommentIntencionInterceptar1", "CommentIntencionInterceptar2", "CommentIntencionInterceptar3" }
                );
				break;
			case AnimClip.InterceptarSueloResolucionSi:
				// A successful interception reuses the normal tackle sound. The failed
				// interception below has no sound.
				clipSonido = "Entrada Normal";
				animacionBase = interceptarSueloResolucionSi;
				if(jc != null && jc.datos != null){
					nombreFinal = jc.datos.nombre;
				}
                keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                    new string[] { "CommentIntercepta1", "CommentIntercepta2", "CommentIntercepta3" }
                );
				break;
			case AnimClip.InterceptarSueloResolucionNo:
				animacionBase = interceptarSueloResolucionNo;
				if(jc != null && jc.datos != null){
					nombreFinal = jc.datos.nombre;
				}
                keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                    new string[] { "CommentNoIntercepta1", "CommentNoIntercepta2", "CommentNoIntercepta3" }
                );
				break;
			case AnimClip.MarcarGol:
				// `Play` routes this name, "Oh No" and "Estadio" through `PlaySoundOnPlayList`
				// instead of `PlaySound`.
				clipSonido = "Goal!! (Con Fondo)";
				animacionBase = marcarGol;
				nombreFinal = Manager.Instance.nombreequipo;
                keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                    new string[] { "CommentMarcarGol1", "CommentMarcarGol2", "CommentMarcarGol3" }
                );
				break;
			case AnimClip.MeMarcan:
				clipSonido = "Oh No";
				animacionBase = meMarcanGol;
				nombreFinal = Manager.Instance.nombreequipo;
                keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                    new string[] { "CommentMeMarcan1", "CommentMeMarcan2", "CommentMeMarcan3" }
                );
				break;
			case AnimClip.PaseCorto:
				clipSonido = "Pase Normal";
				if(jc != null && jc.datos != null){
					nombreFinal = jc.datos.nombre;
				}
                keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                    new string[] { "CommentPasar1", "CommentPasar2", "CommentPasar3" }
                );
				animacionBase = paseCorto;
				break;
			case AnimClip.PasePortero:
				clipSonido = "Pase Normal";
				animacionBase = pasePortero;
				if(jc != null && jc.datos != null){
					nombreFinal = jc.datos.nombre;
				}
                keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                    new string[] { "CommentPasar1", "CommentPasar2", "CommentPasar3" }
                );
				break;
			case AnimClip.PaseLargo:
				if(habEspecial != null){
					switch(habEspecial.poder){
						case "pase_especial":
							clipSonido = "Pase Especial";
							break;
						case "pase_fuego":
							clipSonido = "Pase Fuego";
							break;
						case "pase_trueno":
							clipSonido = "Pase Trueno";
							break;
						default:
							break;
					}
				}else{
					clipSonido = "Pase Normal";
				}
				
				if(jc != null && jc.datos != null){
					nombreFinal = jc.datos.nombre;
				}
				animacionBase = paseLargo;
                keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                    new string[] { "CommentPasar1", "CommentPasar2", "CommentPasar3" }
                );
				break;
			case AnimClip.PorteroAtrapaIntencion:
				animacionBase = porteroAtrapaIntencion;
				if(jc != null && jc.datos != null){
					nombreFinal = jc.datos.nombre;
				}
                keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                    new string[] { "CommentIntencionAtrapar1", "CommentIntencionAtrapar2", "CommentIntencionAtrapar3" }
                );
				break;
			case AnimClip.PorteroDespejaIntencion:
				animacionBase = porteroDespejaIntencion;
				if(jc != null && jc.datos != null){
					nombreFinal = jc.datos.nombre;
				}
                keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                    new string[] { "CommentIntencionDespejar1", "CommentIntencionDespejar2", "CommentIntencionDespejar3" }
                );
				break;
			case AnimClip.PorteroDespejaSi:
				animacionBase = porteroDespejaSi;
				clipSonido = "Portero Despeja";
				if(jc != null && jc.datos != null){
					nombreFinal = jc.datos.nombre;
				}
                keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                    new string[] { "CommentDespejar1", "CommentDespejar2", "CommentDespejar3" }
                );
				break;
			case AnimClip.ChuteLadoEspecialAnimales:
				animacionBase = chuteLadoEspecialAnimales;
				if(jc != null && jc.datos != null){
					nombreFinal = jc.datos.nombre;
				}
                keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                    new string[] { "CommentShoot1", "CommentShoot2", "CommentShoot3" }
                );
				break;
			case AnimClip.PorteroDespejaNo:
				animacionBase = porteroDespejaNo;
				if(jc != null && jc.datos != null){
					nombreFinal = jc.datos.nombre;
				}
                keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                    new string[] { "CommentNoDespeja1", "CommentNoDespeja2", "CommentNoDespeja3" }
                );
				break;
			case AnimClip.CloseUpPorteroPies:
				animacionBase = closeUpPorteroPies;
				clipSonido = "Portero Poste";
				break;
			case AnimClip.PorteroNoAtrapa:
				animacionBase = porteroNoAtrapa;
				if(jc != null && jc.datos != null){
					nombreFinal = jc.datos.nombre;
				}
                keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                    new string[] { "CommentNoAtrapa1", "CommentNoAtrapa2", "CommentNoAtrapa3" }
                );
				// Matches the default; `exito` ends up in `AnimacionConJugador` and is handed to
				// `ConfigureAnimationAE` when the entry has a player.
				exito = false;
				break;
			case AnimClip.PorteroQuieto:
				animacionBase = porteroQuieto;
				break;
			case AnimClip.PorteroQuietoConPelota:
				animacionBase = porteroQuietoConPelota;
				break;
			case AnimClip.PorteroSiAtrapa:
				clipSonido = "Parada Normal";
				animacionBase = porteroSiAtrapa;
				if(jc != null && jc.datos != null){
					nombreFinal = jc.datos.nombre;
				}
                keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                    new string[] { "CommentAtrapar1", "CommentAtrapar2", "CommentAtrapar3" }
                );
				exito = true;
				break;
			case AnimClip.RecibirPase:
				animacionBase = recibirPase;
				if(jc != null && jc.datos != null){
					nombreFinal = jc.datos.nombre;
				}
				keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                    new string[] { "CommentRecibePase1", "CommentRecibePase2", "CommentRecibePase3" }
                );
				break;
			case AnimClip.Regatear:
				animacionBase = regatear;
				if(habEspecial != null){
					switch(habEspecial.poder){
						case "driblar_especial":
							clipSonido = "Driblar Especial";
							break;
						case "driblar_fuego":
							clipSonido = "Driblar Fuego";
							break;
						case "driblar_trueno":
							clipSonido = "Driblar Trueno";
							break;
						default:
							break;
					}
				}else{
					clipSonido = "Driblar Normal";
				}
				if(jc != null && jc.datos != null){
					nombreFinal = jc.datos.nombre;
				}
                keyComentario = comentarista.EscogeComentario(keyComentario, nombreFinal,
                    new string[] { "CommentSiDribla1", "CommentSiDribla2", "CommentSiDribla3" }
                );
				break;
			case AnimClip.TransicionResolucion:
				animacionBase = transicionResolucion;
				break;
			// Unmatched clips leave `animacionBase` as the running animation, along with a null
			// sound and the caller's own key.
			default:
				break;
		}
		
		// Replaces the object picked above with its special version. For clips that
		// `ConvierteEnEspecial` does not list it returns null, and the sound and comment chosen
		// above are kept.
		if(habEspecial != null){
			 animacionBase = ConvierteEnEspecial(clip, jc, numerodeDefensas, keyComentario, habEspecial);
		}
		// Every field is packed into one entry. Nothing is played directly from here; the overload
		// below decides whether the entry starts at once or waits.
		EncolarAnimacion(new AnimacionConJugador(jc, 
		                                         animacionBase, 
		                                         clip,
		                                         numerodeDefensas, 
		                                         keyComentario, 
		                                         clipSonido, 
		                                         habEspecial,
		                                         exito));
	}

	public void EncolarAnimacion(AnimacionConJugador animConJugador)
	{
		// Enqueued first, so when the checks below free the slot, the entry started is the oldest
		// one waiting, not necessarily this one.
		colaAnimaciones.Enqueue(animConJugador);

		// A looping animation with `duracionBucle` equal to 0 is cut off as soon as anything is
		// queued. A loop with a non-zero `duracionBucle`, or a non-looping one, keeps running and
		// the new entry waits.
		if (playing && playing.aeAnimation && playing.aeAnimation.Loop && playing.duracionBucle == 0.0F)
		{
			StopAnimation();
		}

		// An animation without `aeAnimation` is always replaced straight away by the next entry.
		if (playing && !playing.aeAnimation)
		{
			StopAnimation();
		}

		// If something is still playing, the entry stays queued until `OnFinished` fires and
		// `DesencolarAnimation` takes it.
		if (!playing)
		{
			Play(colaAnimaciones.Dequeue());
		}
	}
	
	/// <summary>
	/// Drops only the entries that are waiting. The running animation and `playing` are untouched,
	/// so it stays on screen until something stops it.
	/// </summary>
	public void ResetearCola(){
		colaAnimaciones.Clear();
	}

	/// <summary>
	/// Runs on every `OnFinished`. With an empty queue it does nothing, and `playing` keeps
	/// pointing at the finished animation until the next enqueue.
	/// </summary>
	private void DesencolarAnimation()
	{
		if (colaAnimaciones.Count > 0) Play(colaAnimaciones.Dequeue());
	}

	/// <summary>
	/// Hides the object with `NGUITools.SetActive`, which also switches its children, and clears
	/// `playing` so the next `EncolarAnimacion` can start an entry. With nothing playing it does
	/// nothing.
	/// </summary>
	private void StopAnimation()
	{
		if (playing)
		{
			NGUITools.SetActive(playing.gameObject, false);
			playing = null;
		}
	}

	/// <summary>
	/// Sets one `GameLogic` notice flag for each kind of animation that starts; the first matching
	/// branch wins. This code only ever sets flags to true.
	/// </summary>
	private void LanzaAviso(AnimacionBase anim)
	{
		if(anim == null){
			return;
		}
		
		// Compared by object reference, so both `CampoScroll01` and `CampoScroll01PrimeraVez`,
		// which share `campoScroll01`, set `avisoCampoScroll`.
		if(anim == correrFrente){
			SingletonGameLogic<GameLogic>.Instance.avisoCorrerFrente = true;
		}else if(anim == campoScroll01){
			SingletonGameLogic<GameLogic>.Instance.avisoCampoScroll = true;
		}else if(anim == porteroQuieto || anim == porteroQuietoConPelota){
			SingletonGameLogic<GameLogic>.Instance.avisoPorteroQuieto = true;
		}else if(anim == esperandoAtacantesQuietos){
			SingletonGameLogic<GameLogic>.Instance.avisoJugadorQuieto = true;
		}else if(anim == marcarGol || anim == meMarcanGol){
			SingletonGameLogic<GameLogic>.Instance.avisoGol = true;
		}else if(anim == porteroDespejaSi){
			SingletonGameLogic<GameLogic>.Instance.avisoPorteroSiDespeja = true;
		}else if(anim == entradaSueloResolucion){
			SingletonGameLogic<GameLogic>.Instance.avisoEntradaSueloResolucion = true;
		}else if(anim == transicionResolucion){
			SingletonGameLogic<GameLogic>.Instance.avisoTransicionResolucion = true;
		}
	}

	/// <summary>
	/// Maps a clip and `habEspecial.poder` to a special animation object. It reads
	/// `habEspecial.poder` for tackles and shots without a null check, so callers must pass a
	/// non-null ability, as `EncolarAnimacion` does.
	/// </summary>
	private AnimacionBase ConvierteEnEspecial(AnimClip clip, JugadorCampo jc = null, int numerodeDefensas = -1, string keyComentario = null, Habilidad habEspecial = null){
		AnimacionBase aux = null;
		switch(clip){
			case AnimClip.EntradaSueloIntencion:
				// Fire, thunder and the plain special tackle share the "Todas" variant. Bear and
				// panther share the animal variant, and any other `poder` falls back to "Todas".
				switch(habEspecial.poder){
					case "entrada_especial":
					case "entrada_trueno":
					case "entrada_fuego":
						aux = entradaSueloEspecialTodas;
						break;
					case "entrada_oso1":
					case "entrada_oso2":
					case "entrada_pantera":
						aux = entradaSueloEspecialAnimales;
						break;
					default:
						aux = entradaSueloEspecialTodas;
						break;
				}
				break;
			case AnimClip.Regatear:
				aux = driblarEspecialTodos;
				break;
			case AnimClip.PaseLargo:
				aux = paseLargoEspecialTodos;
				break;
			case AnimClip.BalonViajando02:
				aux = pelotaViajandoTodos;
				break;
			case AnimClip.ChutarFrente:
				// For example, "dragon_trueno" gives `chuteLadoEspecialDragon`. An unlisted
				// `poder` falls back to `chuteLadoEspecialTodos`, so a shot with an ability always
				// gets a special object.
				switch(habEspecial.poder){
					case "chute_especial":
					case "chute_trueno":
					case "chute_fuego":
						aux = chuteLadoEspecialTodos;
						break;
					case "chute_pantera":
					case "chute_lobo1":
					case "chute_lobo2":
						aux = chuteLadoEspecialAnimales;
						break;
					case "dragon_fuego":
					case "dragon_trueno":
						aux = chuteLadoEspecialDragon;
						break;
					case "fenix_basico":
					case "fenix_fuego":
						aux = chuteLadoEspecialFenix;
						break;
					default:
						aux = chuteLadoEspecialTodos;
						break;
				}
				break;
			case AnimClip.PorteroAtrapaIntencion:
				aux = porteroAtrapaEspecialTodos;
				break;
			case AnimClip.PorteroSiAtrapa:
				aux = porteroAtrapaEspecialResolucionSi;
				break;
			case AnimClip.PorteroNoAtrapa:
				aux = porteroAtrapaEspecialResolucionNo;
				break;
			case AnimClip.ChutePie:
				aux = pieChuteEspecialTodos;
				break;
			// Any clip not listed, for example `PaseCorto` or `MarcarGol`, returns null, and that
			// null replaces the caller's choice.
			default:
				break;
		}
		return aux;
	}
}
