using System;
using UnityEngine;

/// <summary>
/// The scene's list of virtual targets: objects that scripts name by key ([VirtualTarget] fields)
/// instead of holding a reference.
/// </summary>
public class TL_VirtualTargetList : SceneSingleton<TL_VirtualTargetList>
{
	[Serializable]
	public class Target
	{
		public string _Key;
		public GameObject _Object;
	}

	public Target[] _Targets = new Target[0];

	/// <summary>
	/// The object listed under the key, or null.
	/// </summary>
	public GameObject GetObject(string key)
	{
		for (int i = 0; i < _Targets.Length; i++)
		{
			if (_Targets[i]._Key == key)
			{
				return _Targets[i]._Object;
			}
		}
		return null;
	}
}
