using UnityEngine;

/// <summary>
/// The friends' ranking of the Facebook panel: one row under grid for each person, named by position so the grid
/// keeps them in order, with the position, name, score and picture; the player's own row is highlighted.
/// </summary>
public class ManagerRanking : MonoBehaviour
{
	public GameObject grid;

	private readonly Color colorYo = new Color(1f, 0.97f, 0.24f, 1f);

	public void clearPeople()
	{
		for (int i = grid.transform.childCount - 1; i >= 0; i--)
		{
			NGUITools.Destroy(grid.transform.GetChild(i).gameObject);
		}
	}

	public void addPeople(int posicion, string nombre, string puntuacion, Texture foto, bool esYo)
	{
		GameObject fila = NGUITools.AddChild(grid);
		fila.name = posicion.ToString("00");
		AddLabel(fila, "lbPosicion", posicion.ToString(), esYo);
		AddLabel(fila, "lbNombre", nombre, esYo);
		AddLabel(fila, "lbPuntuacion", puntuacion, esYo);
		GameObject picture = NGUITools.AddChild(fila);
		picture.name = "txFoto";
		picture.AddComponent<UITexture>().mainTexture = foto;
		grid.GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// The player's row when he is not among the friends' scores, at the given position.
	/// </summary>
	public void addMe(int posicion, string nombre, string puntuacion, Texture foto)
	{
		addPeople(posicion, nombre, puntuacion, foto, true);
	}

	private void AddLabel(GameObject fila, string nombreLabel, string texto, bool esYo)
	{
		GameObject hijo = NGUITools.AddChild(fila);
		hijo.name = nombreLabel;
		UILabel label = hijo.AddComponent<UILabel>();
		label.text = texto;
		if (esYo)
		{
			label.color = colorYo;
		}
	}
}
