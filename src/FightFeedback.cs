/*
 * Shows each player's reaction-time grade and time after a round, picking grade text by threshold,
 * tracking the casual-mode best and styling labels for two-player mode before playing that
 * player's timeline.
 */
using UnityEngine;

public class FightFeedback : SceneSingleton<FightFeedback>
{
    [System.Serializable]
    public class GradeConfig
    {
        public TranslatableString _Text;
        public float _Threshold;
    }

    [EnumArrayAttribute(typeof(PlayerId), true)]
    public Timeline[] _Timeline;
    [EnumArrayAttribute(typeof(PlayerId), true)]
    public UILabel[] _FeedbackLabel;
    [EnumArrayAttribute(typeof(PlayerId), true)]
    public UILabel[] _TimeLabel;
    public TranslatableString _BestScore;
    public GradeConfig[] _GradeThresholds;

    public bool NewBest { get; set; }

    public void ShowFeedback(float localTime, bool lost, PlayerId playerId)
    {
        string text = string.Empty;
        string timeText = localTime.ToString("f3");
        NewBest = false;

        // A time of zero or less counts as a loss, shows the first grade's text and hides the
        // time.
        if (localTime <= 0f)
        {
            lost = true;
            text = _GradeThresholds[0]._Text.Translate();
            timeText = string.Empty;
        }
        else if (lost)
        {
            text = _GradeThresholds[_GradeThresholds.Length - 1]._Text.Translate();
        }
        else
        {
            if (SceneSingleton<RoundController>.Instance.GameMode == GameMode.CasualReaction && localTime > 0f)
            {
                // A stored best of 0 means none is recorded yet, so any positive time replaces it.
                if (localTime < SelfInstantiatingSingleton<PlayerProgress>.Instance.BestReaction || SelfInstantiatingSingleton<PlayerProgress>.Instance.BestReaction == 0f)
                {
                    SelfInstantiatingSingleton<PlayerProgress>.Instance.BestReaction = localTime;
                    NewBest = true;
                }
            } 

            // Only the middle grades are checked: the text ends on the first grade whose threshold
            // exceeds the time, or else on the second-to-last grade. For example, with thresholds
            // 0.2 and 0.3 at indices 1 and 2, a time of 0.25 stops on index 2.
            for (int i = 1; i < _GradeThresholds.Length - 1; i++)
            {
                text = _GradeThresholds[i]._Text.Translate();
                if (localTime < _GradeThresholds[i]._Threshold)
                {
                    break;
                }
            }
        }

        // A new best replaces the grade text.
        if (NewBest)
        {
            text = _BestScore.Translate();
        }

        UILabel feedbackLabel = _FeedbackLabel[(int)playerId];
        UILabel timeLabel = _TimeLabel[(int)playerId];

        // In two-player mode both labels get a {won} or {lost} prefix and a closing [-] tag.
        if(SceneSingleton<RoundController>.Instance.GameMode == GameMode.TwoPlayer)
        {
            if (!lost)
            {          
                feedbackLabel.text = "{won}" + text + "[-]";
                timeLabel.text =  "{won}" + timeText + "[-]";
            }
            else
            {
                feedbackLabel.text = "{lost}" + text + "[-]";
                timeLabel.text = "{lost}" + timeText + "[-]";
            }
        }
        else
        {
            feedbackLabel.text = text;
            timeLabel.text = timeText;
        }        

        _Timeline[(int)playerId].Play(true);      
    }
}
