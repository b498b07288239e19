/*
 * Wraps each analytics event in a typed static method that packs its arguments into a name-keyed
 * dictionary and hands it to Analytics.SendEvent. Every argument is typed object, so values pass
 * through as given with no conversion, and value types are boxed at the call. The event name and
 * the keys are fixed strings inside each method. Adding an event means adding a method here and a
 * WAPriorities entry under the same name.
 */
using System.Collections.Generic;

/// <summary>
/// Each method sends one analytics event only if WAPriorities allows its name; a name with no entry
/// in WAPriorities._Priorities is not sent.
/// </summary>
public class WA
{ 
	static public void session_started(object deviceModel, object graphicsDeviceName, object os, object audioEnabled, object numWarriorsInArmy, object currencyTotal, object highestScoreToDate)
    {
        // The check runs before the dictionary is built, so a filtered event costs one lookup and
        // no allocation; the name passed here must match the one given to SendEvent for the filter
        // to govern this event.
        if (!WAPriorities.Instance.ShouldSend("session_started"))
            return;

		// A fresh dictionary is made on each call, since the map is handed to Analytics.SendEvent
		// and not kept here.
		Dictionary<string, object> parameters = new Dictionary<string, object>();

		parameters["deviceModel"] = deviceModel;
		parameters["graphicsDeviceName"] = graphicsDeviceName;
		parameters["os"] = os;
		parameters["audioEnabled"] = audioEnabled;
		parameters["numWarriorsInArmy"] = numWarriorsInArmy;
		parameters["currencyTotal"] = currencyTotal;
		parameters["highestScoreToDate"] = highestScoreToDate;

		Analytics.SendEvent("session_started", parameters);
	}
	
	/// <summary>
	/// Carries a single key, sessionLengthSeconds; the value is sent as given, so the caller picks
	/// its unit and type.
	/// </summary>
	static public void session_ended(object sessionLengthSeconds)
    {
        if (!WAPriorities.Instance.ShouldSend("session_ended"))
            return;

		Dictionary<string, object> parameters = new Dictionary<string, object>();

		parameters["sessionLengthSeconds"] = sessionLengthSeconds;

		Analytics.SendEvent("session_ended", parameters);
	}

	/// <summary>
	/// All eight keys are set even when a value is null, since the dictionary indexer stores null
	/// like any other value.
	/// </summary>
	static public void affiliate_source(object trackerToken, object trackerName, object network, object isFirstInstall, object campaign, object adGroup, object creative, object clickLabel)
    {
        if (!WAPriorities.Instance.ShouldSend("affiliate_source"))
            return;

		Dictionary<string, object> parameters = new Dictionary<string, object>();

		parameters["trackerToken"] = trackerToken;
		parameters["trackerName"] = trackerName;
		parameters["network"] = network;
		parameters["isFirstInstall"] = isFirstInstall;
		parameters["campaign"] = campaign;
		parameters["adGroup"] = adGroup;
		parameters["creative"] = creative;
		parameters["clickLabel"] = clickLabel;

		Analytics.SendEvent("affiliate_source", parameters);
	}

	/// <summary>
	/// delta and newTotal are independent arguments; nothing here checks that newTotal follows from
	/// delta.
	/// </summary>
	static public void game_economy(object delta, object newTotal, object reason, object numWarriorsInArmy)
    {
        if (!WAPriorities.Instance.ShouldSend("game_economy"))
            return;

		Dictionary<string, object> parameters = new Dictionary<string, object>();

		parameters["delta"] = delta;
		parameters["newTotal"] = newTotal;
		parameters["reason"] = reason;
		parameters["numWarriorsInArmy"] = numWarriorsInArmy;

		Analytics.SendEvent("game_economy", parameters);
	}

	static public void frontend_transition(object from, object to)
    {
        if (!WAPriorities.Instance.ShouldSend("frontend_transition"))
            return;

		Dictionary<string, object> parameters = new Dictionary<string, object>();

		parameters["from"] = from;
		parameters["to"] = to;

		Analytics.SendEvent("frontend_transition", parameters);
	}

	static public void tutorial_step_seen(object stepId)
    {
        if (!WAPriorities.Instance.ShouldSend("tutorial_step_seen"))
            return;

		Dictionary<string, object> parameters = new Dictionary<string, object>();

		parameters["stepId"] = stepId;

		Analytics.SendEvent("tutorial_step_seen", parameters);
	}

