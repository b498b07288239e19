/*
 * Activates an object when triggered. An assigned object is switched on recursively or singly,
 * according to _recursive. Only when no object is assigned is the object for commonObjectKey
 * fetched from the scene's virtual target list.
 */
using UnityEngine;

public class ShowObject : EventReceiver 
{
	public GameObject gameObject;
	public string commonObjectKey;
	public bool _recursive = true;
	
	public override void Trigger()
	{
		if(gameObject)
		{
			if(_recursive)
			{
				GameObjectUtils.SetActiveRecursively (gameObject, true);
			}
			else
			{
				gameObject.SetActive (true);
			}
		}
		else if(!string.IsNullOrEmpty(commonObjectKey))
		{
			SceneSingleton<TL_VirtualTargetList>.Instance.GetObject(commonObjectKey).SetActive(true);
		}
	}	
}
