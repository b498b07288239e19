/*
 * Triggers when the fight feedback reports a new best, or, with _Not set, when it does not.
 */
using UnityEngine;

public class NewBestTriggerCondition : TriggerCondition 
{
	public bool _Not;
	public override bool ShouldTrigger()
	{
		return (SceneSingleton<FightFeedback>.Instance.NewBest && !_Not) || (!SceneSingleton<FightFeedback>.Instance.NewBest && _Not);
	}
}