	/// <summary>
	/// gameId is sent here and again by fight_finished and game_finished, so a caller that passes
	/// the same value to all three lets their events be joined.
	/// </summary>
	static public void game_started(object gameId, object warriorId, object highestScoreToDate, object gameMode)
    {
        if (!WAPriorities.Instance.ShouldSend("game_started"))
            return;

		Dictionary<string, object> parameters = new Dictionary<string, object>();

		parameters["gameId"] = gameId;
		parameters["warriorId"] = warriorId;
		parameters["highestScoreToDate"] = highestScoreToDate;
		parameters["gameMode"] = gameMode;
		Analytics.SendEvent("game_started", parameters);
	}

	/// <summary>
	/// The four timing values go out exactly as passed; their unit is up to the caller.
	/// </summary>
	static public void 	fight_finished(object gameId, object fightId, object outcome, object reactionTime, object readyTime, object steadyTime, object opponentTime)
    {
        if (!WAPriorities.Instance.ShouldSend("fight_finished"))
            return;

		Dictionary<string, object> parameters = new Dictionary<string, object>();

		parameters["gameId"] = gameId;
		parameters["fightId"] = fightId;
		parameters["outcome"] = outcome;
		parameters["reactionTime"] = reactionTime;
        parameters["readyTime"] = readyTime;
		parameters["steadyTime"] = steadyTime;
		parameters["opponentTime"] = opponentTime;
		Analytics.SendEvent("fight_finished", parameters);
	}

	/// <summary>
	/// numberOfKills and isHighScore go out as given, paired with the gameId used by game_started.
	/// </summary>
	static public void 	game_finished(object gameId, object numberOfKills, object isHighScore)
    {
        if (!WAPriorities.Instance.ShouldSend("game_finished"))
            return;

		Dictionary<string, object> parameters = new Dictionary<string, object>();

		parameters["gameId"] = gameId;
        parameters["numberOfKills"] = numberOfKills;
		parameters["isHighScore"] = isHighScore;
		Analytics.SendEvent("game_finished", parameters);
	}

	static public void 	warrior_summoned(object warriorId, object isDuplicate, object numWarriorsInArmy)
    {
        if (!WAPriorities.Instance.ShouldSend("warrior_summoned"))
            return;

		Dictionary<string, object> parameters = new Dictionary<string, object>();

		parameters["warriorId"] = warriorId;
		parameters["isDuplicate"] = isDuplicate;
		parameters["numWarriorsInArmy"] = numWarriorsInArmy;
		Analytics.SendEvent("warrior_summoned", parameters);
	}

	/// <summary>
	/// With no arguments, an empty dictionary is still created and sent, so the event goes out with
	/// no parameters rather than a null map.
	/// </summary>
	static public void video_reward_clicked()
    {
        if (!WAPriorities.Instance.ShouldSend("video_reward_clicked"))
            return;
		
		Dictionary<string, object> parameters = new Dictionary<string, object>();

   		Analytics.SendEvent("video_reward_clicked", parameters);
	}

	static public void	score_shared(object warriorId, object gameArea, object score, object numWarriorsInArmy)
    {
        if (!WAPriorities.Instance.ShouldSend("score_shared"))
            return;

		Dictionary<string, object> parameters = new Dictionary<string, object>();

		parameters["warriorId"] = warriorId;
        parameters["gameArea"] = gameArea;
		parameters["score"] = score;
		parameters["numWarriorsInArmy"] = numWarriorsInArmy;
		Analytics.SendEvent("score_shared", parameters);
	}

    /// <summary>
    /// url is sent as a plain parameter like the others; no encoding or checking happens here.
    /// </summary>
    static public void crosspromo_clicked(object destinationId, object url, object bannerId)
    {
        if (!WAPriorities.Instance.ShouldSend("crosspromo_clicked"))
            return;

        Dictionary<string, object> parameters = new Dictionary<string, object>();

        parameters["destinationId"] = destinationId;
        parameters["url"] = url;
        parameters["bannerId"] = bannerId;
        Analytics.SendEvent("crosspromo_clicked", parameters);
    }
	
    /// <summary>
    /// Follows the same pattern as the rest: a priority check, a one-key dictionary, and a send
    /// under the event's own name.
    /// </summary>
    static public void achievement_unlocked(object achievementId)
    {
        if (!WAPriorities.Instance.ShouldSend("achievement_unlocked"))
            return;

        Dictionary<string, object> parameters = new Dictionary<string, object>();

        parameters["achievementId"] = achievementId;
        Analytics.SendEvent("achievement_unlocked", parameters);
    }
}
