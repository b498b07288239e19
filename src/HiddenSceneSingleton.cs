/*
 * Singleton base that caches the last awakened T, or on demand searches all loaded objects of T,
 * skipping ones flagged HideInHierarchy, and calls OnInitialised only after such a search.
 * OnDestroy and Dispose clear the cache.
 */
using UnityEngine;

public class HiddenSceneSingleton<T> : MonoBehaviour where T : HiddenSceneSingleton<T> 
{	
	protected static T _instance;
	public static T Instance
	{
		get
		{
			if(_instance == null)
			{
				T[] allMarkers = Resources.FindObjectsOfTypeAll(typeof(T)) as T[];
				for(int i = 0; i < allMarkers.Length; i++) {
					if(allMarkers[i].gameObject != null && allMarkers[i].hideFlags != HideFlags.HideInHierarchy) {
						_instance = allMarkers[i];
						break;
					}
				}
				if(_instance) {
					_instance.OnInitialised();
				}
			}
			return _instance;
		}
	}
	
	protected virtual void Awake() {
		_instance = this as T;
	}
	
	public virtual void OnInitialised() { 
		
	}
	
	
	protected virtual void OnDestroy()
	{
		_instance = null;
	}
	
	public static void Dispose()
	{
		_instance = null;
	}
}
