/*
 * Runs each player-facing job end to end through the World harness. It types commands and clicks
 * with Run, then checks visible labels and buttons, the current screen, the log lines tagged such
 * as [analytics] or [device], and the saved JSON. Fight walks from the main menu into a game mode,
 * and Count counts literal occurrences in the log. Tests that call Restart check what the save
 * keeps across a new start. The nested Ref class and the last test drive the managed asset loader
 * and the DarkMirror round trip directly, without screens.
 */
using System;
using System.Text.Json;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job of shared/JOBS.md, run through the start's scene and typed commands.
/// </summary>
public class JobTests
{
	static World Fight(World w, string mode)
	{
		// The mode name completes the button name, so "TwoPlayer" clicks ModeTwoPlayer.
		w.Run("click FightButton", "wait 1", "click Mode" + mode, "wait 0.5");
		Assert.Equal("Fight", w.Screen);
		return w;
	}

	static int Count(string text, string part)
	{
		// Escaping makes the brackets in tags such as "[console]" match literally rather than as a
		// character class.
		return Regex.Matches(text, Regex.Escape(part)).Count;
	}

	[Fact]
	public void Job01_StartShowsTheMainMenuWithAFreshOrTheSavedGame()
	{
		// Before Start, only the loading label is shown.
		World w = new World().Run("wait 0.1");
		Assert.Equal("Loading...", w.Label("Loading"));
		w.Start();
		Assert.True(w.Text.IndexOf("screen Boot") < w.Text.IndexOf("screen MainMenu"));
		Assert.Null(w.Label("Loading"));
		Assert.Equal("Coins: 0", w.Label("Coins"));
		Assert.Equal("Best score: 0", w.Label("BestScore"));
		Assert.Equal("Bonus chest ready!", w.Label("ChestReady"));
		// A fresh save holds one warrior out of 30, taken from the key line-up and saved both as
		// the first unlocked warrior and as the selected one.
		Assert.Equal("Warriors: 1 of 30", w.Label("Warriors"));
		WarriorVisuals mine = w.Progress.SelectedWarrior;
		Assert.Contains(mine, AvailableWarriors.Instance.KeyLineUpWarriorList);
		Assert.Equal(mine.name, w.SavedProgress.GetProperty("_UnlockedWarriors")[0].GetString());
		Assert.Equal(mine.name, w.SavedProgress.GetProperty("_SelectedWarrior").GetString());

		// The GUID and the selected warrior must come back unchanged from the save after a
		// restart.
		string guid = w.Saved.GetProperty("_GUID").GetString();
		using (w = w.Restart().Start())
		{
			Assert.Equal(guid, SaveGame.Instance.CurrentGUID);
			Assert.Equal(mine.name, w.Progress.SelectedWarrior.name);
			Assert.Equal(1, w.Progress.NumberOfUnlockedWarriors);
			Assert.DoesNotContain("[exception]", w.Text);
		}
	}

	[Fact]
	public void Job02_SoloRun()
	{
		using (World w = new World().Start())
		{
			w.Run("click FightButton", "wait 1");
			Assert.Equal("ModeSelect", w.Screen);
			// The order of the visible buttons is checked as well as their names.
			Assert.Equal(new[] { "Back", "ModeSinglePlayer", "ModeTwoPlayer", "ModeCasualReaction" }, w.Scene.VisibleButtons());
			w.Run("click ModeSinglePlayer", "wait 0.5");
			Assert.Equal("Ready...", w.Label("Ready"));
			Assert.Equal("Kills: 0", w.Label("Kills"));
			w.TapOn("Fight").Run("wait 0.5");
			Assert.Equal("You win!", w.Label("Won"));
			// Times are shown with one whole digit and three decimals.
			Assert.Matches(@"^You: \d\.\d{3}$", w.Label("YourTime"));
			Assert.NotEmpty(w.Label("Grade1"));
			Assert.Equal("+100 coins", w.Label("CoinsForKill"));
			// After a win the next round starts, and the kill counter has moved on.
			Assert.True(w.Until(() => w.Label("Ready") != null));
			Assert.Equal("Kills: 1", w.Label("Kills"));

			// No tap: the opponent presses after its time and the run ends.
			Assert.True(w.Until(() => w.Label("Lost") != null));
			w.Run("wait 0.2");
			Assert.Equal("You lose!", w.Label("Lost"));
			Assert.Equal("You: NO TAP", w.Label("YourTime"));
			// The AI opponent presses somewhere between 0.6 and 0.899 s.
			Assert.Matches(@"^Opponent: 0\.[678]\d\d$", w.Label("OpponentTime"));
			Assert.True(w.Until(() => w.Screen == "Results"));
			w.Run("wait 2");
			Assert.Equal("Kills: 1", w.Label("Kills"));
			// Coins won include the 100 for the one kill plus 10 more.
			Assert.Equal("Coins won: 110", w.Label("CoinsWon"));
			Assert.Equal("Coins: 110", w.Label("TotalCoins"));
			Assert.Equal("Best score: 1", w.Label("BestScore"));
			// Going from a best of 0 to 1 counts as a new best.
			Assert.NotNull(w.Label("NewBest"));
			Assert.Equal(110, w.SavedProgress.GetProperty("_TotalCoins").GetInt32());
			Assert.Equal(1, w.SavedProgress.GetProperty("_LifeTimeKills").GetInt32());
		}
	}

