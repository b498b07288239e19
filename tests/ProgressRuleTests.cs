/*
 * Each test drives its own World through commands passed to Run, such as clicks, waits and console
 * settings, then checks the player progress, the controller singletons and the saved JSON. The
 * chest test opens twenty chests and compares each cooldown with the settings table. The rate-app
 * test records whether the prompt shows over seven queued attempts. The two summon tests open the
 * door on the gacha screen that OnSummonScreen sets up. The back test walks the screen trail and
 * then the pushed actions, and every World is disposed by its using block.
 */
using System;
using System.Collections.Generic;
using Xunit;

/// <summary>
/// The bonus chest, the rate-app prompt, the summon picks and the back navigation.
/// </summary>
public class ProgressRuleTests
{
	[Fact]
	public void Chest_CooldownFollowsTheTableThenIsDrawnPastTheIndex()
	{
		using (World w = new World().Start())
		{
			PlayerProgress p = w.Progress;
			int[] table = GlobalGameSettings.Instance._TimeBetweenBonusChestsMins;
			HashSet<int> late = new HashSet<int>();
			// The first five cooldowns (opened 0 to 4) must equal table[0] to table[4] exactly;
			// from the sixth opening on, each must be table[5] or table[6], and both of those
			// values must turn up over the fifteen later openings.
			for (int opened = 0; opened < 20; opened++)
			{
				int coins = p.TotalCoins;
				// The time is taken before the claim, so the measured cooldown starts no later
				// than the claim itself, and rounding to whole minutes absorbs the small gap.
				DateTime before = DateTime.UtcNow;
				LootChestController.Instance.ClaimBonusChest();
				// The coins are not yet credited after 0.4 seconds but are after 0.6, so the award
				// arrives with a delay; the gain must lie in 300..1999 and equal _CoinsWon.
				w.Run("wait 0.4");
				Assert.Equal(coins, p.TotalCoins);
				w.Run("wait 0.2");
				Assert.InRange(p.TotalCoins - coins, 300, 1999);
				Assert.Equal(p.TotalCoins - coins, RuntimeStats.Instance._CoinsWon);
				Assert.Equal(opened + 1, p.NumberOfChestsOpened);
				Assert.False(LootChestController.Instance.BonusChestAvailable);
				int minutes = (int)Math.Round((p.TimeForNextChest - before).TotalMinutes);
				if (opened <= 4)
				{
					Assert.Equal(table[opened], minutes);
				}
				else
				{
					Assert.Contains(minutes, new[] { table[5], table[6] });
					late.Add(minutes);
				}
			}
			Assert.Equal(2, late.Count);
			// The count also reaches the save file, under its serialized field name.
			Assert.Equal(20, w.SavedProgress.GetProperty("_NumberOfChestsOpened").GetInt32());
		}
	}

	[Fact]
	public void RateApp_ShowsEveryNthAttemptUntilRatedOrDismissed()
	{
		using (World w = new World().Start())
		{
			List<bool> shown = new List<bool>();
			// The prompt must appear only on the third and sixth attempts, and Later closes it on
			// the third; the sixth prompt is left open so that the seventh pass can click Never on
			// it, after which the prompt stays hidden and the dismissal is saved.
			for (int attempt = 0; attempt < 7; attempt++)
			{
				if (attempt == 6)
				{
					w.Run("click Never", "wait 1");
				}
				RateAppController.Instance.QueueShowRateScreen();
				w.Run("wait 1");
				shown.Add(w.Screen == "RateApp");
				if (w.Screen == "RateApp" && attempt < 5)
				{
					w.Run("click Later", "wait 1");
				}
			}
			Assert.Equal(new[] { false, false, true, false, false, true, false }, shown);
			Assert.True(w.SavedProgress.GetProperty("_RateAppDismissed").GetBoolean());
			// Neither button may log an opening of the review page.
			Assert.DoesNotContain("review page", w.Text);
		}
	}

	/// <summary>
	/// On the summon screen: opens the door and reads who came out.
	/// </summary>
	static WarriorVisuals Summon(World w)
	{
		w.Run("click OpenDoor", "wait 2");
		// The Summoned label gives the warrior's name, which is mapped back to its WarriorVisuals.
		return AvailableWarriors.Instance.GetWarriorByName(w.Label("Summoned"));
	}

