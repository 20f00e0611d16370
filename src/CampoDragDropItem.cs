using UnityEngine;

/// <summary>
/// The GameObject name is the player's field number, parsed as an int; swapping names swaps which
/// player each card represents.
/// </summary>
public class CampoDragDropItem : UIDragDropItem 
{
	public enum TipoJugador{
		Titular = 1,
		Suplente = 2
	}
	Vector3 initialPosition;
	public UIGrid gridJugadores;
	public Transform campoTransform;

	protected Jugador j;
	private Jugador jOriginal;
	private Jugador jDestino;

	public TipoJugador tipoJugador;

	public UILabel lbGlobal;
	public UILabel lbPosicion;
	protected CampoDragDropItem containerItem;


	public UISprite FotoCara;
	// Hace referencia a la bolita del 0 al 3 que hay en el gameobject de utiles
	public UISprite spEnergia;

	public UISprite spEstrellas;

	public bool ColorRed = false;


    public Vector2 PosicionTweenFinal;

	//Controlar la posicion general de los jugadores
	protected  const string CONS_GK = "GK";
	protected const string CONS_DEF = "DEF";
	protected const string CONS_MF = "MF";
	protected const string CONS_FWD = "FWD";

	protected bool interruptorTween;

	public enum PosicionJugador{
		Portero = 1,
		Otro = 2
	}
	public PosicionJugador posicionJugador;

    protected override  void Start()
    {
        base.Start();
		
		float energiaActual = 0;
		float maxEnergia = 0;
		float energiaBase = 0;
		// Throws if the object name is not an integer.
		j = Singleton<Manager>.Instance.RecuperarJugador(int.Parse(this.gameObject.name),true);

        if (j == null)
        {
            // Empty slots skip all label and colour setup below.
            this.gameObject.tag = "Vacio";
            return;
        }
		// Si el Id del objeto Jugador que guardamos en el Manager es igual al del objeto que acaba el partido
		if (j.numerocampo == Singleton<Manager>.Instance.objetoFinPartido.numeroCampo) {
			// Rellenamos el hueco del jugador con el jugador que ha acabado el partido
			RellenarHuecoJugador (j);
			// Later cards then compare against 16, so this refill happens once unless a player
			// carries number 16.
			Singleton<Manager>.Instance.objetoFinPartido.numeroCampo = 16;
		} else {
			// En caso contrario guardamos los jugadores segun las variables pasadas de la escena de Seleccion Plantilla a la escena del partido
			this.gameObject.tag = "JugadorConDatos";
	        FotoCara.color = Color.white;
		    this.spEstrellas.gameObject.SetActive(true);
		    lbGlobal.enabled = true;
		    lbPosicion.enabled = true;
		    spEnergia.enabled = true;
		
		    lbPosicion.text = j.posicion.ToString();
		
		    energiaActual = j.valorenergiaactual;
		    maxEnergia = j.valorenergiamaxima;
		
		    FotoCara.spriteName = j.valorfoto + "_fron";
		
		    // A zero maximum energy makes the fill NaN or infinite.
		    energiaBase = energiaActual / maxEnergia;
		
		    spEnergia.fillAmount = energiaBase;

		    // Values outside 1–3 keep the sprite set in the scene.
		    switch(j.valorEstrellas)
		    {
		    case 1 :
			    this.spEstrellas.spriteName = "Miniatura_star01";
			    break;
		    case 2 :
			    this.spEstrellas.spriteName = "Miniatura_star02";
			    break;
		    case 3 :
			    this.spEstrellas.spriteName = "Miniatura_star03";
			    break;
		    }
		}
		

		#region Comprobacion posicion jugador
		// Miramos si el tipo de jugador es titular o no
		if (tipoJugador != TipoJugador.Suplente) {
			// Lo ponemos como BLANCO porque si el objeto es nuevo le saldria en rojo por defecto
			if (j.posicion == CONS_GK) {
				lbGlobal.text = j.valorglobal.ToString ();
				lbGlobal.color = Color.white;
				lbPosicion.color = Color.white;
			}

			// Si el numero de campo que tiene el objeto no es el indicado, ponemos el numero en ROJO, en caso contrario en blanco/normal
			if (j.posicion == CONS_GK) {
				// Slots are GK 1, DEF 2–5, MF 6–9, FWD 10–11; out of position shows half the
				// rating with integer division, e.g. 75 shows 37.
				if (j.numerocampo != 1) {
					lbGlobal.text = (j.valorglobal / 2).ToString ();
					lbGlobal.color = Color.red;
					lbPosicion.color = Color.red;
					ColorRed = true;
				} else {
					lbGlobal.text = j.valorglobal.ToString ();
					lbGlobal.color = Color.white;
					lbPosicion.color = Color.white;
					ColorRed = false;
				}
			}

			if (j.posicion == CONS_DEF) {
				if (j.numerocampo != 2 && j.numerocampo != 3 && j.numerocampo != 4 && j.numerocampo != 5) {
					lbGlobal.text = (j.valorglobal / 2).ToString ();
					lbGlobal.color = Color.red;
					lbPosicion.color = Color.red;
					ColorRed = true;
				} else {
					lbGlobal.text = j.valorglobal.ToString ();
					lbGlobal.color = Color.white;
					lbPosicion.color = Color.white;
					ColorRed = false;
				}
			}

			if (j.posicion == CONS_MF) {
				if (j.numerocampo != 6 && j.numerocampo != 7 && j.numerocampo != 8 && j.numerocampo != 9) {
					lbGlobal.text = (j.valorglobal / 2).ToString ();
					lbGlobal.color = Color.red;
					lbPosicion.color = Color.red;
					ColorRed = true;
				} else {
					lbGlobal.text = j.valorglobal.ToString ();
					lbGlobal.color = Color.white;
					lbPosicion.color = Color.white;
					ColorRed = false;
				}
			}

			if (j.posicion == CONS_FWD) {
				if (j.numerocampo != 10 && j.numerocampo != 11) {
					lbGlobal.text = (j.valorglobal / 2).ToString ();
					lbGlobal.color = Color.red;
					lbPosicion.color = Color.red;
					ColorRed = true;
				} else {
					lbGlobal.text = j.valorglobal.ToString ();
					lbGlobal.color = Color.white;
					lbPosicion.color = Color.white;
					ColorRed = false;
				}
			}
		} else {
			// Si acaso el tipo de jugador es el 2, los suplente, ponemos su valor del valorglobal en blanco sea cual sea nada mas empezar
			lbGlobal.text = j.valorglobal.ToString ();
			lbGlobal.color = Color.white;
		}
		#endregion

    }

