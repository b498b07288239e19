/*
 * Trigger calls ReminderPopup's AttemptToShowReminderPopup or EnableReminders, as picked by the
 * _Type set on this component, so a UI event can reach the popup singleton.
 */
using UnityEngine;

/// <summary>
/// Forwards an event to the reminder popup.
/// </summary>
public class ReminderPopupEvents : EventReceiver
{
    public enum EventType
    {
        AttemptToShowReminderPopup,
        EnableReminders,
    }

    public EventType _Type;

    public override void Trigger()
    {
        switch (_Type)
        {
            case EventType.AttemptToShowReminderPopup:
                ReminderPopup.Instance.AttemptToShowReminderPopup();
                break;
            case EventType.EnableReminders:
                ReminderPopup.Instance.EnableReminders();
                break;
        }
    }
}