	[Fact]
	public void Job03_TwoPlayerDuel()
	{
		using (World w = Fight(new World().Start(), "TwoPlayer"))
		{
			Assert.Equal("Player 1: 0", w.Label("Player1Score"));
			// Player 1 reaches 3 wins on the fourth round, which ends the match.
			int[] winners = { 1, 2, 1, 1 };
			for (int i = 0; i < winners.Length; i++)
			{
				w.TapOn("Fight", winners[i]).Run("wait 0.2");
				Assert.NotNull(w.Label("Player" + winners[i] + "Wins"));
				// The winner's pip lights, the deciding one too.
				Assert.True(w.Until(() => w.Scene.VisibleLabels().FindAll(l => l.Key == "P1Pip" || l.Key == "P2Pip").Count == i + 1));
				// Only rounds before the deciding one wait for the next Ready.
				if (i < winners.Length - 1)
				{
					Assert.True(w.Until(() => w.Label("Ready") != null));
				}
			}
			Assert.True(w.Until(() => w.Screen == "TwoPlayerResults"));
			w.Run("wait 1");
			Assert.Equal("PLAYER 1 WINS!", w.Label("Winner"));
			Assert.Equal("Player 1: 3", w.Label("Player1Score"));
			Assert.Equal("Player 2: 1", w.Label("Player2Score"));
		}
	}

	[Fact]
	public void Job04_CasualReactionRecordsTheBestTime()
	{
		using (World w = Fight(new World().Start(), "CasualReaction"))
		{
			Assert.Equal("Best time: -", w.Label("BestTime"));
			w.TapOn("Fight").Run("wait 0.3");
			float best = w.Progress.BestReaction;
			// The tap comes as soon as Fight shows, so the recorded reaction is under 0.1 s.
			Assert.InRange(best, 0.01f, 0.1f);
			Assert.Equal("NEW BEST!", w.Label("Grade1"));
			Assert.Equal("Best time: " + best.ToString("f3"), w.Label("BestTime"));
			// Casual mode pays no coins for a win.
			Assert.Null(w.Label("CoinsForKill"));
			Assert.True(w.Until(() => w.Screen == "Results", 20f));
			// The save holds the time as a JSON double; the cast back to float makes the
			// comparison exact.
			Assert.Equal(best, (float)w.SavedProgress.GetProperty("_BestReaction").GetDouble());
		}
	}

	[Fact]
	public void Job05_PauseFreezesTheFightUntilResumed()
	{
		using (World w = Fight(new World().Start(), "SinglePlayer"))
		{
			// The pause button comes once the player knows how to play.
			Assert.DoesNotContain("PauseButton", w.Scene.VisibleButtons());
			w.TapOn("Fight");
			// The first win marks the player as knowing how to play, so the pause button is shown
			// in the next round.
			Assert.True(w.Until(() => w.Label("Ready") != null));
			w.Run("click PauseButton", "wait 5");
			Assert.Equal("Pause", w.Screen);
			Assert.Equal("PAUSED", w.Label("Paused"));
			// The fight stays in Ready through the 5 s pause.
			Assert.Equal("Ready...", w.Label("Ready"));
			Assert.Equal(0f, Time.timeScale);
			w.Run("click Resume", "wait 0.5");
			Assert.Equal("Fight", w.Screen);
			Assert.Equal(1f, Time.timeScale);
			// After resuming, the frozen round carries on into Steady.
			Assert.True(w.Until(() => w.Label("Steady") != null));
		}
	}

