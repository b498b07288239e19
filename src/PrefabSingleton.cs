using UnityEngine;

public class PrefabSingleton<T> : MonoBehaviour where T : MonoBehaviour {
	protected static T _instance;

	/// <summary>
	/// Searches the scene first, then loads a Resources prefab whose name equals T's type name.
	/// </summary>
	public static T Instance {
		get {
			if(_instance == null) {
				// try and find object in existing scene
				_instance = FindObjectOfType(typeof(T)) as T;
			
				if(_instance == null) {
					// if unsuccessful, try to create instance from resources
					GameObject prefab = Resources.Load(typeof(T).Name, typeof(GameObject)) as GameObject;
			
					if(prefab) {
						_instance = (Instantiate(prefab) as GameObject).GetComponent<T>();
					}
				}
				
				if(_instance != null) {
					(_instance as PrefabSingleton<T>).OnInitialised();
				}
			}

			return _instance;
		}
	}

	protected virtual void OnInitialised() { }

	/// <summary>
	/// Cleared unconditionally when any instance is destroyed.
	/// </summary>
	void OnDestroy() {
		_instance = null;
	}
}
