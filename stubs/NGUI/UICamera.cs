// Stand-in for NGUI's UICamera: the input flags and receivers the start honours when it feeds input.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static List<UICamera> allCameras = new List<UICamera>();

	/// <summary>Receives OnPress(bool) for presses that hit no widget.</summary>
	public static GameObject fallThrough;
	public static Vector2 lastTouchPosition;
	public static bool disableAllInput;
	public static bool _restrictedTouch;

	public static void Notify(GameObject go, string message, object arg)
	{
		if (go != null)
		{
			go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}

	void Awake()
	{
		allCameras.Add(this);
	}

	void OnDestroy()
	{
		allCameras.Remove(this);
	}
}
