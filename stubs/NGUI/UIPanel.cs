// Stand-in for NGUI (UIPanel): a group of widgets drawn together; a screen or window of the game.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	public int depth;
	/// <summary>The size of the panel's view (the screen's, 1280 x 720, unless a builder sets it).</summary>
	public float width = 1280f;
	public float height = 720f;
}
