/*
 * Event receiver that, when triggered, adds _Amount coins to player progress, tagged as cheats.
 */
using UnityEngine;

public class AddCurrency : EventReceiver
{
	public int _Amount = 1000;

	public override void Trigger()
	{
		SelfInstantiatingSingleton<PlayerProgress>.Instance.ChangeCoins(_Amount, "cheats");
	}
}