	protected override void OnDragDropStart()
	{
		// Captured before the base call so a cancelled or swapped drop can tween back to where the
		// drag began.
		initialPosition = mTrans.position;
		base.OnDragDropStart();
		if (mCollider != null) {
			// With this collider off, the release reports the object under the pointer rather than
			// this card.
			mCollider.enabled = false;

		}
	}
	
	protected override   void OnDragDropRelease (GameObject targetPlayer)
	{
	
		mTouchID = int.MinValue;

		// Bench cards become clickable at once; pitch cards wait for TerminarTween.
		if (mCollider != null && tipoJugador == TipoJugador.Suplente) {
			mCollider.enabled = true;

		}
		containerItem = targetPlayer ? targetPlayer.GetComponent<CampoDragDropItem>() : null;
	
	    // Bench-to-bench drops are treated as a cancel.
	    if (containerItem && 
	        (containerItem.tipoJugador != CampoDragDropItem.TipoJugador.Suplente ||
	         this.tipoJugador != CampoDragDropItem.TipoJugador.Suplente))
		{
                // Both numbers are read before any renaming below.
                int nombreItem = int.Parse(this.gameObject.name);
                int nombreContainerItem = int.Parse(containerItem.gameObject.name);

                // Read before reparenting so the dragged card tweens to the target's old spot.
                Vector3 containeritemPreLugar = containerItem.mTrans.position;

                // jOriginal belongs to the drop target and jDestino to the dragged card; either is
                // null for an empty slot.
                jOriginal = Singleton<Manager>.Instance.RecuperarJugador (nombreContainerItem,true );
                jDestino = Singleton<Manager>.Instance.RecuperarJugador (nombreItem,true);
			
				//Movemos el objeto que hemos arrastrado hasta el lugar donde lo hemos soltado
				if (containerItem.tipoJugador == CampoDragDropItem.TipoJugador.Titular && 
				    this.tipoJugador == CampoDragDropItem.TipoJugador.Suplente) {

					// Pitch-to-pitch drops take neither branch; their names are swapped beside the
					// tweens below.
					SetTitular();
					containerItem.SetSuplente();
					
					this.gameObject.name = nombreContainerItem.ToString();
					containerItem.gameObject.name = nombreItem.ToString();
				}			
				else if(containerItem.tipoJugador == CampoDragDropItem.TipoJugador.Suplente && 
				        this.tipoJugador == CampoDragDropItem.TipoJugador.Titular)
				{
					//Movemos el objeto que hemos soltado al lugar en el que lo hemos soltado
					
					this.gameObject.name = nombreContainerItem.ToString ();
					containerItem.gameObject.name = nombreItem.ToString ();
					SetSuplente();
					containerItem.SetTitular();
				}
				
				// Reinicia la cuadrícula para reposicionar los items. 
				if ( containerItem.mGrid )
					containerItem.mGrid.repositionNow = true;

				// Roles are already updated here, so only cards now on the pitch are tweened;
				// bench cards are placed by the grid.
				if(this.tipoJugador == CampoDragDropItem.TipoJugador.Titular)
				{
					iTween.MoveTo(this.gameObject, 
			              iTween.Hash("position", containeritemPreLugar, 
			             	"time", 0.2f,
			             	"easetype", iTween.EaseType.easeInOutSine,
			             	"oncompletetarget",gameObject,
			             	"oncomplete", "TerminarTween")
			             	);									
					this.gameObject.name = nombreContainerItem.ToString();
				}
				
				if(containerItem.tipoJugador == CampoDragDropItem.TipoJugador.Titular)
				{
					// The callback targets the dragged card, so it re-enables this card's
					// collider.
					iTween.MoveTo(containerItem.gameObject, 
					              iTween.Hash("position", initialPosition, 
					              "time", 0.2f,
					              "easetype", iTween.EaseType.easeInOutSine,
					              "oncompletetarget",gameObject,
					              "oncomplete", "TerminarTween")
					              	);
						
					containerItem.gameObject.name = nombreItem.ToString();
				}
				

				bool auxJugadorHuecoOriginal = false;
				bool auxJugadorHuecoDestino = false; 
		
				// Miramos en la carta que hay que mover si es un hueco o un jugador portero y el objeto donde la hemos soltado si es un hueco
				// Solo entramos en la comprobacion si no es un hueco y si es un jugador titular
				if (containerItem.gameObject.tag == "Vacio" && jDestino != null) {
					ComprobarPosicionOriginal (this.GetComponent<CampoDragDropItem> () ,jDestino.posicion, nombreContainerItem, jDestino.valorglobal);
				}

				// Miramos si el objeto que hemos soltado es un hueco
				// Solo entramos en la comporbacion si no es un hueco
				if (this.gameObject.tag == "Vacio" && jOriginal != null) {
					ComprobarPosicionOriginal (containerItem ,jOriginal.posicion, nombreItem, jOriginal.valorglobal);								
				}
				
				// Comprobamos si alguno de los objetos es nulo en cuyo caso ponemos una variable bool a true
				if (jOriginal == null) {
				
					auxJugadorHuecoOriginal = true;
				}

				if (jDestino == null) {
				
					auxJugadorHuecoDestino = true;
				}

				// Mandamos el primer sonido de intercambio de jugadores
				Singleton<Manager>.Instance.PlaySound("Sacar jugadores");

				// Receives the numbers read before renaming, plus which side was empty.
				Singleton<Manager>.Instance.ActualizarNumeroCampo (nombreItem, nombreContainerItem, auxJugadorHuecoOriginal, auxJugadorHuecoDestino);
			}
			else
			{

				/*
				 * En caso de lanzar la instancia del encabezado pero no soltar nada encima de un compañero.*/
				Singleton<Manager>.Instance.PlaySound("052 Cancelar");
				// On cancel the card returns to the parent it had before the drag.
				mTrans.parent = mParent;

				NGUITools.MarkParentAsChanged(gameObject);
				if(tipoJugador == TipoJugador.Titular)
				{
					iTween.MoveTo(gameObject, 
	              		iTween.Hash("position", initialPosition, 
	             		"time", 0.2f,
	             		"easetype", iTween.EaseType.easeInOutSine,
	             		"oncompletetarget",gameObject,
	             		"oncomplete", "TerminarTween")
	             		);
				}
			}
			
			// Refresh the cached parent, grid and table, since SetTitular or SetSuplente may have
			// moved the card.
			mParent = mTrans.parent;
			mGrid = NGUITools.FindInParents<UIGrid>(mParent);
			mTable = NGUITools.FindInParents<UITable>(mParent);
			
			if (mDragScrollView != null) mDragScrollView.enabled = true;
			if (mTable != null)mTable.repositionNow = true;
			if (mGrid != null)mGrid.repositionNow = true;
			mTrans = transform;
			
			// Does nothing unless a target card exists and both players were found.
			ComprobarPosicion ();	
	}
	//Implementando metodo para dejar mover el collider al terminar el TWEEN
	private void TerminarTween()
	{
		if (mCollider != null) {
			mCollider.enabled = true;
			
		}
	}
	
