/*
 * Each frame shows one chosen statistic on the attached label by filling the label's original text
 * via SetOrReplaceHashes. Integer, float, reaction-time and string values each get their own
 * formatting. The template is captured on the first use of Label, so later frames never build on
 * text that is already filled.
 */
using UnityEngine;

public class SetLabelToStat : MonoBehaviour 
{
	public enum Stat
	{
		Player1Score,
		KillsHighScore,
		Player1Time,
		Player2Time,
		BestTime,
		CoinsWon,
		TotalCoins,
	    WarriorCollection,
		LostBy,
		CoinsToNextSummon,
		SummonCost,
		Player2Score,
		WarriorCollectionOfTotal,
		Round,
		CoinsForKill,
		CoinsForVideoReward,
	}

	public Stat _Stat;
	
	/// <summary>
	/// Adds one only to integer stats; float and string values are shown as they are.
	/// </summary>
	public bool _Plus1;

	UILabel _label;
	string _initialString = string.Empty;

	UILabel Label
	{
		get
		{
			if(_label == null)
			{
				_label = GetComponent<UILabel>();
				_initialString = _label.text;
			}
			return _label;
		}
	}

	void SetValue(int value)
	{

		value += _Plus1 ? 1 : 0;
		Label.text = _initialString.SetOrReplaceHashes(value.ToString());
	}

	void SetValue(float value)
	{
		// Values of zero or below show "-"; positive values use three decimals, so 0.2346 shows as
		// 0.235.
		if(value > 0f)
		{
			Label.text = _initialString.SetOrReplaceHashes(value.ToString("f3"));
		}
		else
		{
			Label.text = _initialString.SetOrReplaceHashes("-");
		}
	}

	void SetValueForTap(float value)
	{
		// Zero or below shows the too-soon string, and a time at or past FightController.NoTapTime
		// shows the no-tap string, both translated; anything between shows three decimals.
		if(value > 0f)
		{
			if(value < FightController.NoTapTime)
			{
				Label.text = _initialString.SetOrReplaceHashes(value.ToString("f3"));
			}
			else
			{
				Label.text = _initialString.SetOrReplaceHashes(SingletonAsset<GlobalGameSettings>.Instance._NoTapString.Translate());
			}
		}
		else
		{
			Label.text = _initialString.SetOrReplaceHashes(SingletonAsset<GlobalGameSettings>.Instance._TooSoonString.Translate());
		}
	}

	void SetValue(string value)
	{
		Label.text = _initialString.SetOrReplaceHashes(value);
	}

	void Update()
	{
		switch(_Stat)
		{
			case Stat.Player1Score:
				SetValue(LazilyCreatedSceneSingleton<RuntimeStats>.Instance._Player1Score);
				break;
			case Stat.KillsHighScore:
				SetValue(SelfInstantiatingSingleton<PlayerProgress>.Instance.BestScore);
				break;
			case Stat.CoinsWon:
				SetValue(LazilyCreatedSceneSingleton<RuntimeStats>.Instance._CoinsWon);
				break;
			case Stat.TotalCoins:
				SetValue(SelfInstantiatingSingleton<PlayerProgress>.Instance.TotalCoins);
				break;
			case Stat.BestTime:
				SetValue(SelfInstantiatingSingleton<PlayerProgress>.Instance.BestReaction);
				break;
			case Stat.Player1Time:
				SetValueForTap(LazilyCreatedSceneSingleton<RuntimeStats>.Instance._Player1ReactionTime);
				break;
			case Stat.Player2Time:
				SetValueForTap(LazilyCreatedSceneSingleton<RuntimeStats>.Instance._Player2ReactionTime);
				break;
			case Stat.WarriorCollection:
				SetValue(SelfInstantiatingSingleton<PlayerProgress>.Instance.NumberOfUnlockedWarriors);
				break;
			case Stat.LostBy:
				// Player1 time minus Player2 time; a result of zero or below shows "-".
				SetValue(LazilyCreatedSceneSingleton<RuntimeStats>.Instance._Player1ReactionTime - LazilyCreatedSceneSingleton<RuntimeStats>.Instance._Player2ReactionTime);
				break;
			case Stat.CoinsToNextSummon:
				// This goes negative once total coins exceed the cost, and is shown as it is.
				SetValue(SingletonAsset<GlobalGameSettings>.Instance._CostForGacha - SelfInstantiatingSingleton<PlayerProgress>.Instance.TotalCoins);
				break;
			case Stat.SummonCost:
				SetValue(SingletonAsset<GlobalGameSettings>.Instance._CostForGacha);
				break;
			case Stat.Player2Score:
				SetValue(LazilyCreatedSceneSingleton<RuntimeStats>.Instance._Player2Score);
				break;
			case Stat.WarriorCollectionOfTotal:
				// Built as a string, for example "3 of 12", so _Plus1 does not apply.
				SetValue(SelfInstantiatingSingleton<PlayerProgress>.Instance.NumberOfUnlockedWarriors + " of " + SingletonAsset<AvailableWarriors>.Instance._Warriors.Length);
				break;
			case Stat.Round:
				SetValue(LazilyCreatedSceneSingleton<RuntimeStats>.Instance._CurrentRound);
				break;
			case Stat.CoinsForKill:
				SetValue(LazilyCreatedSceneSingleton<RuntimeStats>.Instance._CoinsForKill);
				break;
			case Stat.CoinsForVideoReward:
				// Writes the text directly, without the template.
				Label.text = SingletonAsset<FyberManagerData>.Instance.LabelText;
				break;
		}
	}
}
