/*
 * Starts and chains the fights of a game. StartRound picks the round data, begins a new game when
 * no fight is active and hands the current fight to the fight controller. FinishedFight records
 * the winner and asks the round data to advance. On success the next fight is built and started;
 * otherwise the active fight is cleared, so the next StartRound begins a fresh game with a new
 * GameID and a Reset.
 */
using UnityEngine;

public class RoundController : SceneSingleton<RoundController>
{
	public RoundData _RoundData;

	public BoolDebugVariable _UseDebugRoundData;
    public RoundData _DebugRoundData;


    public enum Result
    {
        Won,
        Lost
    }

    public GameMode GameMode
    {
		get
		{
			if(_RoundData)
				return _RoundData.SelectedGameMode; 
			return GameMode.SinglePlayer;
		}
    }

	private FightData _activeFight;

	public PlayerId LastRoundWonBy { get; protected set; }

	public bool FightActive
	{
		get
		{
			// A Player1 win still counts as active; only a missing fight, None or Player2_Won
			// reads as inactive.
			return _activeFight != null && _activeFight._FightDifficulty.ActiveState != FightDifficultyInstance.State.Player2_Won && _activeFight._FightDifficulty.ActiveState != FightDifficultyInstance.State.None;
		}
	}

	public bool AllowManualPausing
	{
		get
		{
			return _activeFight != null && (_activeFight._FightDifficulty.ActiveState == FightDifficultyInstance.State.Ready || _activeFight._FightDifficulty.ActiveState == FightDifficultyInstance.State.Player1_Won);
		}
	}

	public System.Guid GameID { get; private set; }

	public OpponentType ActiveOpponentType
	{
		get 
		{ 
			if(_RoundData.SelectedGameMode == GameMode.TwoPlayer)
				return OpponentType.Minion;
			// Needs an active fight outside two-player mode; two-player games always report
			// Minion.
			return _activeFight._Warrior._LooksLikeAnEnemy ? OpponentType.Enemy : OpponentType.Warrior;
		}
	}

	public WarriorVisuals ActiveOpponent
	{
		get
		{
			return _activeFight._Warrior;
		}
	}

    public WarriorVisuals ForcedWarriorOpponent { get; set; }

    public void StartRound()
	{
		if (_UseDebugRoundData.Value)
		{
			_RoundData = _DebugRoundData;
		}

        if (_activeFight == null)
        {
			// LastRoundWonBy is kept when coming back from the two-player results screen.
			if (SceneSingleton<FrontendScreenController>.Instance.PreviousScreenKey != "TwoPlayerResults")
			{
				LastRoundWonBy = PlayerId.Player1;
			}
            GameID = System.Guid.NewGuid();

			WA.game_started(GameID, SelfInstantiatingSingleton<PlayerProgress>.Instance.SelectedWarrior.name, SelfInstantiatingSingleton<PlayerProgress>.Instance.BestScore, _RoundData.SelectedGameMode);
			_RoundData.Reset();
			_activeFight = _RoundData.GetFight();
        }

        SceneSingleton<FightController>.Instance.Initialise(_activeFight);
	}

	public void FinishedFight()
	{
		// Any state other than Player1_Won is recorded as a Player2 win.
		LastRoundWonBy = _activeFight._FightDifficulty.ActiveState == FightDifficultyInstance.State.Player1_Won ? PlayerId.Player1 : PlayerId.Player2;

		if (_RoundData.AdvanceFight(_activeFight._FightDifficulty.ActiveState))
        {
			_activeFight = _RoundData.GetFight();
			SceneSingleton<FightController>.Instance.Initialise(_activeFight);
        }
        else
        {
            _activeFight = null;
        }
    }
}
