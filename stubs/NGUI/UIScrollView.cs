// Stand-in for NGUI (UIScrollView): a scrolled list; there is no scroll offset to keep here.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	/// <summary>NGUI scrolls back to the start of the content; the stand-in shows all of it anyway.</summary>
	public void ResetPosition() { }
}
