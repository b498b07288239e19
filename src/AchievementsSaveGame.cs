/*
 * Holds the saved state of every achievement, keyed by achievement id, and moves it to and from
 * the shared SaveGameData through the ISaveable load, save and reset calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementsSaveGame : SelfInstantiatingSingleton<AchievementsSaveGame>, ISaveable
{
    public class Data
    {
        public Dictionary<string, AchievementState> _Achievements = new Dictionary<string, AchievementState>();
    }

    Data _data = new Data();

    public Dictionary<string, AchievementState> GetAchievements()
    {
        return _data._Achievements;
    }

    public AchievementState GetState(string achievementId)
    {
        // An unknown id gets a new empty state stored under it, so callers never get null and the
        // entry is saved with the rest.
        if (!_data._Achievements.ContainsKey(achievementId))
        {
            _data._Achievements[achievementId] = new AchievementState();
        }

        return _data._Achievements[achievementId];
    }

    public bool IsAchievementAlreadyCollected(string achievementId)
    {
        // True once any state exists for the id, including one that GetState has just created.
        return _data._Achievements.ContainsKey(achievementId);

    }

    public bool LoadGameData(SaveGameData loadedData)
    {
        // A null _Achievements in the loaded data leaves _data null and returns false.
        _data = loadedData._Achievements;
        return (_data != null);
    }

    public void SaveGameData(SaveGameData dataToSave)
    {
        dataToSave._Achievements = _data;
    }

    public void ResetGameData()
    {
        _data = new AchievementsSaveGame.Data();
    }

    public void MigrateSaveGame()
    {
    }

    public void InitialiseSaveable()
    {
    }
}
