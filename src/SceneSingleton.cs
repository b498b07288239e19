/*
 * Singleton base that caches T on Awake or finds it in the scene on first access, calling
 * OnInitialised in both paths, so an override can run more than once for one object.
 */
using UnityEngine;

public class SceneSingleton<T> : MonoBehaviour where T : SceneSingleton<T> {
    protected static T _instance;

    public static T Instance
    {
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(T)) as T;
				if(_instance) {
					_instance.OnInitialised();
				}
			}
			return _instance;
		}
    }

	protected virtual void Awake() {
		_instance = this as T;
        OnInitialised();
	}

    public static bool IsInitialised {
        get {
            return _instance != null;
        }
    }

	protected virtual void OnInitialised() {
	}

    protected virtual void OnDestroy() {
        _instance = null;
    }
}
