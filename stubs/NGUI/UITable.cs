// Stand-in for NGUI (UITable): lays its children out in rows of a number of columns, by widget size.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

	/// <summary>Columns per row; 0 puts every child in one column.</summary>
	public int columns;
	public Sorting sorting = Sorting.None;
	public bool hideInactive = true;
	public Vector2 padding = Vector2.zero;
	/// <summary>Set to lay the children out again in the next Update.</summary>
	public bool repositionNow;

	protected virtual void Start() { Reposition(); }

	protected virtual void Update()
	{
		if (repositionNow) Reposition();
	}

	public void Reposition()
	{
		repositionNow = false;
		List<Transform> list = Layout.Children(transform, hideInactive, sorting != Sorting.None);
		float x = 0f, y = 0f, rowHeight = 0f;
		int col = 0;
		foreach (Transform t in list)
		{
			UIWidget w = t.GetComponent<UIWidget>();
			float wd = w != null ? w.width : 0f;
			float ht = w != null ? w.height : 0f;
			t.localPosition = new Vector3(x + padding.x, -(y + padding.y), t.localPosition.z);
			x += wd + padding.x * 2f;
			if (ht + padding.y * 2f > rowHeight) rowHeight = ht + padding.y * 2f;
			if (columns > 0 && ++col >= columns)
			{
				col = 0;
				x = 0f;
				y += rowHeight;
				rowHeight = 0f;
			}
			else if (columns <= 0)
			{
				x = 0f;
				y += rowHeight;
				rowHeight = 0f;
			}
		}
	}
}
