using UnityEngine;

public class PlayVOXSound : PlayFabricSound
{
    public WarriorType _WarriorType;

    public override void Trigger()
    {
        // Exits silently when the scene has no VoiceManager.
        if (!SceneSingleton<VoiceManager>.IsInitialised)
        {
            //no need for VOX if we can't set things
            return;
        }

        //different types of event for different types of events (champion player or demon opponent)
        string voiceType;
        // Both branches overwrite this value.
        var gender = WarriorGender.Male;

        if (_WarriorType == WarriorType.Opponent)
        {
            voiceType = SceneSingleton<FightController>.Instance.OpponentVisuals._VoiceType;
            gender = SceneSingleton<FightController>.Instance.OpponentVisuals._Gender;
        }
        else
        {
            voiceType = SelfInstantiatingSingleton<PlayerProgress>.Instance.SelectedWarrior._VoiceType;
            gender = SelfInstantiatingSingleton<PlayerProgress>.Instance.SelectedWarrior._Gender;
        }

        // Volume and pitch fall back to 1.0 unless the override flags are set.
        SceneSingleton<VoiceManager>.Instance.PlayVox(
                            voiceType,
                            eventString,
                            _OverrideVolume ? _Volume : 1.0f,
                            _OverridePitch ? _Pitch : 1.0f,
							_WarriorType, gender);
    }
}
