/*
 * Drives a single-player run as rounds of several minion fights followed by one warrior fight.
 * AdvanceFight counts a win, updates score, best score and coins, and rolls the round over once
 * the warrior is beaten; a loss ends the run through LostFight. GetFight builds the next fight
 * from the round position, a difficulty curve and the minion or warrior settings. Reset must run
 * before the first GetFight, since it rerolls the minion count, picks the first warrior and prices
 * the first fight.
 */
using UnityEngine;
using System.Collections.Generic;

public class MinionWarriorRoundData : RoundData
{
	public int _MinNumberOfMinionsPerRound = 4;

	public int _MaxNumberOfMinionsPerRound = 4;
	public FightDifficultyData _MinionSettings;
	public FightDifficultyData _WarriorSettings;
	public FightDifficultyData _AlternateWarriorSettings;

	[Percentage]
	public float _ChanceOfUsingAlterate;

	public enum RampType
	{
		PerRound,
		PerFight
	}

	public RampType _RampType;
	public AnimationCurve _DifficultySlope = new AnimationCurve();

	public int _NumberOfRoundToSlope = 10;

	public AnimationCurve _MinionSpeedUpCurve = AnimationCurve.Linear(0f, 1f, 1f, 1f);

	private int _currentRound;
	/// <summary>
	/// Position within the current round: values below _numberOfMinionsInThisRound are minion
	/// fights, and the value equal to it is the warrior fight.
	/// </summary>
	private int _fightWithinRound;

	private List<WarriorVisuals> _warriors = new List<WarriorVisuals>();
	private WarriorVisuals _warriorVisual;
	private int _minionVisualIndex;

	private int _totalKills;

	private int _numberOfMinionsInThisRound;



	public override bool AdvanceFight(FightDifficultyInstance.State result)
	{
		// Only a Player2_Won result counts as a loss; any other state is counted as a kill.
		if (result == FightDifficultyInstance.State.Player2_Won)
		{
			LostFight();
			return false;
		}

		_totalKills++;
		LazilyCreatedSceneSingleton<RuntimeStats>.Instance._Player1Score = KillNumber;
		if(LazilyCreatedSceneSingleton<RuntimeStats>.Instance._Player1Score > SelfInstantiatingSingleton<PlayerProgress>.Instance.BestScore)
		{
			SelfInstantiatingSingleton<PlayerProgress>.Instance.BestScore = KillNumber;

			LazilyCreatedSceneSingleton<RuntimeStats>.Instance._NewBestScore = true;
		}
		// CoinsForFight still holds the price of the fight just won, because it is recomputed only
		// further down.
		LazilyCreatedSceneSingleton<RuntimeStats>.Instance._CoinsWon += CoinsForFight;
		
		_fightWithinRound++;
		_minionVisualIndex = Random.Range(0, SingletonAsset<AvailableWarriors>.Instance._Minions.Length);


		// With four minions, fights 0 to 3 are minions and fight 4 is the warrior. Winning fight 4
		// makes the count 5, which starts a new round at 0.
		if (_fightWithinRound > _numberOfMinionsInThisRound)
		{
			_fightWithinRound = 0;
			_currentRound++;
			RandomiseNumberOfMinionsPerRound();
			SetVisuals(_currentRound);
		}

		// This runs after the increment and the roll-over, so it prices the next fight. A minion
		// fight becomes a warrior fight once _fightWithinRound reaches the minion count.
		UpdateCoinsForWinThisFight();
		return true;
	}

	private void LostFight()
	{
		SceneSingleton<TutorialController>.Instance.FightFinished(LazilyCreatedSceneSingleton<RuntimeStats>.Instance._Player1Score);
		WA.game_finished(SceneSingleton<RoundController>.Instance.GameID, LazilyCreatedSceneSingleton<RuntimeStats>.Instance._Player1Score, LazilyCreatedSceneSingleton<RuntimeStats>.Instance._Player1Score == SelfInstantiatingSingleton<PlayerProgress>.Instance.BestScore);

		SelfInstantiatingSingleton<PlayerProgress>.Instance.LifeTimeKills += LazilyCreatedSceneSingleton<RuntimeStats>.Instance._Player1Score;
		SceneSingleton<FrontendScreenController>.Instance.DoTransition("Results");
		SelfInstantiatingSingleton<PlayerProgress>.Instance.ChangeCoins(LazilyCreatedSceneSingleton<RuntimeStats>.Instance._CoinsWon, "fight_finished");
		SceneSingleton<LeaderboardController>.Instance.UpdateLeaderboardScores();
		// Coins and lifetime kills are applied before this save, so the save includes them.
		SaveGame.Instance.SaveAllGameData();
	}

