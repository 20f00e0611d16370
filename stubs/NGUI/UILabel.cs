// Stand-in for NGUI (UILabel): a text widget.
using UnityEngine;

public class UILabel : UIWidget
{
	string mText = "";

	public Color effectColor = Color.black;

	/// <summary>The text shown; null becomes "".</summary>
	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}
