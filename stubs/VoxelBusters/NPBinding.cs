// Stand-in for VoxelBusters Native Plugins: the binding singleton with sharing and the platform's game services (plain).
using UnityEngine;
using VoxelBusters.DesignPatterns;
using VoxelBusters.NativePlugins;

namespace VoxelBusters.DesignPatterns
{
	/// <summary>A lazily created scene object, so a fresh engine gets a fresh one.</summary>
	public class SingletonPattern<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T _instance;

		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new GameObject(typeof(T).Name, typeof(T)).GetComponent<T>();
					_instance.gameObject.hideFlags = HideFlags.HideInHierarchy;
				}
				return _instance;
			}
		}
	}
}

public class NPBinding : SingletonPattern<NPBinding>
{
	Sharing _sharing = new Sharing();
	GameServices _gameServices = new GameServices();

	public Sharing Sharing { get { return _sharing; } }
	public GameServices GameServices { get { return _gameServices; } }
}
