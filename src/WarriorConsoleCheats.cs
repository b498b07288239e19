/*
 * Static debug console commands, registered through CommandHandler attributes, that edit player
 * progress, gacha and fight state, save data, timers and the active locale. Most commands call
 * straight into singletons, and only some save immediately. Commands that take a warrior name
 * autocomplete from WarriorNameAutoComplete and resolve the name with
 * AvailableWarriors.GetWarriorByName.
 */
using UnityEngine;
using Opencoding.CommandHandlerSystem;
using Opencoding.Shared.Utils;
using Opencoding.Console;
using System.Collections.Generic;

public static class WarriorConsoleCheats
{
	[CommandHandler(Name = "EmailSaveGame", Description = "Email your save game")]
	static void EmailSaveGame()
	{
		// Attaches the save file at SaveGame.FilePath as text/plain and hands the message to the
		// native mail sender.
		var email = new Email
		{
			Subject =  "Warriors Save Game"
		};
		email.Attachments.Add(new Email.Attachment(SaveGame.FilePath, "text/plain"));
		NativeMethods.SendEmail(email);
	}

	[CommandHandler(Description = "Deletes the save game and quits the game")]
	static void DeleteSaveGame()
	{
		SaveGame.Instance.ResetAllData();

		Application.Quit();
	}

	[CommandHandler]
	static void DeleteIdentity()
	{
		Identity.ForgetOnThisDevice();
	}

	[CommandHandler]
	static void TotalCoins(int value)
	{
		// Passes value to ChangeCoins with the cheats tag, then saves all game data at once.
		SelfInstantiatingSingleton<PlayerProgress>.Instance.ChangeCoins(value, "cheats");
		SaveGame.Instance.SaveAllGameData();
	}

	[CommandHandler]
	static void SetHighScore(int value)
	{
		// Overwrites the best score outright and saves immediately.
		SelfInstantiatingSingleton<PlayerProgress>.Instance.BestScore = value;
		SaveGame.Instance.SaveAllGameData();
	}

	[CommandHandler]
	static void TotalKills(int value)
	{
		SelfInstantiatingSingleton<PlayerProgress>.Instance.LifeTimeKills = value;
		SaveGame.Instance.SaveAllGameData();
	}

	[CommandHandler]
	static void GachaDupes(bool on)
	{
		// The flag is inverted: true allows duplicates by setting NoDupes to false, and false
		// forbids them.
		SceneSingleton<GachaScreen>.Instance.NoDupes = !on;
	}

	[CommandHandler]
	static void ForcedWarriorOpponent([Autocomplete(typeof(WarriorConsoleCheats), "WarriorNameAutoComplete")] string warriorName)
	{
		// An unknown name resolves to null, which is assigned as the forced opponent, the same as
		// ClearWarriorOpponent.
		SceneSingleton<RoundController>.Instance.ForcedWarriorOpponent = SingletonAsset<AvailableWarriors>.Instance.GetWarriorByName(warriorName);
	}

	[CommandHandler]
	static void ClearWarriorOpponent()
	{
		SceneSingleton<RoundController>.Instance.ForcedWarriorOpponent = null;
	}

	[CommandHandler]
	static void NextSummon([Autocomplete(typeof(WarriorConsoleCheats), "WarriorNameAutoComplete")] string warriorName)
	{
		SceneSingleton<GachaScreen>.Instance.NextSummon = SingletonAsset<AvailableWarriors>.Instance.GetWarriorByName(warriorName);
	}
	
	[CommandHandler]
	static void UnlockWarrior([Autocomplete(typeof(WarriorConsoleCheats), "WarriorNameAutoComplete")] string warriorName)
	{
		SelfInstantiatingSingleton<PlayerProgress>.Instance.UnlockWarrior(SingletonAsset<AvailableWarriors>.Instance.GetWarriorByName(warriorName));
	}

	[CommandHandler]
	static void UnlockAllWarriors()
	{
		// WarriorList is rebuilt from the warrior array on each access, so every warrior is
		// unlocked, key line-up or not.
		for (int i = 0; i < SingletonAsset<AvailableWarriors>.Instance.WarriorList.Count; i++)
		{
			SelfInstantiatingSingleton<PlayerProgress>.Instance.UnlockWarrior(SingletonAsset<AvailableWarriors>.Instance.WarriorList[i]);
		}
	}

	[CommandHandler]
	static void RemoveWarrior([Autocomplete(typeof(WarriorConsoleCheats), "WarriorNameAutoComplete")] string warriorName)
	{
		SelfInstantiatingSingleton<PlayerProgress>.Instance.RemoveWarrior(SingletonAsset<AvailableWarriors>.Instance.GetWarriorByName(warriorName));
	}

	[CommandHandler]
	static void RemoveAllWarriors()
	{
		SelfInstantiatingSingleton<PlayerProgress>.Instance.RemoveAllWarriors();
	}

	[CommandHandler]
	static void SpinToWin(int numberOfAttempts)
	{
		SceneSingleton<GachaScreen>.Instance.SpinUntilComplete(numberOfAttempts);
	}

