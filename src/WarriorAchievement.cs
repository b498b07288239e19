/*
 * Base for configured achievements whose saved state lives in AchievementsSaveGame under _Id.
 * Subclasses override Refresh to update progress and call AchievementCompleted, then report
 * progress to the platform service.
 */
using UnityEngine;
using System;

[Serializable]
public abstract class WarriorAchievement : ConfigDiffObject
{
    public string _Id;

    [Header("External Service Config")]
    public string _PlayStoreId;
    public string _GameCenterId;

    protected bool isComplete;

    [Header("Achievement Conditions")]
    public bool _isScorePersisted = false;
    public int _ProgressNeeded = 0;

    public AchievementState State
    {
        get
        {
            return SelfInstantiatingSingleton<AchievementsSaveGame>.Instance.GetState(_Id);
        }
    }

    public bool IsComplete()
    {
        return isComplete;
    }

    public float GetProgress()
    {
        // With _isScorePersisted, progress is a fraction, so 3 of 10 gives 0.3 and reports 30.
        // Otherwise it is the raw count, so a one-shot achievement with progress 1 reports 100.
        return _isScorePersisted ? (float)State._Progress / _ProgressNeeded : State._Progress;
    }

    public double GetProgressForExternalService()
    {
        return (GetProgress()) * 100.0f;
    }

    public virtual void Refresh()
    {
        //No Default Behaviour
    }

    protected void AchievementCompleted()
    {
        State._Status = AchievementState.AchievementStatus.COMPLETE;

        // Achievement was unlocked, report the unlock
        WA.achievement_unlocked(_GameCenterId);
    }

    public void UpdateExternalProgress()
    {
        LazilyCreatedSceneSingleton<PlatformServiceConnection>.Instance.ReportProgress(_PlayStoreId, GetProgressForExternalService());
    }
}
