/*
 * Serializable saved record of one achievement: its id, completion status and progress count.
 */
using System;

[Serializable]
public class AchievementState
{
    public enum AchievementStatus
    {
        INCOMPLETE,
        COMPLETE
    }

    public string _Id;
    public AchievementStatus _Status;
    public int _Progress;
}