	/// <summary>
	/// Gives 10000 coins, taps the summon button and checks that the gacha screen is up; the caller
	/// disposes the returned World.
	/// </summary>
	static World OnSummonScreen()
	{
		World w = new World().Start().Run("TotalCoins 10000", "wait 0.5", "click SummonButton", "wait 1");
		Assert.Equal("Gacha", w.Screen);
		return w;
	}

	[Fact]
	public void Summon_KeyLineUpComesFirstUnlessTheNextSummonIsForced()
	{
		using (World w = OnSummonScreen())
		{
			PlayerProgress p = w.Progress;
			// The starting warrior already belongs to the key line-up, so keys.Count - 1 summons
			// must each produce a new key warrior, after which every key warrior is unlocked.
			List<WarriorVisuals> keys = AvailableWarriors.Instance.KeyLineUpWarriorList;
			Assert.Contains(p.SelectedWarrior, keys);
			for (int i = 0; i < keys.Count - 1; i++)
			{
				WarriorVisuals got = Summon(w);
				Assert.Contains(got, keys);
				Assert.True(GachaScreen.Instance.NewWarrior);
			}
			Assert.True(keys.TrueForAll(p.IsWarriorUnlocked));

			// Locking a key warrior again would make it due, but a forced next summon wins over
			// the key order: Warrior5 comes out, the forced choice is cleared after use, and the
			// removed key warrior stays locked.
			p.RemoveWarrior(keys[0]);
			w.Run("NextSummon Warrior5");
			Assert.Equal("Warrior5", Summon(w)._Name);
			Assert.Null(GachaScreen.Instance.NextSummon);
			Assert.False(p.IsWarriorUnlocked(keys[0]));
		}
	}

	[Fact]
	public void Summon_WithoutDuplicatesOnlyMissingWarriorsComeUntilAllAreOwned()
	{
		using (World w = OnSummonScreen())
		{
			PlayerProgress p = w.Progress;
			// With duplicates off and three warriors already unlocked, every summon must add
			// exactly one new warrior until all are owned; the summon after that can only repeat
			// one, so NewWarrior is false and the count stays at the total.
			w.Run("GachaDupes false", "TotalCoins 30000", "UnlockWarrior Warrior1", "UnlockWarrior Warrior2", "UnlockWarrior Warrior3");
			int total = AvailableWarriors.Instance._Warriors.Length;
			while (p.NumberOfUnlockedWarriors < total)
			{
				int owned = p.NumberOfUnlockedWarriors;
				Summon(w);
				Assert.True(GachaScreen.Instance.NewWarrior);
				Assert.Equal(owned + 1, p.NumberOfUnlockedWarriors);
			}
			Summon(w);
			Assert.False(GachaScreen.Instance.NewWarrior);
			Assert.Equal(total, p.NumberOfUnlockedWarriors);
		}
	}

	[Fact]
	public void Back_FollowsTheTrailRunsPushedActionsAndStopsWhereNotAllowed()
	{
		using (World w = new World().Start())
		{
			// The click command uses the selected warrior's name, which opens that warrior from
			// the army overview.
			string mine = "click " + w.Progress.SelectedWarrior._Name;
			w.Run("click ArmyButton", "wait 1", mine, "wait 1");
			Assert.Equal("Army", w.Screen);
			// Back from Army returns to ArmyOverview, the previous screen on the trail.
			w.Run("back", "wait 1");
			Assert.Equal("ArmyOverview", w.Screen);
			w.Run(mine, "wait 1");
			// Going to a screen on the trail cuts the trail back to it.
			FrontendScreenController.Instance.DoTransition("ArmyOverview");
			// Because the transition cut the trail, the next back goes from ArmyOverview to
			// MainMenu rather than to Army.
			w.Run("wait 1", "back", "wait 1");
			Assert.Equal("MainMenu", w.Screen);

			List<string> ran = new List<string>();
			// Pushed actions run one per back press, the newest first.
			BackButton.Instance.PushAction(() => ran.Add("first"), "first");
			BackButton.Instance.PushAction(() => ran.Add("second"), "second");
			w.Run("back", "back", "wait 1");
			Assert.Equal(new[] { "second", "first" }, ran);
			// The main menu allows no back.
			w.Run("back", "wait 1");
			Assert.Equal("MainMenu", w.Screen);
			// None of the back presses, including the refused one, may log an exception.
			Assert.DoesNotContain("[exception]", w.Text);
		}
	}
}
