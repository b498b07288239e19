/*
 * Settings asset for reward videos: per-platform AppID and ClientST strings, coins paid per video,
 * minutes between videos, and a translated label with the coin count filled in.
 */
using System;
using UnityEngine;

public class FyberManagerData : SingletonAsset< FyberManagerData > 
{
	public enum Platform
	{
		iOS,
		Android
	}
	
	[Serializable]
	public class PlatformSettings
	{
		public string _AppID;
		public string _ClientST;
	}
	
	/// <summary>
	/// The array is indexed by the Platform enum's integer value, so entry 0 is iOS and entry 1 is
	/// Android; AppID and ClientST always read entry 1.
	/// </summary>
	[EnumArray(typeof(Platform))]
	public PlatformSettings[]	_PlatformSettings;
	
	public TranslatableString _LabelText;
	public int _CoinsForVideo = 200;
	public int _TimeBetweenVideosMins = 3;

	public string LabelText {
		get {
			return _LabelText.Translate().SetOrReplaceHashes( _CoinsForVideo.ToString() );
		}
	}
	
	Platform CurrentPlatform {
		get {
			return Platform.Android; 
		}
	}
	
	public string AppID {
		get {
			return _PlatformSettings[(int)CurrentPlatform]._AppID;
		}
	}
	
	public string ClientST {
		get {
			return _PlatformSettings[(int)CurrentPlatform]._ClientST;
		}
	}
}