	[CommandHandler]
	static void RemoveAllAchievements()
	{
		LazilyCreatedSceneSingleton<PlatformServiceConnection>.Instance.ResetAllAchievements();
	}

	[CommandHandler]
	static void ClearTutorial(TutorialSection tutorialSection)
	{
		// Marks the section unseen, then saves immediately.
		SelfInstantiatingSingleton<PlayerProgress>.Instance.UnSeeTutorialSection(tutorialSection);
		SaveGame.Instance.SaveAllGameData();
	}

	[CommandHandler]
	static void AutoPlay(bool on, float time)
	{
		// Sets both the flag and the time; the time is stored even when on is false.
		SceneSingleton<FightController>.Instance.AutoPlay = on;
		SceneSingleton<FightController>.Instance.AutoPlayTime = time;
	}

	[CommandHandler]
	static void EnableABConfigs(bool on)
	{
		// Stores 1 for true or 0 for false under the TweakSystemEnabled key in PlayerPrefs.
		PlayerPrefs.SetInt("TweakSystemEnabled", on ? 1 : 0);
	}

	public static IEnumerable<string> WarriorNameAutoComplete()
	{
		// Supplies the _Name values that GetWarriorByName matches, so autocompleted names resolve.
		return SingletonAsset<AvailableWarriors>.Instance.WarriorNameList;
	}
	
	[CommandHandler]
	public static void ClearRateAppSeen()
	{
		// Clears the dismissed flag and resets shown attempts to zero; unlike the coin and score
		// commands, this does not save.
		SelfInstantiatingSingleton<PlayerProgress>.Instance.RateAppDismissed = false;
		SelfInstantiatingSingleton<PlayerProgress>.Instance.RateAppShownAttempts = 0;
	}
	
	[CommandHandler]
	public static void SetNumberOfLootChestsOpened(int number)
	{
		// Sets the chest count directly, with no save afterwards.
		SelfInstantiatingSingleton<PlayerProgress>.Instance.NumberOfChestsOpened = number;
	}
	
	[CommandHandler]
	public static void LootChestAvailableNow()
	{
		SelfInstantiatingSingleton<PlayerProgress>.Instance.TimeForNextChest = System.DateTime.UtcNow;
	}

	[CommandHandler]
	public static void LootChestAvailableIn(float mins)
	{
		// Adds mins to the current UTC time; for example, 5 gives a chest time five minutes from
		// now. Fractional and negative values pass through AddMinutes.
		SelfInstantiatingSingleton<PlayerProgress>.Instance.TimeForNextChest = System.DateTime.UtcNow.AddMinutes(mins);
	}
	
	[CommandHandler]
	public static void VideoRewardAvailableNow()
	{
		SelfInstantiatingSingleton<PlayerProgress>.Instance.TimeForNextVideoReward = System.DateTime.UtcNow;
	}
	
	[CommandHandler]
	public static void ForceABTestUpdate()
	{
		SelfInstantiatingSingleton<PlayerProgress>.Instance.TimeForNextABTestPull = System.DateTime.UtcNow;
	}

	#region Locale Switching
	
	[CommandHandler(Name = "LangEnglish", Description = "Switch to English Language")]
	static void LangEnglish()
	{
		// Each language command writes a locale code string directly to Localisation.
		Localisation.Instance.CurrentLocale = "en_US";
	}
	
	[CommandHandler(Name = "LangFrench", Description = "Switch to French Language")]
	static void LangFrench()
	{
		Localisation.Instance.CurrentLocale = "fr";
	}
	
	[CommandHandler(Name = "LangGerman", Description = "Switch to German Language")]
	static void LangGerman()
	{
		Localisation.Instance.CurrentLocale = "de";
	}
	
	[CommandHandler(Name = "LangItalian", Description = "Switch to Italian Language")]
	static void LangItalian()
	{
		Localisation.Instance.CurrentLocale = "it";
	}
	
	[CommandHandler(Name = "LangSpanish", Description = "Switch to Spanish Language")]
	static void LangSpanish()
	{
		Localisation.Instance.CurrentLocale = "es";
	}
	
	[CommandHandler(Name = "LangPortuguese", Description = "Switch to Portuguese Language")]
	static void LangPortuguese()
	{
		Localisation.Instance.CurrentLocale = "pt_BR";
	}

	[CommandHandler(Name = "LangRussian", Description = "Switch to Russian Language")]
	static void LangRussian()
	{
		Localisation.Instance.CurrentLocale = "ru";
	}
	
	[CommandHandler(Name = "ToggleTranslations", Description = "Toggle Translation Mode")]
	static void ToggleTranslations()
	{
		// Default becomes Raw, and any other mode becomes Default.
		Localisation.Instance.TranslationMode = Localisation.Instance.TranslationMode == Localisation.eTranslationMode.Default ? Localisation.eTranslationMode.Raw : Localisation.eTranslationMode.Default;
	}

	#endregion Locale Switching
}
