/*
 * Shows a reminder popup once a set number of chests have been opened, and otherwise goes to
 * MainMenu; EnableReminders turns notifications on and saves.
 */
using UnityEngine;
public class ReminderPopup : SceneSingleton< ReminderPopup >
{
    public UILabel _ReminderLabel;
    public TranslatableString _ReminderMessage;

    public void EnableReminders()
    {
        PlayerProgress.Instance.NotificationsEnabled = true;
        SaveGame.Instance.SaveAllGameData();
    }

    public void AttemptToShowReminderPopup()
    {
        if (PlayerProgress.Instance.NumberOfChestsOpened == GlobalGameSettings.Instance._ChestToShowReminderPopup)
        {
            FrontendScreenController.Instance.DoTransition("ReminderPopup" );

            string reminderMessage = _ReminderMessage.Translate();
            // Entry count minus one is the wait chosen when the latest chest was claimed, because
            // LootChestController increments the count after choosing it, unless that choice was
            // randomised or clamped.
            reminderMessage = reminderMessage.SetOrReplaceHashes(GlobalGameSettings.Instance._TimeBetweenBonusChestsMins[PlayerProgress.Instance.NumberOfChestsOpened - 1].ToString());
            _ReminderLabel.text = reminderMessage;
        }
        else
        {
            FrontendScreenController.Instance.DoTransition("MainMenu" );
        }
    }
}
