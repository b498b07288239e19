using System;
using UnityEngine;

[Serializable]
public class FightDifficultyData
{
	[MinMaxVector(0, 10)]
	public Vector2 _ReadyTime;
	[MinMaxVector(0, 10)]
	public Vector2 _SteadyTime;
	[MinMaxVector(0, 10)]
	public Vector2 _OpponentKillTime;

	/// <summary>
	/// Ready and steady ranges are scaled by the speed modifier, the opponent's kill time by the
	/// difficulty, before sampling. A difficulty of 100 (tutorial grace) makes the opponent too slow
	/// to win.
	/// </summary>
	public FightDifficultyInstance GetFight(int fightId, float difficultyModifier, float readySteadySpeedModifier)
	{
		var readyTime = _ReadyTime * readySteadySpeedModifier;
		var steadyTime = _SteadyTime * readySteadySpeedModifier;
		var opponentKillTime = _OpponentKillTime * difficultyModifier;

		return new SinglePlayerFightDifficultyInstance(readyTime.RandomFloat(), steadyTime.RandomFloat(), opponentKillTime.RandomFloat(), fightId);
	}
}
