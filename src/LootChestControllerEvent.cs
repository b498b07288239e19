/*
 * Trigger forwards to LootChestController.ClaimBonusChest when _EventType is ClaimBonusChest, so a
 * UI event can claim the chest.
 */
using UnityEngine;

public class LootChestControllerEvent : EventReceiver
{
    public enum EventType
    {
        ClaimBonusChest,
    }

    public EventType _EventType;

    public override void Trigger()
    {
        switch (_EventType)
        {
            case EventType.ClaimBonusChest:
                LootChestController.Instance.ClaimBonusChest();
                break;
        }
	}
}
