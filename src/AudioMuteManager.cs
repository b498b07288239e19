/*
 * Holds the music and effects mute flags, loaded once from PlayerPrefs under each enum name (1
 * means muted) and written back on each change; listeners on StateChangedCallback are told only
 * when the both-muted state flips, not on every flag change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AudioMuteManager
{
    public enum MuteType
    {
        Music,
        SFX
    }

    static Dictionary<MuteType, bool> _mutedStates;

    public static Action StateChangedCallback { get; set; }

    static AudioMuteManager()
    {
        _mutedStates = new Dictionary<MuteType, bool>();
        _mutedStates[MuteType.Music] = PlayerPrefs.GetInt(MuteType.Music.ToString(), 0) == 1;
        _mutedStates[MuteType.SFX] = PlayerPrefs.GetInt(MuteType.SFX.ToString(), 0) == 1;
    }

    public static bool CompletelyMuted
    {
        get
        {
            return _mutedStates[MuteType.Music] && 
                   _mutedStates[MuteType.SFX];
        }
    }

    public static bool GetMutedState(MuteType key)
    {
        return _mutedStates[key];
    }

    public static void SetMutedState(MuteType key, bool value)
    {
        if(value != _mutedStates[key])
        {
            PlayerPrefs.SetInt(key.ToString(), value ? 1 : 0);

            // Read before the assignment so old and new can be compared; e.g. with Music muted,
            // setting SFX to true turns false into true and fires the callback.
            bool wasCompletelyMuted = CompletelyMuted;
            _mutedStates[key] = value;            
            
            if(wasCompletelyMuted != CompletelyMuted && StateChangedCallback != null)
            {
                StateChangedCallback();
            }
        }
    }
}
