/*
 * Event receiver that plays the announcer line for the configured warrior side.
 */
using UnityEngine;

public class PlayAnnouncerSound : EventReceiver
{
    public WarriorType _WarriorType;
    public bool _Gacha;

    public override void Trigger()
    {
        SceneSingleton<AnnouncerController>.Instance.PlayAnnoucnement(_WarriorType, _Gacha);
    }
}
