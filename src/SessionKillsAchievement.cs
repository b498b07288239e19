/*
 * Completes once PlayerProgress.BestScore reaches _ProgressNeeded and records progress as 1, then
 * reports and saves; the status check keeps this from repeating.
 */
using UnityEngine;

[System.Serializable]
public class SessionKillsAchievement : WarriorAchievement
{
    public override void Refresh()
    {
        if (State._Status == AchievementState.AchievementStatus.INCOMPLETE && SelfInstantiatingSingleton<PlayerProgress>.Instance.BestScore >= _ProgressNeeded)
        {
            State._Progress = 1;
            AchievementCompleted();

            UpdateExternalProgress();
            SaveGame.Instance.SaveAllGameData();
        }
    }
}
