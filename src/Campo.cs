/*
 * Builds three lookups keyed by ids 1 to 11 on a 9 by 4 grid laid over the field sprite: attack
 * rectangles, defence rectangles and start points. All are measured from the field origin, in
 * units scaled by the UI root. Initialize fills the lookups once, and each public getter calls it
 * first. For the right side a getter mirrors the stored value through the field centre, and it
 * always adds the field transform's position. RefreshMaps forces a rebuild so the lookups pick up
 * the current sprite size and root scale.
 */
using UnityEngine;
using System.Collections.Generic;

public class Campo : MonoBehaviour
{
	/// <summary>
	/// The field is split into 9 columns and 4 rows; every region and start point is a multiple of
	/// one cell.
	/// </summary>
	public const float NUMERO_DIVISIONES_ANCHO = 9f;
	public const float NUMERO_DIVISIONES_ALTO = 4f;

	public enum LadoCampo
	{
		Izquierdo,
		Derecho
	}

	float ANCHO_CAMPO;
	float ALTO_CAMPO;
	/// <summary>
	/// Cell size is field width over 9 and height over 4, set in Initialize. Example: a 900 by 400
	/// sprite under a root scale of 0.01 gives a 9 by 4 field and 1 by 1 cells.
	/// </summary>
	float ANCHO_REGION_MINIMA, ALTO_REGION_MINIMA;
		
	/// <summary>
	/// Keyed 1 to 11 and stored for the left side relative to the field origin; read them through
	/// the Get methods to get mirrored, positioned values.
	/// </summary>
	public Dictionary<int, Rect> mapPosicionesAtaque;
	public Dictionary<int, Rect> mapPosicionesDefensa;
	public Dictionary<int, Vector2> mapPosicionesIniciales;

	public Transform porteriaIzq;
	public Transform porteriaDcha;

	public bool initialized = false;

	/// <summary>
	/// Root x scale, used for both axes; it stays 1 until Initialize runs.
	/// </summary>
	float factorEscalado = 1f;

	public void Initialize ()
	{
		// This guard makes the Initialize call at the start of every getter cost nothing after the
		// first pass.
		if (!initialized) {
			this.campo = GetComponent<UISprite> ().transform;
			int anchoCampo = GetComponent<UISprite> ().width;
			int altoCampo = GetComponent<UISprite> ().height;

			// Sprite width and height are multiplied by the root's x scale, so all later geometry
			// is in the root's scaled units.
			this.factorEscalado = GetComponent<UISprite> ().root.transform.localScale.x;

			ANCHO_CAMPO = factorEscalado * anchoCampo;
			ALTO_CAMPO = factorEscalado * altoCampo;

			ANCHO_REGION_MINIMA = ANCHO_CAMPO / NUMERO_DIVISIONES_ANCHO;
			ALTO_REGION_MINIMA = ALTO_CAMPO / NUMERO_DIVISIONES_ALTO;

			// Fresh dictionaries on each pass let a rebuild through RefreshMaps avoid the
			// exception Add throws on duplicate keys.
			mapPosicionesAtaque = new Dictionary<int, Rect> ();
			mapPosicionesDefensa = new Dictionary<int, Rect> ();	
			mapPosicionesIniciales = new Dictionary<int, Vector2> ();

			InicializarRegionesModoAtaque ();
			InicializarRegionesModoDefensa ();
			InicializarPosicionesIniciales ();

			initialized = true;
		}
	}

	public void RefreshMaps() {
		// Clearing the flag makes Initialize rerun every step and replace all three maps.
		initialized = false;
		this.Initialize ();
	}

	/// <summary>
	/// Scales by the root factor captured in Initialize; before that the factor is 1 and the vector
	/// comes back unchanged.
	/// </summary>
	public Vector2 ConvertToMeters(Vector2 vec2) {
		return new Vector2 (factorEscalado * vec2.x, factorEscalado * vec2.y);
	}

