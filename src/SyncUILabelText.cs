using UnityEngine;

/// <summary>
/// Syncs the text in the source label with the target.
/// </summary>
public class SyncUILabelText : MonoBehaviour
{
    public UILabel _TargetLabel;
    public UILabel _SourceLabel;

    void Update()
    {
        // Compares first so the label is assigned only when the text actually differs.
        if (_TargetLabel.text != _SourceLabel.text)
        {
            _TargetLabel.text = _SourceLabel.text;
        }
    }
}
