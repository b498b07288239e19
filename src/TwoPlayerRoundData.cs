using UnityEngine;

/// <summary>
/// A duel on one screen: each fight's winner scores, and the first to _WinsNeeded ends the run on
/// the two-player results screen.
/// </summary>
public class TwoPlayerRoundData : RoundData
{
	public TwoPlayerFightDifficultyData _FightSettings;
	public int _WinsNeeded = 3;

	private int _fightNumber;
	private WarriorVisuals _player2Warrior;

	public override GameMode SelectedGameMode
	{
		get { return GameMode.TwoPlayer; }
	}

	/// <summary>
	/// Player 2 fights as one random warrior for the whole duel.
	/// </summary>
	public override void Reset()
	{
		_fightNumber = 0;
		_player2Warrior = SingletonAsset<AvailableWarriors>.Instance.WarriorList.RandomOneAndRemove();
		LazilyCreatedSceneSingleton<RuntimeStats>.Instance._Player1Score = 0;
		LazilyCreatedSceneSingleton<RuntimeStats>.Instance._Player2Score = 0;
	}

	public override FightData GetFight()
	{
		_fightNumber++;
		FightData fightData = new FightData();
		fightData._Warrior = _player2Warrior;
		fightData._FightDifficulty = _FightSettings.GetFight(_fightNumber);
		return fightData;
	}

	public override bool AdvanceFight(FightDifficultyInstance.State result)
	{
		RuntimeStats stats = LazilyCreatedSceneSingleton<RuntimeStats>.Instance;
		if (result == FightDifficultyInstance.State.Player1_Won)
		{
			stats._Player1Score++;
		}
		else
		{
			stats._Player2Score++;
		}

		if (stats._Player1Score < _WinsNeeded && stats._Player2Score < _WinsNeeded)
		{
			return true;
		}
		SceneSingleton<FrontendScreenController>.Instance.DoTransition("TwoPlayerResults");
		return false;
	}

	public override int RoundNumber
	{
		get { return _fightNumber - 1; }
	}
}
