// Stand-in for NGUI (UIWidget): the base of labels, sprites and textures: colour, size and depth.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public int depth;

	Transform mAnchor;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	/// <summary>The UIRoot above the widget (null when there is none).</summary>
	public UIRoot root { get { return NGUITools.FindInParents<UIRoot>(gameObject); } }

	/// <summary>The transform the widget's edges follow (no layout here).</summary>
	public Transform anchorTarget { get { return mAnchor; } }

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	public void SetAnchor(Transform t) { mAnchor = t; }

	/// <summary>NGUI sizes the widget to its art; there is no art here.</summary>
	public virtual void MakePixelPerfect() { }
}