	[Fact]
	public void Job06_SummonTakesTheCostUnlocksAndSaves()
	{
		using (World w = new World().Start())
		{
			// A fixed seed makes the summon results the same on every run.
			UnityEngine.Random.seed = 1;
			Assert.Equal("1000 more coins to summon", w.Label("SummonNeedsCoins"));
			// With no coins the summon button cannot be clicked, and Click reports false.
			Assert.False(w.Scene.Click("SummonButton"));
			w.Run("TotalCoins 3000", "wait 0.5");
			Assert.NotNull(w.Label("SummonHint"));
			w.Run("click SummonButton", "wait 1");
			Assert.Equal("Gacha", w.Screen);
			Assert.NotNull(w.Label("DoorHint"));
			for (int summon = 1; summon <= 3; summon++)
			{
				w.Run("click OpenDoor", "wait 2");
				Assert.NotNull(AvailableWarriors.Instance.GetWarriorByName(w.Label("Summoned")));
				Assert.Equal("NEW WARRIOR!", w.Label("NewWarrior"));
				// Each summon costs 1000 coins and unlocks one new warrior, so the saved list
				// grows from its starting one.
				Assert.Equal("Coins: " + (3000 - 1000 * summon), w.Label("Coins"));
				Assert.Equal(3000 - 1000 * summon, w.SavedProgress.GetProperty("_TotalCoins").GetInt32());
				Assert.Equal(summon + 1, w.SavedProgress.GetProperty("_UnlockedWarriors").GetArrayLength());
				w.Run("click Back", "wait 1.5");
				// Backing out after the third summon shows the rating prompt instead of the main
				// menu.
				Assert.Equal(summon == 3 ? "RateApp" : "MainMenu", w.Screen);
				if (summon < 3)
				{
					w.Run("click SummonButton", "wait 1");
				}
			}
			Assert.Contains("Summon", w.SavedProgress.GetProperty("_TutorialProgress").ToString());
			w.Run("click Rate", "wait 1");
			Assert.Contains("[device] store review page opens", w.Text);
			// Choosing Rate opens the store review page and saves the prompt as dismissed.
			Assert.True(w.SavedProgress.GetProperty("_RateAppDismissed").GetBoolean());
		}
	}

	[Fact]
	public void Job07_ArmyShowsEveryWarriorAndUsesTheChosenOne()
	{
		using (World w = new World().Start())
		{
			string mine = w.Progress.SelectedWarrior._Name;
			string other = mine == "Warrior1" ? "Warrior2" : "Warrior1";
			w.Run("UnlockWarrior " + other, "click ArmyButton", "wait 1");
			Assert.Equal("ArmyOverview", w.Screen);
			// All 30 warriors are listed; with two unlocked, 28 are shown as locked.
			Assert.Equal(30, w.Scene.VisibleLabels().FindAll(l => l.Key.EndsWith("/Name")).Count);
			Assert.Equal(28, w.Scene.VisibleLabels().FindAll(l => l.Key.EndsWith("/Locked")).Count);
			w.Run("click Warrior6", "wait 1");
			Assert.Equal("ArmyOverview", w.Screen);

			w.Run("click " + mine, "wait 1");
			Assert.Equal("Army", w.Screen);
			Assert.Equal(mine, w.Label("WarriorName"));
			// The warrior already in use offers no UseWarrior button.
			Assert.DoesNotContain("UseWarrior", w.Scene.VisibleButtons());
			w.Run("click Share", "wait 0.5");
			Assert.Contains("[share] screenshot: I've got " + mine + ".", w.Text);

			w.Run("click Back", "wait 1", "click " + other, "wait 1", "click UseWarrior", "wait 0.5");
			Assert.Equal(other, w.Label("WarriorName"));
			Assert.Equal(other, w.Progress.SelectedWarrior._Name);
			// Choosing another warrior changes the selection in memory and in the save.
			Assert.Equal(other, w.SavedProgress.GetProperty("_SelectedWarrior").GetString());
		}
	}

