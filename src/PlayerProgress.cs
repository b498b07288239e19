/*
 * Keeps the player's persistent progress (coins, scores, unlocked warriors, tutorial steps and
 * timers) in one Data object and exposes it through properties. SaveGame passes that object in
 * through LoadGameData and reads it back through SaveGameData. Both assign the same reference
 * rather than a copy, so changes made through the properties are what the next save writes. When
 * loading finds no Data, ResetGameData builds a fresh one that starts with a single unlocked and
 * selected warrior.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Serialization;

public class PlayerProgress : SelfInstantiatingSingleton<PlayerProgress>, ISaveable
{
    /// <summary>
    /// Public fields are the serialized form. The Obscured fields convert implicitly to and from
    /// plain int, float and string, which is how the properties below read and write them.
    /// </summary>
    public class Data
    {
        public ObscuredInt _TotalCoins;
        public ObscuredInt _BestScore;
        public ObscuredFloat _BestReaction;
        public ObscuredString _SelectedWarrior;
        public ObscuredInt _LifeTimeKills;
        public bool _RateAppDismissed;
        /// <summary>
        /// Starts at 1, so a fresh save reports one attempt through RateAppShownAttempts.
        /// </summary>
        public int _NumberOfAttemptsToShow = 1;
        public int _NumberOfChestsOpened;
        public bool _NotificationsEnabled;

        public List<string> _UnlockedWarriors = new List<string>();
        public List<TutorialSection> _TutorialProgress = new List<TutorialSection>();

        /// <summary>
        /// These three timers default to the moment the Data is created, so on a fresh save each
        /// one is already due. ConfigDiffManager.Update compares TimeForNextABTestPull against
        /// DateTime.UtcNow, so it pulls at its first chance at the main menu.
        /// </summary>
        public DateTime _TimeForNextABTestPull = DateTime.UtcNow;
        public DateTime _TimeForNextChest = DateTime.UtcNow;
        public DateTime _TimeForVideoReward = DateTime.UtcNow;
    }
    private Data _data;

    public int TotalCoins
    {
        get { return _data._TotalCoins; }
    }

    public void ChangeCoins(int amount, string reason)
    {
        // A negative amount spends coins. The total is updated before the call, so WA.game_economy
        // receives the new balance.
        _data._TotalCoins += amount;

        WA.game_economy(amount, TotalCoins, reason, SelfInstantiatingSingleton<PlayerProgress>.Instance.NumberOfUnlockedWarriors);
    }

    public bool RateAppDismissed
    {
        get { return _data._RateAppDismissed; }
        set
        {
            _data._RateAppDismissed = value;
        }
    }

    public int RateAppShownAttempts
    {
        get { return _data._NumberOfAttemptsToShow; }
        set
        {
            _data._NumberOfAttemptsToShow = value;
        }
    }

    public bool NotificationsEnabled
    {
        get { return _data._NotificationsEnabled; }
        set
        {
            _data._NotificationsEnabled = value;
        }
    }

    public int LifeTimeKills
    {
        get { return _data._LifeTimeKills; }
        set { _data._LifeTimeKills = value; }
    }

    public int BestScore
    {
        get { return _data._BestScore; }
        set { _data._BestScore = value; }
    }

    public float BestReaction
    {
        get { return _data._BestReaction; }
        set { _data._BestReaction = value; }
    }

    public List<WarriorVisuals> UnlockedWarriors
    {
        get
        {
            // Warriors are stored by name, and each read builds a new list by looking every name
            // up again. Editing the returned list therefore changes nothing that is saved.
            var returnList = new List<WarriorVisuals>();
            for( int i = 0 ; i < _data._UnlockedWarriors.Count ; i++ )
            {
                returnList.Add(SingletonAsset<AvailableWarriors>.Instance.GetWarriorVisuals(_data._UnlockedWarriors[i]));
            }
            return returnList;
        }
    }

    /// <summary>
    /// Returns true only when the name was not already stored, which keeps the list free of
    /// duplicates.
    /// </summary>
    public bool UnlockWarrior(WarriorVisuals warrior)
    {
        if( _data._UnlockedWarriors.Contains(warrior.name) == false )
        {
            _data._UnlockedWarriors.Add(warrior.name);
            return true;
        }

        return false;
    }

    public void RemoveWarrior(WarriorVisuals warrior)
    {
        if (_data._UnlockedWarriors.Contains(warrior.name))
        {
            _data._UnlockedWarriors.Remove(warrior.name);
        }
    }

    public void RemoveAllWarriors()
    {
        _data._UnlockedWarriors = new List<string>();
        // The list is replaced before unlocking, so afterwards exactly one warrior, picked by
        // RandomOneAndRemove, is unlocked.
        WarriorVisuals warriorToUnlock = SingletonAsset<AvailableWarriors>.Instance.KeyLineUpWarriorList.RandomOneAndRemove();
        UnlockWarrior(warriorToUnlock);
    }

    public bool IsWarriorUnlocked(WarriorVisuals warrior)
    {
        return _data._UnlockedWarriors.Contains(warrior.name);
    }

    public WarriorVisuals SelectedWarrior
    {
        get
        {
            return SingletonAsset<AvailableWarriors>.Instance.GetWarriorVisuals(_data._SelectedWarrior);
        }

        // Only the name is saved, and the getter resolves it again through AvailableWarriors.
        set
        {
            _data._SelectedWarrior = value.name;
        }
    }

    public int NumberOfUnlockedWarriors
    {
        get
        {
            return _data._UnlockedWarriors.Count;
        }
    }

    public bool HasSeenTutorial(TutorialSection tutorialSection)
    {
        return _data._TutorialProgress.Contains(tutorialSection);
    }

    public void SeenTutorialSection(TutorialSection tutorialSection)
    {
        // WA.tutorial_step_seen is called only the first time a section is marked, because repeat
        // calls find it already in the list.
        if( _data._TutorialProgress.Contains(tutorialSection) == false )
        {
            WA.tutorial_step_seen(tutorialSection.ToString());
            _data._TutorialProgress.Add(tutorialSection);
        }
    }

    public void UnSeeTutorialSection(TutorialSection tutorialSection)
    {
        if( _data._TutorialProgress.Contains(tutorialSection) )
        {
            _data._TutorialProgress.Remove(tutorialSection);
        }
    }

    public DateTime TimeForNextABTestPull
    {
        get { return _data._TimeForNextABTestPull; }
        set { _data._TimeForNextABTestPull = value; }
    }

    public DateTime TimeForNextChest
    {
        get { return _data._TimeForNextChest; }
        set { _data._TimeForNextChest = value; }
    }

    public int NumberOfChestsOpened
    {
        get { return _data._NumberOfChestsOpened; }
        set { _data._NumberOfChestsOpened = value; }
    }

    public DateTime TimeForNextVideoReward
    {
        get { return _data._TimeForVideoReward; }
        set { _data._TimeForVideoReward = value; }
    }

    #region ISaveable implementation

    public bool LoadGameData( SaveGameData loadedData )
    {
        // Keeps the reference it is given. Returning false when the file held no progress makes
        // SaveGame call ResetGameData.
        _data = loadedData._PlayerProgress;

        return _data != null;
    }

    public void SaveGameData( SaveGameData dataToSave )
    {
        dataToSave._PlayerProgress = _data;
    }

    public void ResetGameData()
    {
        // _data is assigned first because UnlockWarrior and SelectedWarrior write into it. The
        // video reward then waits one full _TimeBetweenVideosMins interval from now, instead of
        // being due at once like the other timers.
        _data = new Data();
        _data._TimeForVideoReward = DateTime.UtcNow.AddMinutes(SingletonAsset<FyberManagerData>.Instance._TimeBetweenVideosMins);

        WarriorVisuals warriorToUnlock = SingletonAsset<AvailableWarriors>.Instance.KeyLineUpWarriorList.RandomOneAndRemove();
        UnlockWarrior(warriorToUnlock);
        SelectedWarrior = warriorToUnlock;
    }

    public void MigrateSaveGame()
    {
    }

    public void InitialiseSaveable()
    {
    }

    #endregion
}
