/*
 * Triggers when _OpponentType equals the round controller's active opponent type.
 */
using UnityEngine;

public class OpponentTypeTriggerCondition : TriggerCondition 
{
	public OpponentType _OpponentType;


	public override bool ShouldTrigger()
	{
		return _OpponentType == SceneSingleton<RoundController>.Instance.ActiveOpponentType;
	}
}