	private void UpdateCoinsForWinThisFight()
	{
		if (IsMinionRound)
		{
			CoinsForFight = SingletonAsset<GlobalGameSettings>.Instance.CoinsFromMinions;
		}
		else
		{
			CoinsForFight = SingletonAsset<GlobalGameSettings>.Instance.CoinsFromWarriors;
		}
	}


	private void SetVisuals(int roundNumber)
	{
		// The warrior is drawn from the pool first. An empty pool is refilled afterwards from the
		// full list, minus the player's own selected warrior.
		_warriorVisual = _warriors.RandomOneAndRemove();
		if(_warriors.Count == 0)
		{
			_warriors = SingletonAsset<AvailableWarriors>.Instance.WarriorList;
			_warriors.Remove(SelfInstantiatingSingleton<PlayerProgress>.Instance.SelectedWarrior);
		}

		// A forced opponent replaces the random pick once and is then cleared, so later rounds
		// draw normally.
		if (SceneSingleton<RoundController>.Instance.ForcedWarriorOpponent)
		{
			_warriorVisual = SceneSingleton<RoundController>.Instance.ForcedWarriorOpponent;
			SceneSingleton<RoundController>.Instance.ForcedWarriorOpponent = null;
		}
	}

	private void RandomiseNumberOfMinionsPerRound()
	{
		// Unity's integer Random.Range excludes its maximum, hence the + 1: min 3 and max 5 give
		// 3, 4 or 5.
		_numberOfMinionsInThisRound = Random.Range(_MinNumberOfMinionsPerRound, _MaxNumberOfMinionsPerRound + 1);
	}

	private bool IsMinionRound
	{
		get
		{
			return _fightWithinRound < _numberOfMinionsInThisRound;
		}
	}

	public override FightData GetFight()
	{
		int rampIteration = (_RampType == RampType.PerRound ? _currentRound : _totalKills);
		// With PerFight, 5 kills and a slope length of 10, the curve is read at 0.5; counts past
		// the slope length clamp to 1.
		float difficulty = _DifficultySlope.Evaluate(Mathf.Clamp01((float)rampIteration / _NumberOfRoundToSlope));

		if(!SelfInstantiatingSingleton<PlayerProgress>.Instance.HasSeenTutorial(TutorialSection.HowToPlay))
		{
			difficulty = 100f;//Stupid coupling, but it's just to pass off the grace period
		}

		FightData fightData = new FightData();
		if (IsMinionRound)
		{
			
			// The speed modifier follows how far the round has gone, so fight 2 of 4 reads the
			// curve at 0.5; the default curve returns 1 everywhere.
			float speedModifier = _MinionSpeedUpCurve.Evaluate(Mathf.Clamp01((float)_fightWithinRound / _numberOfMinionsInThisRound));

			fightData._Warrior = SingletonAsset<AvailableWarriors>.Instance._Minions[_minionVisualIndex].Visuals;
			// The fight id is the number this kill would be, one more than the kills so far.
			fightData._FightDifficulty = _MinionSettings.GetFight(_totalKills + 1, difficulty, speedModifier);
			// A heart is added when the heart chance beats a uniform draw from 0 to 1, so 0.5
			// gives one about half the time; warrior fights never get one.
			fightData._BonusHeart = SceneSingleton<RoundController>.Instance._RoundData._RandomChanceOfHeart > Random.Range(0f, 1f);
		}
		else
		{
			fightData._Warrior = _warriorVisual;

			if(Random.Range(0f, 1f) < _ChanceOfUsingAlterate)
				fightData._FightDifficulty = _AlternateWarriorSettings.GetFight(_totalKills + 1, difficulty, 1f);
			else
				fightData._FightDifficulty = _WarriorSettings.GetFight(_totalKills + 1, difficulty, 1f);	
			fightData._BonusHeart = false;
		}
		return fightData;
	}

	public override void Reset()
	{
		_warriors = SingletonAsset<AvailableWarriors>.Instance.WarriorList;
		_warriors.Remove(SelfInstantiatingSingleton<PlayerProgress>.Instance.SelectedWarrior);

		// Coins won start from the thanks-for-playing amount rather than zero.
		LazilyCreatedSceneSingleton<RuntimeStats>.Instance._CoinsWon = SingletonAsset<GlobalGameSettings>.Instance._ThanksForPlayingCoins;
		LazilyCreatedSceneSingleton<RuntimeStats>.Instance._Player1Score = 0;
		_currentRound = 0;
		_fightWithinRound = 0;
		_totalKills = 0;

		RandomiseNumberOfMinionsPerRound();
		SetVisuals(_currentRound);
		UpdateCoinsForWinThisFight();
	}

	public override int RoundNumber
	{
		get
		{
			return _currentRound;
		}
	}

	public override int KillNumber
	{
		get
		{
			return _totalKills;
		}
	}
}
