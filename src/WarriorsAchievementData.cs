/*
 * Singleton asset that lists every configured achievement.
 */
using System.Collections.Generic;
using UnityEngine;

public class WarriorsAchievementData : SingletonAsset<WarriorsAchievementData>
{
    public List<WarriorAchievement> _Achievements = new List<WarriorAchievement>();

    /// <summary>
    /// Linear search by _Id that returns the first match, or null when none matches.
    /// </summary>
    public WarriorAchievement GetAchievement(string achievementId)
    {
        foreach (var achievement in _Achievements)
        {
            if (achievement._Id == achievementId)
            {
                return achievement;
            }
        }

        return null;
    }
}
