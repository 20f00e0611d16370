// Stand-in for NGUI (UIGrid): lays its children out in cells, in a row or a column.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

	public Arrangement arrangement = Arrangement.Horizontal;
	/// <summary>Alphabetic (or any value but None) orders the children by name, in the hierarchy too.</summary>
	public Sorting sorting = Sorting.None;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>Inactive children take no cell.</summary>
	public bool hideInactive = true;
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
		int x = 0, y = 0;
		foreach (Transform t in list)
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, z)
				: new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}

/// <summary>Shared by UIGrid and UITable: the children to lay out, sorted by name when asked.</summary>
static class Layout
{
	internal static List<Transform> Children(Transform parent, bool hideInactive, bool sortByName)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform t = parent.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		if (sortByName)
		{
			List<Transform> all = new List<Transform>();
			for (int i = 0; i < parent.childCount; i++) all.Add(parent.GetChild(i));
			Comparison<Transform> byName = (a, b) => string.CompareOrdinal(a.name, b.name);
			Stable(list, byName);
			Stable(all, byName);
			for (int i = 0; i < all.Count; i++) all[i].SetSiblingIndex(i);
		}
		return list;
	}

	static void Stable(List<Transform> list, Comparison<Transform> cmp)
	{
		List<Transform> copy = new List<Transform>(list);
		list.Sort((a, b) => { int c = cmp(a, b); return c != 0 ? c : copy.IndexOf(a).CompareTo(copy.IndexOf(b)); });
	}
}
