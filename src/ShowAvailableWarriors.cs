/*
 * Shows the warrior at a given AvailableWarriors index on a Warrior, dressed in its outfit, on
 * Awake and whenever SetWarriorIndex is called.
 */
using UnityEngine;

public class ShowAvailableWarriors : MonoBehaviour 
{
	public int _Index;

	public Warrior _Warrior;

	void Awake()
	{
		SetWarriorIndex(_Index);
	}

	public void SetWarriorIndex(int index)
	{
		_Warrior.SetupVisual(SingletonAsset<AvailableWarriors>.Instance._Warriors[index].Visuals.Outfit());
	}
}
