/*
 * Triggers for the player whose score in the runtime stats is strictly higher; on a tie neither
 * Player1 nor Player2 triggers.
 */
using UnityEngine;

public class PlayerWonTriggerCondition : TriggerCondition 
{
	public PlayerId _Winner;

	public override bool ShouldTrigger()
	{
		return (LazilyCreatedSceneSingleton<RuntimeStats>.Instance._Player1Score > LazilyCreatedSceneSingleton<RuntimeStats>.Instance._Player2Score && _Winner == PlayerId.Player1)
			|| (LazilyCreatedSceneSingleton<RuntimeStats>.Instance._Player1Score < LazilyCreatedSceneSingleton<RuntimeStats>.Instance._Player2Score && _Winner == PlayerId.Player2);
	}
}
