/*
 * Uses the number of unlocked warriors from PlayerProgress as progress and completes the
 * achievement once it reaches _ProgressNeeded.
 */
using UnityEngine;

[System.Serializable]
public class WarriorsCollectedAchievement : WarriorAchievement
{
    public override void Refresh()
    {
        // Acts only when the count differs from saved progress, so the per-frame refresh reports
        // and saves only on a change; a completed achievement stops updating.
        if (State._Status == AchievementState.AchievementStatus.INCOMPLETE && SelfInstantiatingSingleton<PlayerProgress>.Instance.NumberOfUnlockedWarriors != State._Progress)
        {
            State._Progress = SelfInstantiatingSingleton<PlayerProgress>.Instance.NumberOfUnlockedWarriors;

            if (State._Progress >= _ProgressNeeded)
            {
                AchievementCompleted();
            }

            UpdateExternalProgress();
            SaveGame.Instance.SaveAllGameData();
        }
    }
}