	/// <summary>
	/// Attack rectangles overlap. For example, region 7 spans columns 4 to 8 and rows 0 to 2, while
	/// region 10 spans columns 6 to 9 and rows 0 to 3.
	/// </summary>
	void InicializarRegionesModoAtaque ()
	{
		//region 1
		Rect region1 = Rect.MinMaxRect (0, ALTO_REGION_MINIMA, ANCHO_REGION_MINIMA, 3 * ALTO_REGION_MINIMA);

		//region 2
		Rect region2 = Rect.MinMaxRect (2 * ANCHO_REGION_MINIMA, 0, 6 * ANCHO_REGION_MINIMA, ALTO_REGION_MINIMA);

		//region 3
		Rect region3 = Rect.MinMaxRect (2 * ANCHO_REGION_MINIMA, 1 * ALTO_REGION_MINIMA, 6 * ANCHO_REGION_MINIMA, 2 * ALTO_REGION_MINIMA);

		//region 4
		Rect region4 = Rect.MinMaxRect (2 * ANCHO_REGION_MINIMA, 2 * ALTO_REGION_MINIMA, 6 * ANCHO_REGION_MINIMA, 3 * ALTO_REGION_MINIMA);

		//region 5
		Rect region5 = Rect.MinMaxRect (2 * ANCHO_REGION_MINIMA, 3 * ALTO_REGION_MINIMA, 6 * ANCHO_REGION_MINIMA, 4 * ALTO_REGION_MINIMA);

		//region 6
		Rect region6 = Rect.MinMaxRect (4 * ANCHO_REGION_MINIMA, 0, ANCHO_CAMPO, ALTO_REGION_MINIMA);

		//region 7
		Rect region7 = Rect.MinMaxRect (4 * ANCHO_REGION_MINIMA, 0, 8 * ANCHO_REGION_MINIMA, 2 * ALTO_REGION_MINIMA);

		//region 8
		Rect region8 = Rect.MinMaxRect (4 * ANCHO_REGION_MINIMA, 2 * ALTO_REGION_MINIMA, 8 * ANCHO_REGION_MINIMA, ALTO_CAMPO);

		//region 9
		Rect region9 = Rect.MinMaxRect (4 * ANCHO_REGION_MINIMA, 3 * ALTO_REGION_MINIMA, ANCHO_CAMPO, ALTO_CAMPO);

		//region 10
		Rect region10 = Rect.MinMaxRect (6 * ANCHO_REGION_MINIMA, 0, ANCHO_CAMPO, 3 * ALTO_REGION_MINIMA);

		//region 11
		Rect region11 = Rect.MinMaxRect (6 * ANCHO_REGION_MINIMA, ALTO_REGION_MINIMA, ANCHO_CAMPO, ALTO_CAMPO);

		//map
		mapPosicionesAtaque.Add (1, region1);
		mapPosicionesAtaque.Add (2, region2);
		mapPosicionesAtaque.Add (3, region3);
		mapPosicionesAtaque.Add (4, region4);
		mapPosicionesAtaque.Add (5, region5);
		mapPosicionesAtaque.Add (6, region6);
		mapPosicionesAtaque.Add (7, region7);
		mapPosicionesAtaque.Add (8, region8);
		mapPosicionesAtaque.Add (9, region9);
		mapPosicionesAtaque.Add (10, region10);
		mapPosicionesAtaque.Add (11, region11);
	}

