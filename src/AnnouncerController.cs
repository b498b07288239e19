/*
 * Plays the announcer voice line for the player's or the opponent's warrior by loading its clip
 * from Resources into one Fabric audio component and posting the announcer event.
 */
using UnityEngine;

public class AnnouncerController : SceneSingleton<AnnouncerController>
{
    public Fabric.AudioComponent _AudioComponent;
    [FabricEvent]
    public string _AnnouncerEvent;

    public void PlayAnnoucnement(WarriorType warriorType, bool gacha)
    {
        var visuals = warriorType == WarriorType.Opponent ? SceneSingleton<RoundController>.Instance.ActiveOpponent : WarriorController.LocalWarrior.WarriorOutfit.Visuals;

        // The clip left from the previous announcement is unloaded before a new one replaces it.
        if (_AudioComponent.AudioClip)
        {
            Resources.UnloadAsset(_AudioComponent.AudioClip);
        }

        var audioAsset = gacha ? visuals._GachaAnnouncementAudioClip : visuals._AnnouncementAudioClip;

        // An empty clip path plays nothing, and a path that fails to load only logs a warning.
        if (!string.IsNullOrEmpty(audioAsset))
        {
            var audioClip = Resources.Load(audioAsset) as AudioClip;
            if (audioClip != null)
            {
                _AudioComponent.AudioClip = audioClip;
                Fabric.EventManager.Instance.PostEvent(_AnnouncerEvent);
            }
            else
            {
                Debug.LogWarning(audioAsset + "is null for " + visuals._Name);
            }
        }
    }
}
