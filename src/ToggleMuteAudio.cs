/*
 * Binds a toggle button to one mute type in AudioMuteManager.
 */
using UnityEngine;

public class ToggleMuteAudio : MonoBehaviour
{
    public AudioMuteManager.MuteType _MuteType;

    void Awake()
    {
        var toggle = GetComponent<NGUIToggleButton>();

        // The toggle starts ON when this type is not muted. The handler on _ToggleON sets the type
        // muted and the one on _ToggleOFF clears it.
        toggle.StartingState = (AudioMuteManager.GetMutedState(_MuteType) ? ToggleState.OFF : ToggleState.ON);

        toggle._ToggleON.Trigger.Triggered += () =>
        {
            AudioMuteManager.SetMutedState(_MuteType, true);
        };

        toggle._ToggleOFF.Trigger.Triggered += () =>
        {
            AudioMuteManager.SetMutedState(_MuteType, false);
        };
    }
}
