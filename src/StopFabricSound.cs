/*
 * Stops a sound when triggered. Events starting with Vox/ go to VoiceManager, but only once it is
 * initialised; every other event gets a Fabric StopSound action.
 */
using UnityEngine;

public class StopFabricSound : EventReceiver
{
    [FabricEvent]
    public string eventString;

    public override void Trigger()
    {
        if (eventString.StartsWith("Vox/"))
        {
            if (SceneSingleton<VoiceManager>.IsInitialised)
            {
                SceneSingleton<VoiceManager>.Instance.StopVox(eventString);
            }
        }
        else
        {
            Fabric.EventManager.Instance.PostEvent(eventString, Fabric.EventAction.StopSound);
        }
    }
}
