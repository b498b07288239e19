/*
 * Fight instance for two human players: it keeps the base rule that only an Enabled input is
 * accepted, and adds no AI input.
 */
using UnityEngine;



public class TwoPlayerFightDifficultyInstance : FightDifficultyInstance
{
	public TwoPlayerFightDifficultyInstance(float readyTime, float steadyTime, int fightId)
		: base(readyTime, steadyTime, fightId)
	{
	}

	public override bool CanInput(PlayerId playerId)
	{
		return _inputLogic[(int)playerId]._InputState == InputState.Enabled;
	}
}
