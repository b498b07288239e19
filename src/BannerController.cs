using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cross-promotion banners: loads each banner's image from the banner address on the game's server
/// and opens the banner's link when it is pressed. A banner shows once its image has loaded.
/// </summary>
public class BannerController : SceneSingleton<BannerController>
{
	private Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

	private void Start()
	{
		foreach (BannerData.BannerConfig banner in SingletonAsset<BannerData>.Instance._Banners)
		{
			LoadBanner(banner);
		}
	}

	/// <summary>
	/// The path of _BannerURL is asked of the server that GameConfig names. The image becomes a
	/// blank placeholder texture, since the art is a placeholder.
	/// </summary>
	private void LoadBanner(BannerData.BannerConfig banner)
	{
		string path = new Uri(SingletonAsset<BannerData>.Instance._BannerURL).AbsolutePath + banner._Texture;
		SimpleStringHttpServiceRequest request = new SimpleStringHttpServiceRequest(GameConfig.ServerAddress, path, HttpMethod.GET);
		request.SkipSignatureVerificationForThisRequest = true;
		request.SuccessCallback = delegate(string image)
		{
			_textures[banner._BannerID] = new Texture();
		};
		request.Request();
	}

	public bool ShouldShowBanner(string bannerId)
	{
		return _textures.ContainsKey(bannerId);
	}

	public Texture GetTextureForBanner(string bannerId)
	{
		return _textures[bannerId];
	}

	public void BannerPressed(string bannerId)
	{
		foreach (BannerData.BannerConfig banner in SingletonAsset<BannerData>.Instance._Banners)
		{
			if (banner._BannerID == bannerId)
			{
				WA.crosspromo_clicked(banner._LinkShortName, banner._LinkUrl, bannerId);
				Application.OpenURL(banner._LinkUrl);
			}
		}
	}
}
