/*
 * Runs the timed bonus chest: it reports whether a chest can be claimed and how long remains, and
 * on a claim it picks the next wait from GlobalGameSettings, awards a random coin amount, counts
 * the chest and saves.
 */
using System;
using System.Collections;
using UnityEngine;

public class LootChestController : SceneSingleton<LootChestController>
{
    public BoolDebugVariable _AlwaysAvailable;

    protected override void Awake()
    {
        base.Awake();
    }

    public string TimeToNextBonusChest
    {
        get
        {
            // Whole seconds until TimeForNextChest, truncated by the int cast; the value is
            // negative once that time has passed.
            return MathUtils.RoundedTimeString((int)(PlayerProgress.Instance.TimeForNextChest - System.DateTime.UtcNow).TotalSeconds, false);
        }
    }

    public bool BonusChestAvailable
	{
		get
		{
            return _AlwaysAvailable.Value || PlayerProgress.Instance.TimeForNextChest < System.DateTime.UtcNow;
        }
	}
	
	public void ClaimBonusChest()
    {
        StartCoroutine(DelayedClaimPrize());
    }

    private IEnumerator DelayedClaimPrize()
    {
        yield return new WaitForSeconds(0.5f);

        int chestIndex = PlayerProgress.Instance.NumberOfChestsOpened;

        // The index is read before NumberOfChestsOpened is incremented. With
        // _RandomiseTimesAfterDropIndex 3 and six wait entries, 5 opened picks entry 4 or 5 at
        // random, and 2 opened uses entry 2.
        if(chestIndex > GlobalGameSettings.Instance._RandomiseTimesAfterDropIndex)
        {
            chestIndex = UnityEngine.Random.Range(GlobalGameSettings.Instance._RandomiseTimesAfterDropIndex + 1, GlobalGameSettings.Instance._TimeBetweenBonusChestsMins.Length);
        }
        else
        {
            chestIndex = Mathf.Clamp(chestIndex, 0, GlobalGameSettings.Instance._TimeBetweenBonusChestsMins.Length - 1);
        }

        PlayerProgress.Instance.TimeForNextChest = System.DateTime.UtcNow.AddMinutes(GlobalGameSettings.Instance._TimeBetweenBonusChestsMins[chestIndex]);

        // Integer Random.Range excludes its max, so awards run from the min to one below the max.
        int numberOfCoinsToAward = UnityEngine.Random.Range(GlobalGameSettings.Instance._MinNumCoinsInBonusChest, GlobalGameSettings.Instance._MaxNumCoinsInBonusChest);
        RuntimeStats.Instance._CoinsWon = numberOfCoinsToAward;
        PlayerProgress.Instance.ChangeCoins(numberOfCoinsToAward, "opened_chest");
        PlayerProgress.Instance.NumberOfChestsOpened++;

        SaveGame.Instance.SaveAllGameData();
    }
}
