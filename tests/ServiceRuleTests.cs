/*
 * Exercises the services around the game: A/B experiments downloaded and merged into the settings
 * objects, anonymous login, the reward video, and analytics filtering and sessions. World takes
 * the server's A/B answer as its second argument, keeps its files in Folder, and offers Until to
 * poll a condition while the game runs. Applied is the shared signal that the Good answer's gacha
 * cost of 500 took effect. Several tests restart a World and edit its folder in between to see
 * what carries over to the next launch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using ZensaRex;

/// <summary>
/// The A/B settings (download, experiment windows, merge, fallback, applying), the anonymous
/// identity against the server stand-in, the reward video's failures, and the analytics priority
/// filter and sessions.
/// </summary>
public class ServiceRuleTests
{
	/// <summary>
	/// Experiment a has no window and sets cost 500, thanks coins 15 and earliest hour 9, while b
	/// is running now and sets thanks coins 20 and latest hour 20. Neither later (not started) nor
	/// over (ended) applies. In the result, b's 20 overrides a's 15, and the nested notification
	/// settings take one field from each.
	/// </summary>
	internal const string Good = @"{""stateKey"":""s1"",""experiments"":[
		{""experimentUUID"":""a"",""stateID"":""on"",
			""gameData"":{""GlobalGameSettings"":{""_CostForGacha"":500,""_ThanksForPlayingCoins"":15,""_NotificationSettings"":{""_EarliestHour"":9}}}},
		{""experimentUUID"":""b"",""stateID"":""on"",""startTime"":""2000-01-01T00:00:00Z"",""endTime"":""2999-01-01T00:00:00Z"",
			""gameData"":{""GlobalGameSettings"":{""_ThanksForPlayingCoins"":20,""_NotificationSettings"":{""_LatestHour"":20}}}},
		{""experimentUUID"":""later"",""stateID"":""on"",""startTime"":""2999-01-01T00:00:00Z"",""endTime"":null,
			""gameData"":{""RateAppData"":{""_ShowEveryNthAttempts"":9}}},
		{""experimentUUID"":""over"",""stateID"":""on"",""startTime"":null,""endTime"":""2000-01-01T00:00:00Z"",
			""gameData"":{""GlobalGameSettings"":{""_CostForGacha"":9}}}]}";

	static bool Applied()
	{
		return GlobalGameSettings.Instance._CostForGacha == 500;
	}

	[Fact]
	public void ABSettings_RunningExperimentsMergeIntoTheSettingsOnTheMainMenu()
	{
		using (World w = new World(null, Good).Start())
		{
			Assert.True(w.Until(Applied));
			GlobalGameSettings settings = GlobalGameSettings.Instance;
			Assert.Equal(20, settings._ThanksForPlayingCoins);
			Assert.Equal(9, settings._NotificationSettings._EarliestHour);
			Assert.Equal(20, settings._NotificationSettings._LatestHour);
			// This stays at 3 because the experiment that has not started yet is skipped.
			Assert.Equal(3, RateAppData.Instance._ShowEveryNthAttempts);
			// The state key is handed to analytics, and the whole answer is kept in ABConfig.json
			// for later launches.
			Assert.Equal("s1", ZensaRexAnalytics.StateKey);
			Assert.Contains("\"s1\"", File.ReadAllText(Path.Combine(w.Folder, "ABConfig.json")));
		}
	}

	/// <summary>
	/// On the next start the server answers with something unreadable: the last good answer applies,
	/// and stays kept.
	/// </summary>
	[Fact]
	public void ABSettings_ABadAnswerFallsBackToTheKeptOne()
	{
		World first = new World(null, Good).Start();
		Assert.True(first.Until(Applied));
		using (World w = first.Restart(delegate(string folder)
		{
			// Replacing the server's answer with HTML makes the next download unreadable.
			File.WriteAllText(Path.Combine(folder, "experiments.json"), "<html>oops</html>");
		}))
		{
			// Before Start, the restarted game is back on the default cost of 1000, so the kept
			// answer is not yet in force; it applies after the download has been requested.
			Assert.Equal(1000, GlobalGameSettings.Instance._CostForGacha);
			w.Start();
			Assert.True(w.Until(() => w.Text.Contains("GET /abquery/")));
			Assert.True(w.Until(Applied));
			Assert.Contains("\"s1\"", File.ReadAllText(Path.Combine(w.Folder, "ABConfig.json")));
		}
	}

	/// <summary>
	/// Offline, a forced download fails and the kept answer (here another one) is applied; online,
	/// it downloads again.
	/// </summary>
	[Fact]
	public void ABSettings_AForcedDownloadOfflineAppliesTheKeptAnswer()
	{
		using (World w = new World(null, Good).Start())
		{
			Assert.True(w.Until(Applied));
			// The kept file is replaced with a variant using state s2 and cost 800, so an offline
			// fallback can be told apart from a fresh download.
			File.WriteAllText(Path.Combine(w.Folder, "ABConfig.json"), Good.Replace("s1", "s2").Replace("500", "800"));
			w.Run("offline", "ForceABTestUpdate");
			Assert.True(w.Until(() => GlobalGameSettings.Instance._CostForGacha == 800));
			// Back online, the forced download returns the Good answer and restores 500.
			w.Run("online", "ForceABTestUpdate");
			Assert.True(w.Until(Applied));
		}
	}

	/// <summary>
	/// The same answer downloaded again once its experiment has started applies it.
	/// </summary>
	[Fact]
	public void ABSettings_AnExperimentThatStartsLaterAppliesOnALaterDownload()
	{
		// Experiment a starts two seconds from now, so the first download treats it as pending and
		// the cost stays at the default. After sleeping past the start plus 100 ms, a forced
		// download of the same answer applies it.
		DateTime start = DateTime.UtcNow.AddSeconds(2);
		string later = @"{""stateKey"":""s1"",""experiments"":[{""experimentUUID"":""a"",""stateID"":""on"",""startTime"":"""
			+ start.ToString("yyyy-MM-ddTHH:mm:ss.fff") + @""",""gameData"":{""GlobalGameSettings"":{""_CostForGacha"":500}}}]}";
		using (World w = new World(null, later).Start())
		{
			// The state key shows that the answer arrived even though its experiment was not
			// applied.
			Assert.True(w.Until(() => ZensaRexAnalytics.StateKey == "s1"));
			w.Run("wait 0.5");
			Assert.False(Applied());
			System.Threading.Thread.Sleep(Math.Max(0, (int)(start - DateTime.UtcNow).TotalMilliseconds) + 100);
			w.Run("ForceABTestUpdate");
			Assert.True(w.Until(Applied));
		}
	}

	[Fact]
	public void ABSettings_ANewAnswerRestoresWhatTheOldOneChanged()
	{
		using (World w = new World().Start())
		{
			GlobalGameSettings settings = GlobalGameSettings.Instance;
			// Values come in the loose shapes a JSON parser yields (long, double, object arrays,
			// enum names as strings) and must be converted to the field types: 500L to int, 9.0 to
			// hour 9, PerFight to RampType. The changes also reach nested objects and a round
			// asset loaded through Resources.
			Dictionary<string, object> first = new Dictionary<string, object> {
				{ "GlobalGameSettings", new Dictionary<string, object> {
					{ "_CostForGacha", 500L },
					{ "_TimeBetweenBonusChestsMins", new object[] { 1, 2 } },
					{ "_NotificationSettings", new Dictionary<string, object> { { "_EarliestHour", 9.0 } } } } },
				{ "SoloRound", new Dictionary<string, object> { { "_MinNumberOfMinionsPerRound", 7 }, { "_RampType", "PerFight" } } } };
			ConfigDiffSystem.Instance.SetDifferencesDictionary(first);
			Assert.Equal(500, settings._CostForGacha);
			Assert.Equal(new[] { 1, 2 }, settings._TimeBetweenBonusChestsMins);
			Assert.Equal(9, settings._NotificationSettings._EarliestHour);
			MinionWarriorRoundData solo = (MinionWarriorRoundData)Resources.Load("Rounds/SoloRound", typeof(RoundData));
			Assert.Equal(7, solo._MinNumberOfMinionsPerRound);
			Assert.Equal(MinionWarriorRoundData.RampType.PerFight, solo._RampType);

			// A new dictionary first restores every field the previous one changed (cost 1000,
			// seven chest times, earliest hour 8, two minions, PerRound) and then applies its own
			// change.
			ConfigDiffSystem.Instance.SetDifferencesDictionary(new Dictionary<string, object> {
				{ "GlobalGameSettings", new Dictionary<string, object> { { "_ThanksForPlayingCoins", 1 } } } });
			Assert.Equal(1000, settings._CostForGacha);
			Assert.Equal(7, settings._TimeBetweenBonusChestsMins.Length);
			Assert.Equal(8, settings._NotificationSettings._EarliestHour);
			Assert.Equal(1, settings._ThanksForPlayingCoins);
			Assert.Equal(2, solo._MinNumberOfMinionsPerRound);
			Assert.Equal(MinionWarriorRoundData.RampType.PerRound, solo._RampType);

			// Switched off in the console, nothing applies.
			w.Run("EnableABConfigs false");
			// With the switch off, even the first dictionary leaves cost at 1000, and the earlier
			// thanks coins of 1 is reverted to 10.
			ConfigDiffSystem.Instance.SetDifferencesDictionary(first);
			Assert.Equal(1000, settings._CostForGacha);
			Assert.Equal(10, settings._ThanksForPlayingCoins);
		}
	}

	/// <summary>
	/// Starts a login and waits until either callback fires; returns null on success, otherwise the
	/// failure mode.
	/// </summary>
	static Identity.FailureMode? Login(World w)
	{
		bool done = false;
		Identity.FailureMode? failure = null;
		Identity.Login(() => done = true, f => { failure = f; done = true; });
		Assert.True(w.Until(() => done));
		return failure;
	}

	[Fact]
	public void Identity_RegistersOnceThenLogsInWithTheKeptId()
	{
		World first = new World();
		// No A/B download of its own during the test.
		first.Progress.TimeForNextABTestPull = DateTime.UtcNow.AddDays(1);
		Assert.Null(Login(first));
		// The registered id is written to users.json in the World's folder.
		string auid = AnonymousIdentityProvider.AnonymousUserID;
		string session = Identity.SessionToken;
		Assert.False(string.IsNullOrEmpty(auid));
		Assert.False(string.IsNullOrEmpty(session));
		Assert.False(string.IsNullOrEmpty(Identity.GameUserId));
		Assert.True(Identity.IsLoggedIn);
		Assert.Contains(auid, File.ReadAllText(Path.Combine(first.Folder, "users.json")));

		// After the restart, the kept id logs in again with a new session token, and no POST
		// request is logged.
		using (World w = first.Restart())
		{
			w.Progress.TimeForNextABTestPull = DateTime.UtcNow.AddDays(1);
			Assert.False(Identity.IsLoggedIn);
			Assert.Null(Login(w));
			Assert.Equal(auid, AnonymousIdentityProvider.AnonymousUserID);
			Assert.False(string.IsNullOrEmpty(Identity.SessionToken));
			Assert.NotEqual(session, Identity.SessionToken);
			Assert.DoesNotContain("POST", w.Text);
		}
	}

	[Fact]
	public void Identity_AnUnknownIdIsRefused()
	{
		using (World w = new World())
		{
			w.Progress.TimeForNextABTestPull = DateTime.UtcNow.AddDays(1);
			// An id that was never registered gets a 401, which leaves the session token null and
			// gives the mode FailedToLoginToIdentity.
			AnonymousIdentityProvider.AnonymousUserID = "nobody";
			Assert.Equal(Identity.FailureMode.FailedToLoginToIdentity, Login(w));
			Assert.False(Identity.IsLoggedIn);
			Assert.Null(Identity.SessionToken);
			Assert.Contains("-> 401", w.Text);
		}
	}

	[Fact]
	public void Video_ClosedEarlyOrOfflineShowsTheErrorAndCreditsNothing()
	{
		using (World w = new World().Start())
		{
			// With closevideo set, the ready video is closed early, so watching ends in
			// CLOSE_ABORTED and the error popup.
			w.Run("VideoRewardAvailableNow", "wait 1.5", "closevideo", "click WatchVideo");
			Assert.True(w.Until(() => w.Screen == "ErrorPopup"));
			Assert.Contains("[ads] reward video closed: CLOSE_ABORTED", w.Text);
			// The offline attempt also ends on the error popup, and only one play is logged across
			// both attempts; neither failure credits any coins.
			w.Run("wait 0.5", "click OK", "wait 1", "VideoRewardAvailableNow", "wait 1.5", "offline", "click WatchVideo");
			Assert.True(w.Until(() => w.Screen == "ErrorPopup"));
			Assert.Single(Regex.Matches(w.Text, Regex.Escape("[ads] reward video plays")));
			Assert.Equal(0, w.Progress.TotalCoins);
			// Online, the video plays through, credits 200 coins and shows the reward popup.
			w.Run("wait 0.5", "click OK", "wait 1", "online", "click WatchVideo");
			Assert.True(w.Until(() => w.Screen == "VideoRewardPopup"));
			Assert.Equal(200, w.Progress.TotalCoins);
		}
	}

	[Fact]
	public void Analytics_OnlyEventsAtOrBelowThePriorityAreSent()
	{
		using (World w = new World())
		{
			// At priority 2, frontend_transition is dropped and score_shared is sent; at 3, the
			// transition passes, so its priority is 3 and score_shared's is at most 2.
			WAPriorities.Instance._Priority = 2;
			ZensaRexAnalytics.Logged.Clear();
			WA.frontend_transition("A", "B");
			WA.score_shared("Warrior1", GameMode.SinglePlayer, 3, 1);
			Assert.Equal(new[] { "score_shared" }, ZensaRexAnalytics.Logged);
			WAPriorities.Instance._Priority = 3;
			WA.frontend_transition("A", "B");
			Assert.Equal(new[] { "score_shared", "frontend_transition" }, ZensaRexAnalytics.Logged);
			// An event name with no configured priority is not sent.
			Assert.False(WAPriorities.Instance.ShouldSend("no_such_event"));
		}
	}

	/// <summary>
	/// A short spell in the background continues the session; a longer one ends it and starts
	/// another; quitting ends it.
	/// </summary>
	[Fact]
	public void Analytics_ASessionEndsOnceWhenTheGameComesBackLateOrQuits()
	{
		using (World w = new World().Start())
		{
			ZensaRexAnalytics.Logged.Clear();
			// Two short pauses stay within the minimum gap between sessions and end nothing. With
			// the gap set to 0, the next pause ends the session and starts a new one, in that
			// order.
			w.Run("pause", "resume", "wait 1", "pause", "resume");
			Assert.DoesNotContain("session_ended", ZensaRexAnalytics.Logged);
			WAPriorities.Instance._MinTimeBetweenSessionsInSeconds = 0;
			w.Run("pause", "resume");
			Assert.Equal(new[] { "session_ended", "session_started" }, ZensaRexAnalytics.Logged.FindAll(e => e.StartsWith("session")));
			// Quitting logs a final session_ended.
			w.Run("quit");
			Assert.Equal("session_ended", ZensaRexAnalytics.Logged.FindLast(e => e.StartsWith("session")));
		}
	}
}
