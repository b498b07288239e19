/*
 * Builds a two-player fight from configured ranges. The Ready and Steady ranges are both scaled by
 * readySteadySpeedModifier, so a Ready range of 1 to 3 with modifier 0.5 becomes 0.5 to 1.5 before
 * Vector2Extensions.RandomFloat picks the time.
 */
using System;
using UnityEngine;

[Serializable]
public class TwoPlayerFightDifficultyData
{
	[MinMaxVector(0, 10)]
	public Vector2 _ReadyTime;
	[MinMaxVector(0, 10)]
	public Vector2 _SteadyTime;

	public FightDifficultyInstance GetFight(int fightId, float difficultyModifier = 1f, float readySteadySpeedModifier = 1f)
	{
		var readyTime = _ReadyTime * readySteadySpeedModifier;
		var steadyTime = _SteadyTime * readySteadySpeedModifier;

		Debug.Log("Creating Fight With Difficulty Modifier: " + difficultyModifier);
		return new TwoPlayerFightDifficultyInstance(Vector2Extensions.RandomFloat(readyTime), Vector2Extensions.RandomFloat(steadyTime), fightId);
	}
}
