using UnityEngine;

/// <summary>
/// Switches the timeline to the label of the current game mode
/// </summary>
public class SetTimelineToGameMode : MonoBehaviour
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
        // The timeline needs one label per game mode name.
        TargetTimeline.GotoLabel(RoundController.Instance.GameMode.ToString());
    }
}
