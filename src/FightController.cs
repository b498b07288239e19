using UnityEngine;

/// <summary>
/// Runs the active fight: plays each state's timeline, turns taps, AutoPlay and the AI into
/// presses, records the result and hands back to RoundController after a short pause.
/// </summary>
public class FightController : SceneSingleton<FightController>
{
	/// <summary>
	/// Indexed by FightDifficultyInstance.State and played from the start when the fight enters
	/// that state. None is never entered.
	/// </summary>
	[EnumArray(typeof(FightDifficultyInstance.State), true)]
	public Timeline[] _StateTimelines;

	/// <summary>
	/// Game time from a win to RoundController.FinishedFight, so it stands still while paused.
	/// </summary>
	public float _FinishDelay = 1.5f;

	/// <summary>
	/// Recorded for a player who never pressed; SetLabelToStat shows 10 or more as the no-tap text.
	/// </summary>
	public const float NoTapTime = 10f;

	private FightDifficultyInstance _fight;
	private float _finishTimer;

	public WarriorVisuals OpponentVisuals { get; private set; }

	public bool AutoPlay { get; set; }

	/// <summary>
	/// Seconds of the Fight state after which AutoPlay presses for Player1.
	/// </summary>
	public float AutoPlayTime { get; set; }

	public void Initialise(FightData fightData)
	{
		OpponentVisuals = fightData._Warrior;
		WarriorController.OpponentWarrior.SetupVisual(OpponentVisuals.Outfit());

		_fight = fightData._FightDifficulty;
		_fight._StateChangedCallback = StateChanged;
		LazilyCreatedSceneSingleton<RuntimeStats>.Instance._CurrentRound = SceneSingleton<RoundController>.Instance._RoundData.RoundNumber;
		LazilyCreatedSceneSingleton<GenericInput>.Instance.ResetGenericInput();
		_fight.Start();
	}

	/// <summary>
	/// Taps are taken before the fight advances, so a tap in the frame Fight begins is too soon and
	/// a tap in the frame the AI would press wins.
	/// </summary>
	void Update()
	{
		if (_fight == null)
		{
			return;
		}

		if (_fight.ActiveState == FightDifficultyInstance.State.Player1_Won || _fight.ActiveState == FightDifficultyInstance.State.Player2_Won)
		{
			_finishTimer -= Time.deltaTime;
			if (_finishTimer <= 0f)
			{
				// FinishedFight may initialise the next fight.
				_fight = null;
				OpponentVisuals.CleanAfterBattle();
				SceneSingleton<RoundController>.Instance.FinishedFight();
			}
			return;
		}

		if (LazilyCreatedSceneSingleton<GenericInput>.Instance.GenericInputDown())
		{
			if (SceneSingleton<RoundController>.Instance.GameMode == GameMode.TwoPlayer)
			{
				// Player1 holds the bottom half of the screen, Player2 the top half.
				if (SceneSingleton<TutorialController>.Instance.Allowing2PlayerFightInput)
				{
					Press(LazilyCreatedSceneSingleton<GenericInput>.Instance.Position.y > Screen.height * 0.5f ? PlayerId.Player2 : PlayerId.Player1);
				}
			}
			else if (SceneSingleton<TutorialController>.Instance.AllowingFightInput)
			{
				Press(PlayerId.Player1);
			}
		}

		if (AutoPlay && _fight.ActiveState == FightDifficultyInstance.State.Fight && _fight.GetInputTimer(PlayerId.Player1) >= AutoPlayTime)
		{
			Press(PlayerId.Player1);
		}

		_fight.Update(Time.deltaTime);
		_fight.UpdateAIInput();
	}

	void Press(PlayerId playerId)
	{
		if (_fight.CanInput(playerId))
		{
			_fight.Input(playerId);
		}
	}

	void StateChanged(FightDifficultyInstance.State state)
	{
		if (state == FightDifficultyInstance.State.Player1_Won || state == FightDifficultyInstance.State.Player2_Won)
		{
			FightWon(state == FightDifficultyInstance.State.Player1_Won);
		}
		_StateTimelines[(int)state].Play(true);
	}

	void FightWon(bool player1Won)
	{
		RoundData roundData = SceneSingleton<RoundController>.Instance._RoundData;
		RuntimeStats stats = LazilyCreatedSceneSingleton<RuntimeStats>.Instance;
		stats._Player1ReactionTime = ReactionTime(PlayerId.Player1);
		stats._Player2ReactionTime = ReactionTime(PlayerId.Player2);
		stats._CurrentReactionTime = stats._Player1ReactionTime;
		stats._CoinsForKill = roundData.CoinsForFight;

		SceneSingleton<FightFeedback>.Instance.ShowFeedback(stats._Player1ReactionTime, !player1Won, PlayerId.Player1);
		if (roundData.SelectedGameMode == GameMode.TwoPlayer)
		{
			SceneSingleton<FightFeedback>.Instance.ShowFeedback(stats._Player2ReactionTime, player1Won, PlayerId.Player2);
		}

		WA.fight_finished(SceneSingleton<RoundController>.Instance.GameID, _fight.FightId, player1Won ? RoundController.Result.Won : RoundController.Result.Lost,
			stats._Player1ReactionTime, _fight.ReadyTime, _fight.SteadyTime, stats._Player2ReactionTime);
		_finishTimer = _FinishDelay;
	}

	/// <summary>
	/// A press too soon never ran the input timer, so it reads 0; a player who can still press
	/// never pressed.
	/// </summary>
	float ReactionTime(PlayerId playerId)
	{
		return _fight.CanInput(playerId) ? NoTapTime : _fight.GetInputTimer(playerId);
	}
}
