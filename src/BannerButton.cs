/*
 * Shows a banner image while the banner controller says the banner with this ID should be shown.
 * Pressing the button reports the ID back to the controller.
 */
using UnityEngine;

public class BannerButton : MonoBehaviour
{
	public string _BannerID;

	private UITexture _uiTexture;

	private NGUIButton _button;

	private void Awake()
	{
		// Takes the first UITexture among the children, inactive ones included. At least one must
		// exist.
		this._uiTexture = base.GetComponentsInChildren<UITexture>(true)[0];
		this._button = base.GetComponent<NGUIButton>();
		this._button.Trigger.Triggered += delegate
		{
			SceneSingleton<BannerController>.Instance.BannerPressed(this._BannerID);
		};
	}

	/// <summary>
	/// Runs every frame, so the texture appears, changes or hides as soon as the controller's
	/// answer changes.
	/// </summary>
	private void Update()
	{
		if (this.BannerAvailable)
		{
			this._uiTexture.gameObject.SetActive(true);
			this._uiTexture.mainTexture = SceneSingleton<BannerController>.Instance.GetTextureForBanner(this._BannerID);
			// Resizes the widget to the size of the texture just assigned.
			this._uiTexture.MakePixelPerfect();
		}
		else
		{
			this._uiTexture.gameObject.SetActive(false);
		}
	}

	public bool BannerAvailable
	{
		get
		{
			return SceneSingleton<BannerController>.Instance.ShouldShowBanner(this._BannerID);
		}
	}
}
