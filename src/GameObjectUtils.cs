using System.Collections.Generic;
using UnityEngine;

public static class GameObjectUtils
{
	public static GameObject Instantiate(GameObject original)
	{
		return Object.Instantiate(original) as GameObject;
	}

	/// <summary>
	/// Clones the object under the parent. Unless worldPositionStays, the clone keeps the
	/// original's local position and scale under its new parent.
	/// </summary>
	public static GameObject InstantiateAndAttach(GameObject original, GameObject parent, bool worldPositionStays)
	{
		GameObject clone = Instantiate(original);
		clone.transform.parent = parent.transform;
		if (!worldPositionStays)
		{
			clone.transform.localPosition = original.transform.localPosition;
			clone.transform.localScale = original.transform.localScale;
		}
		return clone;
	}

	/// <summary>
	/// Sets the object and everything under it active or inactive.
	/// </summary>
	public static void SetActiveRecursively(GameObject gameObject, bool active)
	{
		foreach (Transform child in gameObject.GetComponentsInChildren<Transform>(true))
		{
			child.gameObject.SetActive(active);
		}
	}

	/// <summary>
	/// Every component of the type on a scene object, active or not.
	/// </summary>
	public static List<T> GetAllObjectsOfType<T>() where T : Component
	{
		List<T> found = new List<T>();
		foreach (T component in Resources.FindObjectsOfTypeAll<T>())
		{
			if (component.gameObject != null && component.hideFlags != HideFlags.HideInHierarchy)
			{
				found.Add(component);
			}
		}
		return found;
	}
}
