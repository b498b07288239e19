using System;
using UnityEngine;

public class GlobalGameSettings : SingletonAsset< GlobalGameSettings >
{
	public TranslatableString	_TooSoonString, _NoTapString;
	
	// The time, in between each bonus chest, that must have passed in order for the player to win it quickly

	public int[]	_TimeBetweenBonusChestsMins;
	
	[Serializable]
	public class NotificationSettings
	{
		public TranslatableString _ChestNotificationTitle;
		public TranslatableString _ChestNotificationBody;
		
		/// <summary>
		/// These define an hour range (8 to 22 by default) for chest notifications.
		/// </summary>
		public int _EarliestHour		= 8;
		public int _LatestHour			= 22;
	}

	public NotificationSettings	_NotificationSettings;

	public bool	_ReminderOptionEnabled;

	// Payments

	// When the player pulls the handle on the slot machine, this is how much money it will cost
	
	public int _CostForGacha = 1000;
	
	// The number of coins the player has the chance to win when completing their first daily round in an app store review session
	
	public int _ThanksForPlayingCoins = 10;
	
	// The number of coins that the player will win by defeating a minion

	public int CoinsFromMinions {
		get {
			// Random.Range with int arguments excludes the maximum, so min and max must differ to
			// give any spread. With both at 100 it always returns 100.
			return UnityEngine.Random.Range(_CoinsFromMinionsMin, _CoinsFromMinionsMax);
		}
	}
	
	public int _CoinsFromMinionsMin = 100;
	public int _CoinsFromMinionsMax = 100;
	
	// The number of coins that the player will win by beating a Warrior

	public int CoinsFromWarriors {
		get {
			// The same rule applies here: with both set to 200 the reward is always 200.
			return UnityEngine.Random.Range(_CoinsFromWarriorsMin, _CoinsFromWarriorsMax);
		}
	}
	
	public int _CoinsFromWarriorsMin = 200;
	public int _CoinsFromWarriorsMax = 200;
	
	// Timings

	// Once we exceed this number of chests, the time required to win chests becomes randomised by +- 5 mins,
	// so the player doesn't always know exactly when the next chest is coming
	
	public int _RandomiseTimesAfterDropIndex = 4;

	// The minimum and maximum number of coins that are inside another drop once it has been won
	
	public int _MinNumCoinsInBonusChest = 300;
	/// <summary>
	/// This is the upper end of the bonus chest coin range, with _MinNumCoinsInBonusChest as the
	/// lower end.
	/// </summary>
	public int _MaxNumCoinsInBonusChest = 2000;
	
	// The chest that you first need to win a badge for before enabling the remind option

	public int _ChestToShowReminderPopup = 2;
	
	// The minimum time, in minutes, between winning another ad break to qualify for a gacha pull without the game considering we have ad broken
	
	public int _TimeBetweenABPullsMins = 5;
	
	// The number of consecutive rounds that must end with no kills before we show the ad break tutorial again

	public int _NumberOfNoKillsToShowTutorialAgain = 2;

	// The number of kills (any rank-ups on victory) before we excitedly congratulate the user on achieving the high score
	public int _NumberOfKillsBeforeHighScoreHype = 10;

	// The number of kills before we make any mention of high score. Ie. we expect to hit it soon
	public int _PreHighScoreHypeThresholdKills = 5;
}
