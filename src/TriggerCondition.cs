using UnityEngine;

/// <summary>
/// Sits beside an EventTrigger; the trigger fires only when every condition on its object agrees.
/// </summary>
public abstract class TriggerCondition : MonoBehaviour
{
	public abstract bool ShouldTrigger();
}
