using UnityEngine;

/// <summary>
/// One fight: the opponent's look, its state machine and whether it carries a bonus heart.
/// </summary>
public class FightData
{
	public WarriorVisuals _Warrior;
	public FightDifficultyInstance _FightDifficulty;
	public bool _BonusHeart;
}
