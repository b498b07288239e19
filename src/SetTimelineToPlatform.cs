/*
 * Puts the sibling Timeline on its Android label once in Start; PlatformOverride supplies the
 * choices for the _DebugPlatformOverride debug variable.
 */
using UnityEngine;

/// <summary>
/// Switches the timeline to the Android label
/// </summary>
public class SetTimelineToPlatform : MonoBehaviour
{
    public enum PlatformOverride
    {
        None,
        Android,
        iOS,
    }

    [EnumDebugVariable(typeof(PlatformOverride))]
    public EnumDebugVariable _DebugPlatformOverride;

    private Timeline _targetTimeline;
    private Timeline TargetTimeline
    {
        get
        {
            // Unity's object bool check also treats a destroyed Timeline as missing, so it is
            // fetched again.
            if (!_targetTimeline)
            {
                _targetTimeline = GetComponent<Timeline>();
            }
            return _targetTimeline;
        }
    }

    // Use this for initialization
    void Start()
    {
        TargetTimeline.GotoLabel("Android");
    }
}
