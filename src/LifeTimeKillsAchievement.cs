/*
 * Uses lifetime kills from PlayerProgress as the achievement's progress and completes it once the
 * count reaches _ProgressNeeded.
 */
using UnityEngine;

[System.Serializable]
public class LifeTimeKillsAchievement : WarriorAchievement
{
    public override void Refresh()
    {
        // Acts only when the kill count has changed, so the per-frame refresh reports and saves
        // only on a change.
        if (State._Status == AchievementState.AchievementStatus.INCOMPLETE && SelfInstantiatingSingleton<PlayerProgress>.Instance.LifeTimeKills != State._Progress)
        {
            State._Progress = SelfInstantiatingSingleton<PlayerProgress>.Instance.LifeTimeKills;

            if (State._Progress >= _ProgressNeeded)
            {
                AchievementCompleted();
            }

            UpdateExternalProgress();
            SaveGame.Instance.SaveAllGameData();
        }
    }
}
