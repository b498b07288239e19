// Stand-in for NGUI's UIPanel, UIInput, UIGrid, UIRoot and NGUITools (plain).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	/// <summary>False blocks touches on the panel's widgets.</summary>
	public bool mTouchEnabled = true;
}

public class UIInput : MonoBehaviour
{
	public string text = "";
}

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 200f;

	/// <summary>Lays the active children out in order: child i at (0, -i * cellHeight).</summary>
	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in GetComponentsInChildren<Transform>(true))
		{
			if (child.parent == transform && child.gameObject.activeSelf)
			{
				child.localPosition = new Vector3(0f, -i * cellHeight, 0f);
				i++;
			}
		}
	}
}

public class UIRoot : MonoBehaviour
{
	/// <summary>The root's fixed height in virtual pixels.</summary>
	public int fixedSize = 720;
}

public static class NGUITools
{
	public static void Destroy(GameObject obj)
	{
		Object.Destroy(obj);
	}

	/// <summary>The first T on the object itself or one of its parents.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null)
		{
			return null;
		}
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null)
			{
				return comp;
			}
		}
		return null;
	}
}