	[Fact]
	public void Job08_BonusChestCoinsCooldownAndReminders()
	{
		using (World w = new World().Start())
		{
			w.Run("click ClaimChest");
			Assert.True(w.Until(() => w.Screen == "ReminderPopup"));
			w.Run("wait 0.5");
			int coins = w.Progress.TotalCoins;
			// The chest pays a random amount from 300 to 1999 coins.
			Assert.InRange(coins, 300, 1999);
			Assert.Equal("Coins: " + coins, w.Label("Coins"));
			Assert.Equal(coins, w.SavedProgress.GetProperty("_TotalCoins").GetInt32());
			// The five-minute cooldown shows 4m58s or 4m59s, depending on how much time has passed
			// since the claim.
			Assert.Matches("^Next chest in 4m 5[89]s$", w.Label("ChestTimer"));
			Assert.Null(w.Label("ChestReady"));
			Assert.Equal("Chests refill every 5 minutes. Remind you when the next one is ready?", w.Label("ReminderMessage"));
			w.Run("click RemindMe", "wait 1");
			Assert.Equal("MainMenu", w.Screen);
			Assert.True(w.SavedProgress.GetProperty("_NotificationsEnabled").GetBoolean());

			// Going to the background schedules the chest reminder, given as a delay in whole
			// seconds.
			w.Run("pause");
			Match scheduled = Regex.Match(w.Text, @"\[device\] notification in (-?\d+) s: Bonus chest ready");
			Assert.True(scheduled.Success);
			// The delay is in whole seconds: the hour range is checked to a few seconds.
			DateTime when = DateTime.Now.AddSeconds(int.Parse(scheduled.Groups[1].Value));
			// The reminder must fall between 08:00 and 23:00, which is checked to about four
			// seconds either side.
			Assert.InRange(when.TimeOfDay.TotalHours, 8 - 0.001, 23 + 0.001);
			Assert.True(when > DateTime.Now.AddMinutes(4));
			int cancelled = Count(w.Text, "[device] all notifications cancelled");
			w.Run("resume");
			// Coming back cancels every scheduled notification exactly once more.
			Assert.Equal(cancelled + 1, Count(w.Text, "[device] all notifications cancelled"));
		}
	}

	[Fact]
	public void Job09_RewardVideoCreditsItsCoinsOrShowsTheError()
	{
		using (World w = new World().Start())
		{
			// The video offer stays hidden until a reward video is available.
			Assert.DoesNotContain("WatchVideo", w.Scene.VisibleButtons());
			w.Run("VideoRewardAvailableNow", "wait 1.5");
			Assert.Equal("Watch a video for 200 coins", w.Label("WatchVideo/VideoOffer"));
			w.Run("click WatchVideo");
			Assert.True(w.Until(() => w.Screen == "VideoRewardPopup"));
			w.Run("wait 0.5");
			Assert.Contains("[ads] reward video plays", w.Text);
			Assert.Equal("You earned 200 coins!", w.Label("Reward"));
			Assert.Equal(200, w.SavedProgress.GetProperty("_TotalCoins").GetInt32());
			w.Run("click OK", "wait 1");
			Assert.Equal("MainMenu", w.Screen);
			// Once the reward is claimed, the offer is gone from the menu.
			Assert.Null(w.Label("WatchVideo/VideoOffer"));
		}
	}

