/*
 * Disposes the AssetRef given to Setup when this component is destroyed.
 */
using UnityEngine;

public class InstantiatedAsset : MonoBehaviour
{
	private AssetRef _assetRef;

	public void Setup(AssetRef assetRef)
	{
		_assetRef = assetRef;
	}

	void OnDestroy()
	{
		if (_assetRef != null)
			_assetRef.Dispose();
	}
}
