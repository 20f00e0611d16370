// Stand-in for NGUI (UISprite): a widget showing a named sprite of an atlas.
using UnityEngine;

public class UISprite : UIWidget
{
	public string spriteName = "";

	/// <summary>The share of the sprite drawn, 0..1 (energy bars).</summary>
	public float fillAmount = 1f;

	UIAtlas mAtlas;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}
}
