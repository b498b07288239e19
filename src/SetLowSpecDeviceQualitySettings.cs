/*
 * On devices with little memory, drops to the lowest quality level once on Awake.
 */
using UnityEngine;

public class SetLowSpecDeviceQualitySettings : MonoBehaviour
{
	private void Awake()
	{
		// systemMemorySize is in megabytes, so devices under 600 MB switch to quality level 0,
		// with expensive changes applied.
		if (SystemInfo.systemMemorySize < 600)
		{
			Debug.Log("Turn off shadows and such");
			QualitySettings.SetQualityLevel(0, true);
		}
	}

	private void Update()
	{
	}
}
