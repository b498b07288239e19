/*
 * Keeps the sibling Timeline on the label named after the previous frontend screen, acting only
 * when that key changes.
 */
using UnityEngine;

/// <summary>
/// Sets a timeline to a labelled state depending on the previous screen
/// </summary>
public class SetTimelineToDependingPreviousScreen : MonoBehaviour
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

    /// <summary>
    /// Starts empty, so the first non-empty previous screen key counts as a change; keys without a
    /// matching label are recorded but leave the timeline where it is.
    /// </summary>
    private string _lastPreviousScreen = string.Empty;

    private void Update()
    {
        if (_lastPreviousScreen != FrontendScreenController.Instance.PreviousScreenKey)
        {
            _lastPreviousScreen = FrontendScreenController.Instance.PreviousScreenKey;

            if (TargetTimeline.HasLabel(_lastPreviousScreen))
            {
                TargetTimeline.GotoLabel(_lastPreviousScreen);
            }
        }
    }
}
