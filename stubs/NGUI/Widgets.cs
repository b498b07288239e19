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
	public string text { get; set; } = "";
}

public class UISprite : UIWidget
{
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}
