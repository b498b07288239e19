using UnityEngine;

/// <summary>
/// Will switch off its game object on devices that have lower than a certain amount of RAM
/// </summary>
public class LowSpecDeviceToggle : MonoBehaviour 
{
	void Awake()
	{
		//Slower devices like HTC One V will have less than 512mb of RAM
		if (SystemInfo.systemMemorySize < 600)
		{
			gameObject.SetActive(false);
		}
	}
	
	void Update(){
		
	}
}
