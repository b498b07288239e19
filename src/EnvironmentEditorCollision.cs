/*
 * Disables this GameObject's collider, if it has one, as soon as the component wakes.
 */
using UnityEngine;

public class EnvironmentEditorCollision : MonoBehaviour 
{
	void Awake()
	{
		if(collider)
		{
			collider.enabled=false;
		}
	}

}
