/*
 * Checks the save file across full restarts: Restart hands the World's folder to a new game,
 * optionally letting a delegate edit the files in between, and Start loads them. One test sets
 * every saved field, restarts and reads each one back. Another inspects the file on disk and its
 * .bak copy, and a third round-trips text through SimpleScrambler(23). The theory damages the file
 * in four ways and checks which game comes back.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

/// <summary>
/// The save file: every field back after a restart, the scrambling, the backup, and a fresh game
/// when the file is missing or unreadable.
/// </summary>
public class SaveRuleTests
{
	[Fact]
	public void EveryFieldComesBackAfterARestart()
	{
		// A fixed UTC instant is used for the three timers; the loaded values go through
		// ToUniversalTime before comparing, so they match whatever kind they come back with.
		DateTime chest = new DateTime(2030, 1, 2, 3, 4, 5, DateTimeKind.Utc);
		World w = new World().Start();
		PlayerProgress p = w.Progress;
		p.ChangeCoins(1234, "test");
		p.BestScore = 17;
		p.BestReaction = 0.321f;
		p.LifeTimeKills = 99;
		p.RateAppDismissed = true;
		p.RateAppShownAttempts = 5;
		p.NumberOfChestsOpened = 6;
		p.NotificationsEnabled = true;
		// Warrior6 is unlocked on top of the starting warrior, which is why two unlocked warriors
		// are expected after the restart.
		p.UnlockWarrior(AvailableWarriors.Instance.GetWarriorByName("Warrior6"));
		p.SelectedWarrior = AvailableWarriors.Instance.GetWarriorByName("Warrior6");
		p.SeenTutorialSection(TutorialSection.Summon);
		p.TimeForNextABTestPull = chest.AddHours(1);
		p.TimeForNextChest = chest;
		p.TimeForNextVideoReward = chest.AddHours(2);
		// Achievement state is saved through its own object but must survive the same restart.
		AchievementState state = AchievementsSaveGame.Instance.GetState("SessionKills");
		state._Status = AchievementState.AchievementStatus.COMPLETE;
		state._Progress = 17;
		SaveGame.Instance.SaveAllGameData();
		// The GUID is kept to show that the restart loaded this very save rather than starting a
		// new one.
		string guid = SaveGame.Instance.CurrentGUID;

		// w is reassigned before the using block, so the using disposes the restarted World.
		w = w.Restart().Start();
		using (w)
		{
			p = w.Progress;
			Assert.Equal(guid, SaveGame.Instance.CurrentGUID);
			Assert.Equal(1234, p.TotalCoins);
			Assert.Equal(17, p.BestScore);
			Assert.Equal(0.321f, p.BestReaction);
			Assert.Equal(99, p.LifeTimeKills);
			Assert.True(p.RateAppDismissed);
			Assert.Equal(5, p.RateAppShownAttempts);
			Assert.Equal(6, p.NumberOfChestsOpened);
			Assert.True(p.NotificationsEnabled);
			Assert.Equal(2, p.NumberOfUnlockedWarriors);
			Assert.True(p.IsWarriorUnlocked(AvailableWarriors.Instance.GetWarriorByName("Warrior6")));
			Assert.Equal("Warrior6", p.SelectedWarrior._Name);
			Assert.True(p.HasSeenTutorial(TutorialSection.Summon));
			Assert.False(p.HasSeenTutorial(TutorialSection.HowToPlay));
			Assert.Equal(chest.AddHours(1), p.TimeForNextABTestPull.ToUniversalTime());
			Assert.Equal(chest, p.TimeForNextChest.ToUniversalTime());
			Assert.Equal(chest.AddHours(2), p.TimeForNextVideoReward.ToUniversalTime());
			state = AchievementsSaveGame.Instance.GetState("SessionKills");
			Assert.Equal(AchievementState.AchievementStatus.COMPLETE, state._Status);
			Assert.Equal(17, state._Progress);
			// The loaded file reports the current format version, and the Coins label shows the
			// restored total.
			Assert.Equal(SaveGame.FORMAT_VERSION, SaveGame.Instance.InitialLoadFormatVersion);
			Assert.Equal("Coins: 1234", w.Label("Coins"));
		}
	}

	[Fact]
	public void TheFileIsScrambledAndThePreviousVersionKeptAsBackup()
	{
		using (World w = new World().Start())
		{
			string file = Path.Combine(w.Folder, "SaveGame.json");
			w.Progress.ChangeCoins(111, "test");
			SaveGame.Instance.SaveAllGameData();
			string first = File.ReadAllText(file);
			// The field name appears neither in the file nor in its Base64 decoding, and the file
			// must be valid Base64 for that decoding to succeed.
			Assert.DoesNotContain("_TotalCoins", first);
			Assert.DoesNotContain("_TotalCoins", Encoding.UTF8.GetString(Convert.FromBase64String(first.Trim())));

			// The second save moves the first file to .bak, leaves no .tmp behind, and holds both
			// increments: 111 + 111 = 222.
			w.Progress.ChangeCoins(111, "test");
			SaveGame.Instance.SaveAllGameData();
			Assert.Equal(first, File.ReadAllText(file + ".bak"));
			Assert.Equal(222, w.SavedProgress.GetProperty("_TotalCoins").GetInt32());
			Assert.False(File.Exists(file + ".tmp"));
		}
	}

	[Fact]
	public void ScramblingRoundTripsAnyText()
	{
		// The text mixes quotes, accented letters, a surrogate pair, the DEL character and a run
		// of forty identical non-ASCII characters, so the round trip covers multi-byte UTF-8.
		string text = "{\"name\":\"Zoë ☃ 𝄞 ~\u007f\"}" + new string('\u00ff', 40);
		SimpleScrambler scrambler = new SimpleScrambler(23);
		Assert.Equal(text, scrambler.Unscramble(scrambler.Scramble(text)));
		// The scrambled output must differ from plain Base64 of the UTF-8 bytes.
		Assert.NotEqual(Convert.ToBase64String(Encoding.UTF8.GetBytes(text)), scrambler.Scramble(text));
	}

	/// <summary>
	/// A readable old file in plain JSON still loads; anything unreadable starts a fresh game
	/// (the backup holds a richer game that is not used).
	/// </summary>
	[Theory]
	[InlineData("missing", 0)]
	[InlineData("not base64 %%%", 0)]
	[InlineData("scrambled", 0)]
	[InlineData("{\"_PlayerProgress\":{\"_TotalCoins\":77,\"_SelectedWarrior\":\"Warrior5\",\"_UnlockedWarriors\":[\"Warrior5\"]}}", 77)]
	public void AMissingOrUnreadableFileStartsAFreshGame(string content, int coins)
	{
		// The first game saves 5000 coins, and the delegate copies that save to .bak before
		// damaging the file, so the backup always holds the richer game.
		World first = new World().Start().Run("TotalCoins 5000");
		SaveGame.Instance.SaveAllGameData();
		using (World w = first.Restart(delegate(string folder)
		{
			string file = Path.Combine(folder, "SaveGame.json");
			File.Copy(file, file + ".bak", true);
			if (content == "missing")
			{
				File.Delete(file);
			}
			else
			{
				// The scrambled case writes correctly scrambled but truncated JSON, so the file
				// unscrambles but fails to parse.
				File.WriteAllText(file, content == "scrambled" ? new SimpleScrambler(23).Scramble("{\"_PlayerProgress\": [") : content);
			}
		}).Start())
		{
			// Every case ends with exactly one unlocked warrior, which is also the selected one;
			// only the plain JSON case keeps its 77 coins, while the others start at 0 despite the
			// 5000 in the backup.
			Assert.Equal(coins, w.Progress.TotalCoins);
			Assert.Equal("Coins: " + coins, w.Label("Coins"));
			Assert.Equal(1, w.Progress.NumberOfUnlockedWarriors);
			Assert.True(w.Progress.IsWarriorUnlocked(w.Progress.SelectedWarrior));
		}
	}
}
