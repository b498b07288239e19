// Stand-in for VoxelBusters Native Plugins' sharing (plain: prints the share and reports it sent).
using System;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
	public class Sharing
	{
		public void ShareScreenShot(string message, string[] excludedOptions, Action<bool> onCompletion)
		{
			Engine.Report("[share] screenshot: " + message);
			if (onCompletion != null)
			{
				onCompletion(true);
			}
		}

		public void Share(string message, string url, byte[] imageData, string[] excludedOptions, Action<bool> onCompletion)
		{
			Engine.Report("[share] " + message + (string.IsNullOrEmpty(url) ? "" : " " + url));
			if (onCompletion != null)
			{
				onCompletion(true);
			}
		}
	}
}