	[Fact]
	public void Job10_AchievementsCompleteSaveAndReport()
	{
		using (World w = new World().Start())
		{
			w.Run("click ConnectButton", "wait 1", "TotalKills 25", "wait 0.2", "click Achievements", "wait 0.5");
			// 25 kills show as 50%, so this achievement completes at 50 kills.
			Assert.Contains("achievement_LifeTimeKills=50%", w.Text);
			// The progress is saved under the achievement's id in the nested _Achievements
			// objects.
			Assert.Equal(25, w.Saved.GetProperty("_Achievements").GetProperty("_Achievements").GetProperty("LifeTimeKills").GetProperty("_Progress").GetInt32());
			w.Run("TotalKills 50", "SetHighScore 10", "UnlockWarrior Warrior5", "UnlockWarrior Warrior6", "wait 0.2");
			// The best reaction is set directly, with no fight played.
			w.Progress.BestReaction = 0.2f;
			w.Run("wait 0.2", "click Achievements", "wait 0.5");
			JsonElement saved = w.Saved.GetProperty("_Achievements").GetProperty("_Achievements");
			foreach (string id in new[] { "LifeTimeKills", "SessionKills", "WarriorsCollected", "ReactionTime" })
			{
				Assert.Equal("COMPLETE", saved.GetProperty(id).GetProperty("_Status").GetString());
				Assert.Contains("[analytics] achievement_unlocked achievementId=" + id, w.Text);
				Assert.Contains("achievement_" + id + "=100%", w.Text);
			}
		}
	}

	[Fact]
	public void Job11_LeaderboardsAndGameServices()
	{
		using (World w = new World().Start())
		{
			Assert.Equal("Sign in", w.Label("ConnectButton/SignIn"));
			w.Run("click ConnectButton", "wait 1");
			Assert.Contains("[services] signed in", w.Text);
			Assert.Equal("Sign out", w.Label("ConnectButton/SignOut"));

			w.Run("SetHighScore 7");
			Fight(w, "CasualReaction").TapOn("Fight");
			Assert.True(w.Until(() => w.Screen == "Results", 30f));
			w.Run("wait 2");
			// Leaderboards take the best time in whole milliseconds, truncated by the cast.
			long millis = (long)(w.Progress.BestReaction * 1000);
			w.Run("click Continue", "wait 1", "click Leaderboards", "wait 1");
			Assert.Equal("GameServiceChoice", w.Screen);
			w.Run("click GooglePlay", "wait 0.5");
			// Victories come from the high score set by the command, and the time from the casual
			// fight.
			Assert.Contains("[services] leaderboards: leaderboard_Victories=7 leaderboard_BestTime=" + millis, w.Text);
			w.Run("click Back", "wait 1", "click ConnectButton", "wait 1");
			Assert.Contains("[services] signed out", w.Text);
			Assert.Equal("Sign in", w.Label("ConnectButton/SignIn"));
		}
	}

	[Fact]
	public void Job12_SaveGameSurvivesARestartAndDeleteSaveGameResets()
	{
		World w = new World().Start();
		// 1000 coins pay for exactly one summon, leaving 0.
		w.Run("TotalCoins 1000", "wait 0.5", "click SummonButton", "wait 1", "click OpenDoor", "wait 2");
		w = w.Restart().Start();
		Assert.Equal("Warriors: 2 of 30", w.Label("Warriors"));
		Assert.Equal("Coins: 0", w.Label("Coins"));

		w.Run("DeleteSaveGame");
		// Deleting the save asks the app to quit, and the next start begins from a fresh save.
		Assert.True(w.Scene.QuitRequested);
		using (w = w.Restart().Start())
		{
			Assert.Equal("Warriors: 1 of 30", w.Label("Warriors"));
			Assert.Equal(1, w.SavedProgress.GetProperty("_UnlockedWarriors").GetArrayLength());
		}
	}

	[Fact]
	public void Job13_RemoteABSettingsApplyOnTheMainMenu()
	{
		// The second World argument supplies the remote settings, which set the summon cost shown
		// to 500.
		using (World w = new World(null, ServiceRuleTests.Good).Start())
		{
			Assert.True(w.Until(() => w.Label("SummonCost") == "Summon cost: 500"));
			// The next remote pull is due about five minutes after the settings arrive.
			Assert.InRange((w.Progress.TimeForNextABTestPull - DateTime.UtcNow).TotalMinutes, 4.9, 5);
		}
	}

