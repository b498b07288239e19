/*
 * Lazily loads the Resources asset named after T and runs OnInitialise on each load.
 * Instance_Immediate returns the cache without loading, InitialiseNow reloads unconditionally, and
 * Dispose clears the cache so the next Instance loads again.
 */
using UnityEngine;

public abstract class SingletonAsset<T> : ConfigDiffObject where T : ScriptableObject {
    protected static T _instance;

	protected SingletonAsset() {
		
	}

	public static T Instance {
		get {
			if(_instance == null) {
            	_instance = Resources.Load(typeof(T).Name, typeof(T)) as T;
                (_instance as SingletonAsset<T>).OnInitialise();
			}

            return _instance;
        } 
    }
	
	public static T Instance_Immediate {
		get {
			return _instance;
		}
	}
	
	protected virtual void OnInitialise() { }

    public static void InitialiseNow() {
    	_instance = Resources.Load(typeof(T).Name, typeof(T)) as T;
        (_instance as SingletonAsset<T>).OnInitialise();
    }

    public static void Dispose() {
        _instance = null;
    }
}
