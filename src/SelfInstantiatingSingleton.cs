/*
 * Plain-class lazy singleton: the first Instance access logs T's name and creates T through its
 * parameterless constructor; later accesses return that object.
 */
using System;

using UnityEngine;

public class SelfInstantiatingSingleton<T> where T : class, new () {
	private static T _instance = null;

	public static T Instance {
		get {
			if(_instance == null) {
				Instantiate();
			}

			return _instance;
		}
	}

	private static void Instantiate() {
			Debug.Log("Instantiate " + typeof(T).Name);
		_instance = Activator.CreateInstance<T>();
	}
}
