/*
 * On Awake, moves this GameObject to the layer named by _LayerName.
 */
using UnityEngine;

public class ForceLayerHack : MonoBehaviour
{
    public string _LayerName = "GUI";

	void Awake()
	{
        gameObject.layer = LayerMask.NameToLayer(_LayerName);
	}

	void Update () {
	
	}
}
