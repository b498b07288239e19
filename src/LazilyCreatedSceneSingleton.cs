/*
 * Singleton base that finds T in the scene on first access or, if none exists, creates a
 * GameObject named after T carrying it. Instance, PreWarm and EnsureInitialised share that lookup;
 * OnDestroy clears only the cached instance.
 */
using UnityEngine;

public class LazilyCreatedSceneSingleton<T> : MonoBehaviour where T : MonoBehaviour {
	protected static T _instance;

	public static void PreWarm() {
		FindInstance();
	}

	public static T Instance {
		get {
			FindInstance();
			return _instance;
		}
	}
	
	public static void EnsureInitialised() {
		FindInstance();
	}
	
	static void FindInstance() {
		if(_instance == null) {
			//Scene one up
			_instance = FindObjectOfType(typeof(T)) as T;
			if(_instance == null) {
				//Self created
				_instance = new GameObject(typeof(T).Name, typeof(T)).GetComponent<T>();
			}
		}
	}
	
	public static bool IsInitialised() {
		return _instance != null;
	}
	
	protected virtual void OnDestroy() {
		if(_instance == this) {
			_instance = null;
		}
	}
}
