// Stand-in for the NGUI widgets (UIWidget, UILabel, UISprite, UITexture): plain components holding their values.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color;

	public Transform cachedTransform { get { return transform; } }

	public void MakePixelPerfect()
	{
	}
}

public class UILabel : UIWidget
{
	/// <summary>Raised when a label's text changes to a different value (the start prints label changes).</summary>
	public static System.Action<UILabel> TextChanged;

	string mText = "";

	public string text
	{
		get { return mText; }
		set
		{
			if (value == mText)
			{
				return;
			}
			mText = value;
			if (TextChanged != null)
			{
				TextChanged(this);
			}
		}
	}
}

public class UISprite : UIWidget
{
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}
