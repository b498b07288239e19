/*
 * Completes once the player's best reaction time is positive and no greater than
 * _RequireReactionTime.
 */
using UnityEngine;

[System.Serializable]
public class ReactionTimeAchievement : WarriorAchievement
{
    public float _RequireReactionTime = 0.2f;

    public override void Refresh()
    {
        // A best reaction of 0 counts as none recorded. The status check stops the achievement
        // from completing twice.
        if (State._Status == AchievementState.AchievementStatus.INCOMPLETE && SelfInstantiatingSingleton<PlayerProgress>.Instance.BestReaction > 0 &&
            SelfInstantiatingSingleton<PlayerProgress>.Instance.BestReaction <= _RequireReactionTime)
        {
            State._Progress = 1;
            AchievementCompleted();

            UpdateExternalProgress();
            SaveGame.Instance.SaveAllGameData();
        }
    }
}
