/*
 * Instantiates the prefab at this object's position and rotation on each trigger.
 */
using UnityEngine;

public class SpawnPrefab : EventReceiver 
{
	public GameObject prefabToSpawn;
	
	public override void Trigger()
	{
		Instantiate(prefabToSpawn, transform.position, transform.rotation);
	}
}
