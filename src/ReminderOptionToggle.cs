using UnityEngine;

/// <summary>
/// Toggles the reminder option on/off based upon global game settings
/// </summary>
public class ReminderOptionToggle : MonoBehaviour
{
    public UnityEngine.GameObject _ReminderOption;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Applied every frame so changes to the setting take effect at once.
        _ReminderOption.SetActive(GlobalGameSettings.Instance._ReminderOptionEnabled);
    }
}