	[Fact]
	public void Job14_GameEventsReachTheAnalytics()
	{
		World w = new World().Start();
		// The affiliate source is logged once per start, and the first start counts as a first
		// install.
		Assert.Equal(1, Count(w.Text, "[analytics] affiliate_source"));
		Assert.Contains("isFirstInstall=True", w.Text);
		Fight(w, "SinglePlayer").TapOn("Fight");
		Assert.True(w.Until(() => w.Screen == "Results", 30f));
		w.Run("wait 2", "click Continue", "wait 1", "click Banner");
		string[] events = { "session_started", "frontend_transition from=Boot to=MainMenu", "game_started", "fight_finished", "game_finished",
			"game_economy", "crosspromo_clicked" };
		foreach (string e in events)
		{
			Assert.Contains("[analytics] " + e, w.Text);
		}
		using (w = w.Restart().Start())
		{
			Assert.True(w.Until(() => w.Text.Contains("[analytics] affiliate_source")));
			// After a restart, the same event reports that this is no longer the first install.
			Assert.Contains("isFirstInstall=False", w.Text);
		}
	}

	[Fact]
	public void Job15_AudioTogglesPersistAndMutingBothSilencesTheAudio()
	{
		// A PlaySound line that ends right after the sound name was heard; a muted one ends with
		// "(muted)" instead.
		string heard = Environment.NewLine;
		World w = new World().Start();
		Assert.Contains("[audio] set-up Audio loaded", w.Text);
		Assert.Contains("[audio] Music/Menu PlaySound" + heard, w.Text);
		w.Run("click MuteMusic", "wait 0.5");
		Assert.Equal("Music: off", w.Label("UnmuteMusic/MusicOff"));
		// Muting the music alone does not load the muted audio set-up; it loads only once both
		// toggles are off.
		Assert.DoesNotContain("Audio_Mute", w.Text);
		w.Run("click MuteSound", "wait 0.5");
		Assert.Contains("[audio] set-up Audio_Mute loaded", w.Text);
		using (w = w.Restart().Start())
		{
			Assert.Equal("Music: off", w.Label("UnmuteMusic/MusicOff"));
			Assert.Equal("Sound: off", w.Label("UnmuteSound/SoundOff"));
			Assert.Contains("[audio] set-up Audio_Mute loaded", w.Text);
			// The music alone muted: the menu's music is not heard, the fight's sounds are.
			w.Run("click UnmuteSound", "wait 0.5");
			// Only log lines written from here on are checked, so the earlier muted lines cannot
			// satisfy the asserts.
			int from = w.Text.Length;
			w.Run("click ArmyButton", "wait 1", "click Back", "wait 1");
			Fight(w, "SinglePlayer").Run("wait 0.2");
			string text = w.Text.Substring(from);
			Assert.Contains("[audio] Music/Menu PlaySound (muted)", text);
			Assert.Contains("[audio] Fight/Ready PlaySound" + heard, text);
			Assert.Contains("[audio] Vox/Pool1 PlaySound" + heard, text);
			Assert.Contains("[audio] Announcer PlaySound" + heard, text);
		}
	}

	[Fact]
	public void Job16_DebugConsoleCommandsAndMistakes()
	{
		using (World w = new World().Start())
		{
			w.Run("TotalCoins 500", "UnlockWarrior Warrior5", "wait 0.2");
			Assert.Equal("Coins: 500", w.Label("Coins"));
			Assert.True(w.Progress.IsWarriorUnlocked(AvailableWarriors.Instance.GetWarriorByName("Warrior5")));
			// Each of these four commands is malformed or names something unknown; each logs one
			// [console] line and changes nothing.
			w.Run("TotalCoins lots", "Teleport 3", "ClearTutorial Nowhere", "UnlockWarrior Nobody", "wait 0.2");
			Assert.Equal(500, w.Progress.TotalCoins);
			Assert.Equal(4, Count(w.Text, "[console]"));
			Assert.Contains("[console] UnlockWarrior: NullReferenceException", w.Text);
			w.Run("SpinToWin 1");
			// SpinToWin unlocks every warrior.
			Assert.Equal(30, w.Progress.NumberOfUnlockedWarriors);
			w.Progress.SeenTutorialSection(TutorialSection.HowToPlay);
			w.Run("ClearTutorial HowToPlay");
			// ClearTutorial makes a section count as unseen again.
			Assert.False(w.Progress.HasSeenTutorial(TutorialSection.HowToPlay));
		}
	}

