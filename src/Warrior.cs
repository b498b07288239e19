using UnityEngine;

/// <summary>
/// A fighter model. SetupVisual loads the outfit's meshes, body material and teeth; missing art
/// stays null.
/// </summary>
public class Warrior : MonoBehaviour
{
	private WarriorOutfit _outfit;
	private Object[] _meshes;
	private Material _bodyMaterial;

	public WarriorOutfit WarriorOutfit
	{
		get { return _outfit; }
	}

	/// <summary>
	/// Teeth are skipped when the outfit names no tooth set.
	/// </summary>
	public void SetupVisual(WarriorOutfit outfit)
	{
		_outfit = outfit;
		_meshes = new Object[System.Enum.GetValues(typeof(WarriorOutfit.eMeshType)).Length];
		for (int i = 0; i < _meshes.Length; i++)
		{
			if (i < (int)WarriorOutfit.eMeshType.ToothUpperCenter || !string.IsNullOrEmpty(outfit._Teeth))
			{
				_meshes[i] = outfit.GetMeshObject((WarriorOutfit.eMeshType)i);
			}
		}
		_bodyMaterial = outfit.BodyMaterial;
	}
}
