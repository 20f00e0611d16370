// Stand-in for NGUI (UILocalize): puts the text of its key on the label (or sprite) of its object.
using UnityEngine;

public class UILocalize : MonoBehaviour
{
	/// <summary>The key; a new key shows when the component is enabled again (or the language changes).</summary>
	public string key = "";

	bool mStarted;

	/// <summary>Sets the text on the object's UILabel, or the sprite name on its UISprite.</summary>
	public string value
	{
		set
		{
			UILabel lbl = GetComponent<UILabel>();
			if (lbl != null)
			{
				lbl.text = value;
				return;
			}
			UISprite sp = GetComponent<UISprite>();
			if (sp != null)
			{
				sp.spriteName = value;
				sp.MakePixelPerfect();
			}
		}
	}

	protected virtual void OnEnable()
	{
		if (mStarted) OnLocalize();
	}

	protected virtual void Start()
	{
		mStarted = true;
		OnLocalize();
	}

	/// <summary>Re-reads the key in the current language (an empty key takes the label's text).</summary>
	internal void OnLocalize()
	{
		if (string.IsNullOrEmpty(key))
		{
			UILabel lbl = GetComponent<UILabel>();
			if (lbl != null) key = lbl.text;
		}
		if (!string.IsNullOrEmpty(key)) value = Localization.Get(key);
	}
}
