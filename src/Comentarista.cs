using UnityEngine;

public class Comentarista : MonoBehaviour {

	// Referencia a el componente del label cuyo texto mostrara el comentarista
	private UILabel comentario;
	
	void Awake(){
		comentario = GetComponent<UILabel> ();
	}
	
	// Metodo para poner el texto a mostrar al label comentario
	public void SetComentario(string textoComentario){
		comentario.text = textoComentario;
	}
	
	// Metodo que se encarga de elegir un texto de comentario siguiendo el orden de las retuns
	// Si el primer parametro no contiene nada se va por defecto y elige uno de los keyComentario que te mandan
	public string  EscogeComentario(string keyComentario, string param = null, params string[] keysPorDefecto){
		string generarFrase;
		// An explicit key wins; without one, a random default key is used; with neither, null goes
		// to Localization.Get.
		if(keyComentario != null){
			generarFrase = keyComentario;
		} else if(keysPorDefecto.Length > 0){
			int random = Random.Range(0, keysPorDefecto.Length);
			generarFrase = keysPorDefecto[random];
		} else {
			generarFrase = null;
		}
		return LocalizeKey(generarFrase, param);
	}
	
	// Metodo que se encarga de busca la key de localización en el idioma choose y si
	// el segundo parámetro no esta vacio se añade a la key
	private string LocalizeKey(string keyComentario, string param){
		string literal = Localization.Get(keyComentario);
		if(param != null){
			// The localized text needs a {0} placeholder to show param; malformed braces make
			// string.Format throw.
			literal = string.Format(literal, param);
		}
		return literal;
	}
}
