using UnityEngine;

/// <summary>
/// Sets a timeline to a labelled state depending on whether the bonus chest is available
/// </summary>
public class SetTimelineToBonusChestState : MonoBehaviour
{

    private Timeline _targetTimeline;
    private Timeline TargetTimeline
    {
        get
        {
            if (!_targetTimeline)
            {
                _targetTimeline = GetComponent<Timeline>();
            }
            return _targetTimeline;
        }
    }

    private void Update()
    {
        // Re-evaluated every frame, so the state flips as soon as the timer expires.
        TargetTimeline.GotoLabel(LootChestController.Instance.BonusChestAvailable ? "Available" : "NotAvailable");
    }
}
