using UnityEngine;

/// <summary>
/// One mode select entry: pressed, it hands its round setup to the RoundController and goes to the
/// fight.
/// </summary>
public class SetRoundData : EventReceiver
{
	public RoundData _RoundData;

	public override void Trigger()
	{
		// The round data is set before the transition, so the fight screen already has it.
		SceneSingleton<RoundController>.Instance._RoundData = _RoundData;
		SceneSingleton<FrontendScreenController>.Instance.DoTransition("Fight", null);
	}
}
