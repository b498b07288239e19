using UnityEngine;

/// <summary>
/// The solo progression in casual mode, where FightFeedback records the best reaction.
/// </summary>
public class CasualReactionRoundData : MinionWarriorRoundData
{
	public override GameMode SelectedGameMode
	{
		get { return GameMode.CasualReaction; }
	}
}