	//Metodo para poner el componente de arrastre sobre la foto del jugador
	public void SetTitular()
	{
		tipoJugador = TipoJugador.Titular;
		// Clearing mGrid keeps pitch cards out of bench grid layout.
		transform.parent = campoTransform;
		mGrid = null;
	    NGUITools.MarkParentAsChanged(gameObject);
	}

	public void SetSuplente()
	{
		tipoJugador = TipoJugador.Suplente;
		transform.parent = gridJugadores.transform;
		mGrid = gridJugadores;
	    NGUITools.MarkParentAsChanged(gameObject);
	}

	private void ComprobarPosicion()
	{
		if(containerItem)
        {
			if(jOriginal != null && jDestino != null){
				// Both were read before the swap, so each now stands on the other's old number.
				ComprobarPosicionOriginal(containerItem, jOriginal.posicion, jDestino.numerocampo, jOriginal.valorglobal);
				ComprobarPosicionOriginal(this, jDestino.posicion, jOriginal.numerocampo, jDestino.valorglobal);
			}
        }
    }

	private void ComprobarPosicionOriginal(CampoDragDropItem _item, string _posicion, int _numerocampo, int _valorGlobal)
	{
		// Bench cards are always shown white with the full rating.
		if (_item.tipoJugador != TipoJugador.Suplente) 
		{
			// Lo ponemos como BLANCO porque si el objeto es nuevo le saldria en rojo por defecto
			if (_posicion == CONS_GK) 
			{
				// Si el numero de campo que tiene el objeto no es el indicado, ponemos el numero en ROJO, en caso contrario en blanco/normal
				if (_numerocampo != 1) 
					this.MarcarRojo (_item.lbGlobal, _valorGlobal, _item.lbPosicion);
				else 
					this.MarcarBlanco (_item.lbGlobal, _valorGlobal, _item.lbPosicion);
			}
			
			if (_posicion == CONS_DEF) 
			{
				if (_numerocampo != 2 && _numerocampo != 3 && _numerocampo != 4 && _numerocampo != 5) 
					this.MarcarRojo (_item.lbGlobal, _valorGlobal, _item.lbPosicion);
				else 
					this.MarcarBlanco (_item.lbGlobal, _valorGlobal, _item.lbPosicion);
			}

			if (_posicion == CONS_MF) {
				if (_numerocampo != 6 && _numerocampo != 7 && _numerocampo != 8 && _numerocampo != 9) 
					this.MarcarRojo (_item.lbGlobal, _valorGlobal, _item.lbPosicion);
				else 
					this.MarcarBlanco (_item.lbGlobal, _valorGlobal, _item.lbPosicion);
			}

			if (_posicion == CONS_FWD) {
				if (_numerocampo != 10 && _numerocampo != 11) 
					this.MarcarRojo (_item.lbGlobal, _valorGlobal, _item.lbPosicion);
				else 
					this.MarcarBlanco (_item.lbGlobal, _valorGlobal, _item.lbPosicion);
			}
		} else {
			MarcarBlanco (_item.lbGlobal, _valorGlobal, _item.lbPosicion);
		}
		_item.ColorRed = _item.lbGlobal.color == Color.red;
	}
	// Funcion para marcar en rojo la posicion y valor global del jugador que estamos comprobando si esta fuera de su posicion
	private void MarcarRojo(UILabel auxLbGlobal, int auxValorGlobal, UILabel auxLbPosicion)
	{
		auxLbGlobal.text = (auxValorGlobal / 2).ToString ();
		auxLbGlobal.color = Color.red;
		auxLbPosicion.color = Color.red;
	}
	// Funcion para marcar en blanco la posicion y valor global del jugador que estamos comprobando si esta fuera de su posicion
	private void MarcarBlanco(UILabel auxLbGlobal, int auxValorGlobal, UILabel auxLbPosicion)
	{
		auxLbGlobal.text = auxValorGlobal.ToString ();
		auxLbGlobal.color = Color.white;
		auxLbPosicion.color = Color.white;
	}
	
	public void DejarVacioJugadorCampo(){
		FotoCara.color = Color.black;
		this.gameObject.tag = "Vacio";
		lbGlobal.enabled = false;
		lbPosicion.enabled = false;
		spEnergia.enabled = false;
		// Requires a child named "New", otherwise Find returns null and this throws.
		transform.Find("New").gameObject.SetActive(false);
	}
	
	public void RellenarHuecoJugador(Jugador _jugadorHueco){
		FotoCara.spriteName = _jugadorHueco.valorfoto + "_fron";
		FotoCara.color = Color.white;
		this.gameObject.tag = "JugadorConDatos";
		lbGlobal.text = _jugadorHueco.valorglobal.ToString ();
		lbGlobal.enabled = true;
		lbPosicion.text = _jugadorHueco.posicion;
		lbPosicion.enabled = true;
		// A refilled player always shows full energy.
		spEnergia.fillAmount = 1;
		spEnergia.enabled = true;
		transform.Find ("New").gameObject.SetActive (true);
	}
}
