using UnityEngine;

/// <summary>
/// Plays a timeline on each frame where the chosen stat rises above its value on the previous
/// frame.
/// </summary>
public class PlayTimelineWhenStatGoesUp : MonoBehaviour
{
	public SetLabelToStat.Stat _Stat;
	public Timeline _Timeline;

	// The first frame takes the stat's value as it stands, so it never counts as going up.
	private int _lastValue = int.MaxValue;


    void Update()
    {
        // Does nothing in two-player mode, so the tracked value is not updated there.
        if (SceneSingleton<RoundController>.Instance.GameMode == GameMode.TwoPlayer)
        {
            return;
        }

        int thisTurnValue = 0;
		
		switch (_Stat)
		{
			case SetLabelToStat.Stat.Player1Score:
				thisTurnValue = LazilyCreatedSceneSingleton<RuntimeStats>.Instance._Player1Score;
				break;
			case SetLabelToStat.Stat.KillsHighScore:
				thisTurnValue = SelfInstantiatingSingleton<PlayerProgress>.Instance.BestScore;
				break;
		}

		// Falls and unchanged values only update the tracked value and never play the timeline.
		if (thisTurnValue > _lastValue)
		{
			_Timeline.Play(true);
		}

		_lastValue = thisTurnValue;
    }
}
