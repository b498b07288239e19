/*
 * Event receiver that plays the death card for the current opponent, identified by its GameObject
 * name.
 */
using UnityEngine;

public class PlayDeathCardOneShot : EventReceiver
{
	public override void Trigger()
	{
		SceneSingleton<DeathCardsController>.Instance.PlayOneShot(SceneSingleton<RoundController>.Instance.ActiveOpponent.name);
	}
}
