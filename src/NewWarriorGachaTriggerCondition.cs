/*
 * Triggers when the last summon gave a new warrior, or, with _Not set, when it did not.
 */
using UnityEngine;

public class NewWarriorGachaTriggerCondition : TriggerCondition
{
	public bool _Not;

	public override bool ShouldTrigger()
	{
		return (SceneSingleton<GachaScreen>.Instance.NewWarrior && !_Not) || (!SceneSingleton<GachaScreen>.Instance.NewWarrior && _Not);
	}
}
