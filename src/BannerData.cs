/*
 * Config asset listing banners by ID, each with a texture name, a link and a short link name.
 */
using System;

public class BannerData : SingletonAsset<BannerData>
{
	[Serializable]
	public class BannerConfig
	{
		public string _BannerID;

		public string _Texture;

		public string _LinkUrl;

		public string _LinkShortName;
	}

	public BannerData.BannerConfig[] _Banners;

	/// <summary>
	/// Base location that banner textures are loaded from.
	/// </summary>
	public string _BannerURL = "http://cdn.example/duel/banners/";
}
