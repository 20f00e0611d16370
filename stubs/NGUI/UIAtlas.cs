// Stand-in for NGUI (UIAtlas): the sprite sheet sprites draw from; only the sprite names are kept.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	/// <summary>Names of the atlas's sprites; UISpriteAnimation takes its frames from them.</summary>
	public List<string> spriteNames = new List<string>();
}
