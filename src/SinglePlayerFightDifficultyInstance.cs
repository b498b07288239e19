/*
 * Adds a computer opponent to the duel. During Fight it presses for Player2 once Player2's input
 * timer reaches _opponentKillTime. With 0.4, the first check at or past 0.4 s takes the win,
 * unless Player1 has already pressed and left Fight.
 */
using UnityEngine;


public class SinglePlayerFightDifficultyInstance : FightDifficultyInstance
{
	float _opponentKillTime;

	public SinglePlayerFightDifficultyInstance(float readyTime, float steadyTime, float opponentKillTime, int fightId)
		: base (readyTime, steadyTime, fightId)
	{
		_opponentKillTime = opponentKillTime;
		Debug.Log("Fight Initialised with Ready: " + _readyTime + " Steady: " + _steadyTime + " Fight: " + _opponentKillTime);
	}

	public override void UpdateAIInput()
	{
		if (_state == State.Fight)
        {
			if (GetInputTimer(PlayerId.Player2) >= _opponentKillTime)
			{
				Input(PlayerId.Player2);
			}
        }
	}
}
