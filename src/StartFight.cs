/*
 * When triggered, opens mode selection if several round data entries exist; with only one, assigns
 * it to the RoundController and goes straight to the Fight screen.
 */
using UnityEngine;

public class StartFight : EventReceiver
{
    public override void Trigger()
    {
        if (SingletonAsset<DifficultySettingsList>.Instance._RoundData.Length > 1)
        {
            SceneSingleton<FrontendScreenController>.Instance.DoTransition("ModeSelect", null);
        }
        else
        {
            SceneSingleton<RoundController>.Instance._RoundData = SingletonAsset<DifficultySettingsList>.Instance._RoundData[0];
            SceneSingleton<FrontendScreenController>.Instance.DoTransition("Fight", null);
        }
    }
}
