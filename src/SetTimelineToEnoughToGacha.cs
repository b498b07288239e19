using UnityEngine;

/// <summary>
/// Sets a timeline between two states depending on if we have sufficient keys to unlock the gacha
/// </summary>
public class SetTimelineToEnoughToGacha : MonoBehaviour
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
        // Re-evaluated every frame, so the state follows the key count live.
        TargetTimeline.GotoLabel(GachaScreen.Instance.EnoughToGacha ? "Enough" : "NotEnough");
    }
}