	[Fact]
	public void Job17_LanguagesAndRawKeys()
	{
		using (World w = new World().Start())
		{
			w.Run("VideoRewardAvailableNow", "wait 1.5");
			Assert.Equal("Watch a video for 200 coins", w.Label("WatchVideo/VideoOffer"));
			// Changing the language updates labels already on screen.
			w.Run("LangFrench", "wait 0.2");
			Assert.Equal("Regarde une vidéo pour 200 pièces", w.Label("WatchVideo/VideoOffer"));
			// Raw: the key, which has no ### for the number, so the number stands alone.
			w.Run("ToggleTranslations", "wait 0.2");
			Assert.Equal("200", w.Label("WatchVideo/VideoOffer"));
			// Toggling raw keys off again, together with the language switch, restores the English
			// text.
			w.Run("ToggleTranslations", "LangEnglish", "wait 0.2");
			Assert.Equal("Watch a video for 200 coins", w.Label("WatchVideo/VideoOffer"));
		}
	}

	[Fact]
	public void Job18_ANewBestScoreAboveTheHypeLeadsToSharing()
	{
		using (World w = new World().Start())
		{
			w.Run("AutoPlay true 0.2");
			Fight(w, "SinglePlayer");
			// AutoPlay wins fights until ten kills are reached; turning it off then lets the run
			// end with a loss.
			Assert.True(w.Until(() => w.Label("Kills") == "Kills: 10", 120f));
			w.Run("AutoPlay false 0");
			// Ten kills is a new best, so the run goes to the share screen rather than straight to
			// the results.
			Assert.True(w.Until(() => w.Screen == "ShareCapture", 20f));
			w.Run("wait 1");
			Assert.Equal("10", w.Label("ShareScore"));
			w.Run("click Share", "wait 0.5");
			Assert.Contains("[share] screenshot: New best: I beat 10 warriors in a row. Can you beat that?", w.Text);
			Assert.Contains("[analytics] score_shared", w.Text);
		}
	}

	[Fact]
	public void Job19_CrossPromotionBannerAndLinks()
	{
		// This World is never started, so the banner check runs during the first frames of the
		// start.
		using (World w = new World())
		{
			w.Run("wait 0.034");
			// The banner image is not shown after 0.034 s but appears later.
			Assert.Null(w.Label("Banner/BannerImage"));
			Assert.True(w.Until(() => w.Label("Banner/BannerImage") != null));
			w.Run("wait 1");
			// The banner, Website and Help buttons each log their own open: a URL, a URL, and a
			// web view.
			w.Run("click Banner", "click Website", "click Help", "wait 0.2");
			Assert.Contains("[application] open URL http://example.com/other-game", w.Text);
			Assert.Contains("[analytics] crosspromo_clicked", w.Text);
			Assert.Contains("[application] open URL https://example.com/duel", w.Text);
			Assert.Contains("[device] web view opens: https://example.com/duel/help", w.Text);
		}
	}

	/// <summary>
	/// One user of a managed asset.
	/// </summary>
	class Ref : AssetRef
	{
		/// <summary>
		/// Holds the asset handed to AssetLoaded, and stays null until a load delivers one.
		/// </summary>
		public UnityEngine.Object Got;

		public Ref(string path, LoadMethod method)
		{
			ManagedAsset = new ManagedAsset<WarriorVisuals>(path);
			LoadMethod = method;
			// Every ref uses the same queue, so the test's asynchronous loads run one after
			// another.
			QueueName = "warriors";
		}

		public override string Name { get { return ManagedAsset.Path; } }
		public override void AssetLoaded(UnityEngine.Object asset) { Got = asset; }
		public override void Dispose() { }
	}

