/*
 * Keeps the achievements listed in the WarriorsAchievementData asset up to date: Awake reports
 * each one's stored progress to the platform service, then Update re-evaluates every achievement
 * each frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementController : SceneSingleton<AchievementController>
{
    public List<WarriorAchievement> Achievements
    {
        get
        {
            return SingletonAsset<WarriorsAchievementData>.Instance._Achievements;
        }
    }

    protected override void Awake()
    {
        base.Awake();

        // Progress is reported before the first refresh, so stored progress goes out even if no
        // refresh changes it.
        SyncAchievements();
        UpdateAchievements();
    }

    void SyncAchievements()
    {
        foreach (var achievement in Achievements)
        {
            achievement.UpdateExternalProgress();
        }
    }

    public void UpdateAchievements()
    {
        foreach (var achievement in Achievements)
        {
            achievement.Refresh();
        }
    }

    void Update()
    {
        SceneSingleton<AchievementController>.Instance.UpdateAchievements();
    }
}
