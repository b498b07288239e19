/*
 * Builds one grid entry per difficulty round data by cloning a template and handing each clone its
 * RoundData. It then destroys the template and lays out the grid.
 */
using UnityEngine;

public class ModeSelection : MonoBehaviour
{
	public DifficultySettingsList _SettingsList;
	public GameObject _Template;
	public UIGrid _Grid;

	void Awake()
	{
		for (int i = 0; i < _SettingsList._RoundData.Length; i++)
		{
			GameObject child = GameObjectUtils.InstantiateAndAttach(_Template, _Grid.gameObject, false);
			child.GetComponentsInChildren<SetRoundData>(true)[0]._RoundData = _SettingsList._RoundData[i];
		}

		Destroy(_Template);

		_Grid.Reposition();
	}
}