	[Fact]
	public void Job20_LibraryCalls()
	{
		using (World w = new World().Start())
		{
			// Reflect and Deflect with the same three arguments round-trip the text.
			byte[] secret = new DarkMirror("key", "salt-salt", "0123456789abcdef").Reflect("<coins>5</coins>");
			Assert.Equal("<coins>5</coins>", new DarkMirror("key", "salt-salt", "0123456789abcdef").Deflect(secret));
			// A different first argument cannot read the bytes back and throws a cryptographic
			// exception.
			Assert.ThrowsAny<System.Security.Cryptography.CryptographicException>(() => new DarkMirror("other", "salt-salt", "0123456789abcdef").Deflect(secret));

			Ref now = new Ref("WarriorDefinitions/Warrior1", LoadMethod.Synchronous);
			LoadedManagedAsset loaded = new LoadedManagedAsset(now);
			// A synchronous load is already Loaded when the constructor returns, and it delivers
			// the same object as Resources.Load.
			Assert.Equal(LoadedManagedAsset.LoadingState.Loaded, loaded.State);
			Assert.Same(Resources.Load("WarriorDefinitions/Warrior1", typeof(WarriorVisuals)), now.Got);

			// Asynchronous loads wait their turn in their queue; two refs share one load. The start loaded
			// Warrior2: it is dropped so that this load reads it afresh.
			Resources.UnloadAsset(Resources.Load("WarriorDefinitions/Warrior2"));
			Ref a1 = new Ref("WarriorDefinitions/Warrior2", LoadMethod.Asynchronous);
			Ref a2 = new Ref("WarriorDefinitions/Warrior2", LoadMethod.Asynchronous);
			LoadedManagedAsset a = new LoadedManagedAsset(a1);
			// A second ref on the same path joins the existing load instead of starting another.
			a.AddAssetRef(a2);
			Ref b1 = new Ref("WarriorDefinitions/Warrior3", LoadMethod.Asynchronous);
			LoadedManagedAsset b = new LoadedManagedAsset(b1);
			Ref c1 = new Ref("WarriorDefinitions/Warrior4", LoadMethod.Asynchronous);
			LoadedManagedAsset c = new LoadedManagedAsset(c1);
			// C waits behind A and B in the shared queue.
			Assert.Equal(LoadedManagedAsset.LoadingState.Queued, c.State);
			// Removing B's only ref before its turn cancels the load, so B never delivers and ends
			// NotLoaded.
			b.RemoveAssetRef(b1);
			Assert.Null(a1.Got);
			Assert.True(w.Until(() => a.State == LoadedManagedAsset.LoadingState.Loaded, 1f));
			// A finishes while C still waits, showing that the queue loads one asset at a time.
			Assert.NotEqual(LoadedManagedAsset.LoadingState.Loaded, c.State);
			Assert.Equal("Warrior2", a1.Got.name);
			Assert.IsType<WarriorVisuals>(a1.Got);
			Assert.True(((WarriorVisuals)a1.Got).NumberOfOutfits > 0);
			// Both refs on one load receive the very same object.
			Assert.Same(a1.Got, a2.Got);
			Assert.True(w.Until(() => c.State == LoadedManagedAsset.LoadingState.Loaded, 1f));
			Assert.Null(b1.Got);
			Assert.Equal(LoadedManagedAsset.LoadingState.NotLoaded, b.State);

			// Unloaded after the last ref goes.
			a.RemoveAssetRef(a1);
			// The asset stays loaded while one ref remains.
			Assert.Equal(LoadedManagedAsset.LoadingState.Loaded, a.State);
			a.RemoveAssetRef(a2);
			Assert.Equal(LoadedManagedAsset.LoadingState.NotLoaded, a.State);
			Assert.Null(a.Object);
			// Once it is unloaded, this entry takes no new refs.
			Assert.Throws<InvalidOperationException>(() => a.AddAssetRef(now));

			// A ref added again while a load is flagged to abort gets the asset.
			Ref d1 = new Ref("WarriorDefinitions/Warrior5", LoadMethod.Asynchronous);
			Ref d2 = new Ref("WarriorDefinitions/Warrior5", LoadMethod.Asynchronous);
			LoadedManagedAsset d = new LoadedManagedAsset(d1);
			Assert.True(w.Until(() => d.State == LoadedManagedAsset.LoadingState.Loading, 1f));
			d.RemoveAssetRef(d1);
			// The load was already under way when its only ref was removed; adding a new ref
			// before it ends still delivers the asset.
			d.AddAssetRef(d2);
			Assert.True(w.Until(() => d.State == LoadedManagedAsset.LoadingState.Loaded, 1f));
			Assert.Equal("Warrior5", d2.Got.name);
		}
	}
}
