/*
 * Triggers when _GameMode equals the game mode of the round controller's current round data.
 */
using UnityEngine;

public class GameModeTriggerCondition : TriggerCondition 
{
	public GameMode _GameMode;


	public override bool ShouldTrigger()
	{
		return _GameMode == SceneSingleton<RoundController>.Instance._RoundData.SelectedGameMode;
	}
}