	/// <summary>
	/// Defence rectangles reach column 7 at most, so they stay nearer column 0 than the attack
	/// ones, which reach the far edge.
	/// </summary>
	void InicializarRegionesModoDefensa ()
	{
		//region 1
		Rect region1 = Rect.MinMaxRect (0, ALTO_REGION_MINIMA, ANCHO_REGION_MINIMA, 3 * ALTO_REGION_MINIMA);

		//region 2
		Rect region2 = Rect.MinMaxRect (0, 0, 3 * ANCHO_REGION_MINIMA, 2 * ALTO_REGION_MINIMA);

		//region 3
		Rect region3 = Rect.MinMaxRect (0, ALTO_REGION_MINIMA, 3 * ANCHO_REGION_MINIMA, 3 * ALTO_REGION_MINIMA);

		//region 4
		Rect region4 = Rect.MinMaxRect (0, 2 * ALTO_REGION_MINIMA, 3 * ANCHO_REGION_MINIMA, ALTO_CAMPO);

		//region 5
		Rect region5 = Rect.MinMaxRect (2 * ANCHO_REGION_MINIMA, 0, 5 * ANCHO_REGION_MINIMA, 2 * ALTO_REGION_MINIMA);

		//region 6
		Rect region6 = Rect.MinMaxRect (2 * ANCHO_REGION_MINIMA, 1 * ALTO_REGION_MINIMA, 5 * ANCHO_REGION_MINIMA, 3 * ALTO_REGION_MINIMA);

		//region 7
		Rect region7 = Rect.MinMaxRect (2 * ANCHO_REGION_MINIMA, 2 * ALTO_REGION_MINIMA, 5 * ANCHO_REGION_MINIMA, ALTO_CAMPO);

		//region 8
		Rect region8 = Rect.MinMaxRect (4 * ANCHO_REGION_MINIMA, 0, 7 * ANCHO_REGION_MINIMA, 2 * ALTO_REGION_MINIMA);

		//region 9
		Rect region9 = Rect.MinMaxRect (4 * ANCHO_REGION_MINIMA, 2 * ALTO_REGION_MINIMA, 7 * ANCHO_REGION_MINIMA, ALTO_CAMPO);

		//map
		mapPosicionesDefensa.Add (1, region1);
		mapPosicionesDefensa.Add (2, region2);
		mapPosicionesDefensa.Add (3, region3);
		mapPosicionesDefensa.Add (4, region3);
		mapPosicionesDefensa.Add (5, region4);
		mapPosicionesDefensa.Add (6, region5);
		mapPosicionesDefensa.Add (7, region6);
		mapPosicionesDefensa.Add (8, region6);
		mapPosicionesDefensa.Add (9, region7);
		mapPosicionesDefensa.Add (10, region8);
		mapPosicionesDefensa.Add (11, region9);
	}

	/// <summary>
	/// An unknown id throws from the dictionary indexer. Example with 1 by 1 cells: id 1 is stored
	/// at (0.5, 2), and on the right side it becomes (8.5, 2) before the field position is added.
	/// </summary>
	public Vector2 GetPosicionInicial(int id, Campo.LadoCampo lado) {
		Initialize ();

		if (lado == LadoCampo.Izquierdo)
			return GetVect2Reposicionado (mapPosicionesIniciales [id]);
		else
			return GetVect2Reposicionado (Vector2Contrario (mapPosicionesIniciales [id]));
	}

	public Rect GetRegionAtaque(int id, Campo.LadoCampo lado) {
		Initialize ();

		if (lado == LadoCampo.Izquierdo)
			return GetRectReposicionado (mapPosicionesAtaque [id]);
		else
			return GetRectReposicionado (RectContrario (mapPosicionesAtaque [id]));
	}

	public Rect GetRegionDefensa(int id, Campo.LadoCampo lado) {
		Initialize ();

		if (lado == LadoCampo.Izquierdo)
			return GetRectReposicionado (mapPosicionesDefensa [id]);
		else
			return GetRectReposicionado (RectContrario (mapPosicionesDefensa [id]));
	}

	/// <summary>
	/// Reflects the rectangle through the field centre, flipping both axes and keeping its size.
	/// Example on a 9 by 4 field: attack region 2, (2,0) to (6,1), gives x = 9 - 6 = 3 and y = 4 -
	/// 1 = 3, so it becomes (3,3) to (7,4).
	/// </summary>
	private Rect RectContrario(Rect rect) {
		float x = ANCHO_CAMPO - (rect.xMin + rect.width);
		float y = ALTO_CAMPO - (rect.yMin + rect.height);

		return new Rect (x, y, rect.width, rect.height);
	}

