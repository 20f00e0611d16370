// Stand-in for NGUI (UITexture): a widget showing a texture (a player's picture).
using UnityEngine;

public class UITexture : UIWidget
{
	Texture mTexture;

	public Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}
}
