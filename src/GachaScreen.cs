/*
 * Runs a gacha summon. OpenDoor picks a warrior, unlocks it, sets it up on the warrior and army
 * screens, charges the cost, plays the door timeline and saves. PickWarrior draws from the key
 * line-up until enough warriors are unlocked, then from the full list, honouring the NoDupes and
 * NextSummon overrides. NewWarrior records whether the last summon was new, for trigger conditions
 * to read.
 */
using UnityEngine;

public class GachaScreen : SceneSingleton<GachaScreen>
{
	public Timeline _OpenDoorTimeline;
	public BoolDebugVariable _FreeGacha;

	public bool NoDupes { get; set; }
	public WarriorVisuals NextSummon { get; set; }
	public bool NewWarrior { get; set; }
	/// <summary>
	/// True with the free-gacha debug flag, or when coins are at least the cost; for example, 100
	/// coins against a cost of 100 passes.
	/// </summary>
	public bool EnoughToGacha { get { return _FreeGacha.Value || !(SelfInstantiatingSingleton<PlayerProgress>.Instance.TotalCoins < SingletonAsset<GlobalGameSettings>.Instance._CostForGacha); } }

	public void OpenDoor()
	{
		// Ignores repeat calls while the door is still opening, so one animation cannot charge
		// twice.
		if (_OpenDoorTimeline.isPlaying)
		{
			return;
		}

		// The first summon marks the summon tutorial as seen and hides its second part.
		if (!SelfInstantiatingSingleton<PlayerProgress>.Instance.HasSeenTutorial(TutorialSection.Summon))
		{
            SceneSingleton<TutorialController>.Instance.TutorialSectionActive = false;
            SceneSingleton<TutorialController>.Instance.TutorialSectionSeen(TutorialSection.Summon);
            SceneSingleton<TutorialController>.Instance.HideTutorial(TutorialSection.Summon_Part2);
        }

        WarriorVisuals newWarrior = PickWarrior();
        NewWarrior = SelfInstantiatingSingleton<PlayerProgress>.Instance.UnlockWarrior(newWarrior);

		WA.warrior_summoned(newWarrior.name, !NewWarrior, SelfInstantiatingSingleton<PlayerProgress>.Instance.NumberOfUnlockedWarriors);

        SceneSingleton<WarriorController>.Instance.SetupWarrior(newWarrior);
        SceneSingleton<ArmyScreen>.Instance.Initialise(newWarrior);

        SelfInstantiatingSingleton<PlayerProgress>.Instance.ChangeCoins(-SingletonAsset<GlobalGameSettings>.Instance._CostForGacha, "summoned_warrior");

		_OpenDoorTimeline.Play(true);

		SceneSingleton<RateAppController>.Instance.QueueShowRateScreen();

		SaveGame.Instance.SaveAllGameData();
	}

    // Debug function to measure average number of summons to unlock all
    public void SpinUntilComplete(int numberOfAttempts)
    {
        int summons = 0;
        for (int j = 0; j < numberOfAttempts; j++)
        {
            SelfInstantiatingSingleton<PlayerProgress>.Instance.RemoveAllWarriors();
            // Each attempt clears all unlocks and summons until 30 warriors are unlocked; for
            // example, 90 summons over 3 attempts logs 30.
            while (SelfInstantiatingSingleton<PlayerProgress>.Instance.NumberOfUnlockedWarriors != 30)
            {
                WarriorVisuals newWarrior = PickWarrior();
                NewWarrior = SelfInstantiatingSingleton<PlayerProgress>.Instance.UnlockWarrior(newWarrior);
                summons++;
            }
        }
        Debug.Log((summons / (float)numberOfAttempts).ToString());
    }

    private WarriorVisuals PickWarrior()
    {
        System.Collections.Generic.List<WarriorVisuals> pickDeck = null;
        System.Collections.Generic.List<WarriorVisuals> tutorialList = SingletonAsset<AvailableWarriors>.Instance.KeyLineUpWarriorList;
       
        // While fewer warriors are unlocked than the key line-up holds, draws from that list
        // without the unlocked ones; for example, 4 listed with 1 of them unlocked leaves 3 to
        // draw from.
        if (SelfInstantiatingSingleton<PlayerProgress>.Instance.NumberOfUnlockedWarriors < tutorialList.Count)
        {
            var unlocked = SelfInstantiatingSingleton<PlayerProgress>.Instance.UnlockedWarriors;
            foreach (var warrior in unlocked)
            {
                tutorialList.Remove(warrior);
            }
            pickDeck = tutorialList;
        } 
        else
        {
            pickDeck = SingletonAsset<AvailableWarriors>.Instance.WarriorList;
            if (NoDupes)
            {
                var unlocked = SelfInstantiatingSingleton<PlayerProgress>.Instance.UnlockedWarriors;
                foreach (var warrior in unlocked)
                {
                    pickDeck.Remove(warrior);
                }
                // If NoDupes left nothing, falls back to the full WarriorList.
                if (pickDeck.Count == 0)
                {
                    Debug.Log("Gacha: Got all warriors, resetting pool for no dupes cheat");
                    pickDeck = SingletonAsset<AvailableWarriors>.Instance.WarriorList;
                }
            }
        }

        // A forced NextSummon replaces the deck with just that warrior and is used once.
        if (NextSummon)
        {
            pickDeck.Clear();
            pickDeck.Add(NextSummon);
            Debug.Log("Gacha: Forcing warrior " + NextSummon._Name);
            NextSummon = null;
        }
        
        return pickDeck.RandomOneAndRemove();
    }
}