	/// <summary>
	/// Shifts the rectangle by the field transform's world x and y; its size is unchanged.
	/// </summary>
	private Rect GetRectReposicionado(Rect rect) {
		float posx = campo.position.x;
		float posy = campo.position.y;
			
		return Rect.MinMaxRect(rect.xMin + posx, 
							rect.yMin + posy,
							rect.xMax + posx,
							rect.yMax + posy);
	}


	/// <summary>
	/// Start points sit on cell multiples. Id 1 is half a column from the edge at mid-height, and
	/// the rest lie in columns 1 to 3 at half-row heights.
	/// </summary>
	void InicializarPosicionesIniciales ()
	{
		float factorEscalado = GetComponent<UISprite> ().root.transform.localScale.x;

		Vector2 posicion1 = new Vector2 (0.5f * ANCHO_REGION_MINIMA, 2 * ALTO_REGION_MINIMA);
		Vector2 posicion2 = new Vector2 (1f * ANCHO_REGION_MINIMA, 0.5f * ALTO_REGION_MINIMA);
		Vector2 posicion3 = new Vector2 (1f * ANCHO_REGION_MINIMA, 1.5f * ALTO_REGION_MINIMA);
		Vector2 posicion4 = new Vector2 (1f * ANCHO_REGION_MINIMA, 2.5f * ALTO_REGION_MINIMA);
		Vector2 posicion5 = new Vector2 (1f * ANCHO_REGION_MINIMA, 3.5f * ALTO_REGION_MINIMA);
		Vector2 posicion6 = new Vector2 (3f * ANCHO_REGION_MINIMA, 0.5f * ALTO_REGION_MINIMA);
		Vector2 posicion7 = new Vector2 (2f * ANCHO_REGION_MINIMA, 1.5f * ALTO_REGION_MINIMA);
		Vector2 posicion8 = new Vector2 (2f * ANCHO_REGION_MINIMA, 2.5f * ALTO_REGION_MINIMA);
		Vector2 posicion9 = new Vector2 (3f * ANCHO_REGION_MINIMA, 3.5f * ALTO_REGION_MINIMA);
		Vector2 posicion10 = new Vector2 (3f * ANCHO_REGION_MINIMA, 1.5f * ALTO_REGION_MINIMA);
		Vector2 posicion11 = new Vector2 (3f * ANCHO_REGION_MINIMA, 2.5f * ALTO_REGION_MINIMA);
		
		mapPosicionesIniciales.Add (1, posicion1);
		mapPosicionesIniciales.Add (2, posicion2);
		mapPosicionesIniciales.Add (3, posicion3);
		mapPosicionesIniciales.Add (4, posicion4);
		mapPosicionesIniciales.Add (5, posicion5);
		mapPosicionesIniciales.Add (6, posicion6);
		mapPosicionesIniciales.Add (7, posicion7);
		mapPosicionesIniciales.Add (8, posicion8);
		mapPosicionesIniciales.Add (9, posicion9);
		mapPosicionesIniciales.Add (10, posicion10);
		mapPosicionesIniciales.Add (11, posicion11);
	}

	/// <summary>
	/// Mirrors a point through the field centre, the point counterpart of RectContrario.
	/// </summary>
	private Vector2 Vector2Contrario(Vector2 vec)
	{
		float x = ANCHO_CAMPO - vec.x;
		float y = ALTO_CAMPO - vec.y;

		return new Vector2 (x, y);
	}

	/// <summary>
	/// Adds the field transform's world x and y, as GetRectReposicionado does for rectangles.
	/// </summary>
	private Vector2 GetVect2Reposicionado(Vector2 vec2)
	{
		float posx = campo.position.x;
		float posy = campo.position.y;

		return new Vector2 (vec2.x + posx, vec2.y + posy);
	}

	[HideInInspector]
	public Rect debugRect;

	[HideInInspector]
	public int counter;

	/// <summary>
	/// Set in Initialize from the UISprite's transform; both Reposicionado methods read its
	/// position, so they need Initialize to have run.
	/// </summary>
	private Transform campo;
}
