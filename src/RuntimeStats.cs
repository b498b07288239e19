/*
 * Per-scene counters that round data writes and that labels and trigger conditions read; nothing
 * here updates itself.
 */
using UnityEngine;

public class RuntimeStats : LazilyCreatedSceneSingleton<RuntimeStats> 
{
	public int _CoinsWon;
	public float _CurrentReactionTime;

	public int _Player1Score;
	public int _Player2Score;

	public float _Player1ReactionTime;
	public float _Player2ReactionTime;

	public int _CurrentRound;

	public int _CoinsForKill;

	public bool _NewBestScore;

}
