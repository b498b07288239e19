/*
 * Singleton asset holding the round data sets; ModeSelection turns each one into a grid entry.
 */
using UnityEngine;

public class DifficultySettingsList : SingletonAsset<DifficultySettingsList> 
{
	public RoundData[] _RoundData;
}
