// Stand-in for the platform's game services (Google Play Games / Game Center) reached through VoxelBusters'
// NPBinding (plain): sign-in always succeeds; scores, achievement progress and the screens are kept or printed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
	public class GameServices
	{
		/// <summary>The best score submitted per leaderboard id.</summary>
		Dictionary<string, long> _scores = new Dictionary<string, long>();
		/// <summary>The progress (percent) reported per achievement id.</summary>
		Dictionary<string, double> _progress = new Dictionary<string, double>();

		public bool LocalUserAuthenticated { get; private set; }

		public void Authenticate(Action<bool> onCompletion)
		{
			LocalUserAuthenticated = true;
			Engine.Report("[services] signed in");
			Done(onCompletion, true);
		}

		public void SignOut(Action onCompletion)
		{
			LocalUserAuthenticated = false;
			Engine.Report("[services] signed out");
			if (onCompletion != null)
			{
				onCompletion();
			}
		}

		/// <summary>Keeps the best score per leaderboard; fails while signed out.</summary>
		public void ReportScore(string leaderboardId, long score, Action<bool> onCompletion)
		{
			if (LocalUserAuthenticated)
			{
				long best;
				if (!_scores.TryGetValue(leaderboardId, out best) || score > best)
				{
					_scores[leaderboardId] = score;
				}
			}
			Done(onCompletion, LocalUserAuthenticated);
		}

		/// <summary>Keeps the latest progress per achievement; fails while signed out.</summary>
		public void ReportProgress(string achievementId, double percent, Action<bool> onCompletion)
		{
			if (LocalUserAuthenticated)
			{
				_progress[achievementId] = percent;
			}
			Done(onCompletion, LocalUserAuthenticated);
		}

		public void ResetAllAchievements(Action<bool> onCompletion)
		{
			_progress.Clear();
			Engine.Report("[services] achievements reset");
			Done(onCompletion, true);
		}

		public void ShowLeaderboardUI(Action onClose)
		{
			string text = "";
			foreach (KeyValuePair<string, long> entry in _scores)
			{
				text += " " + entry.Key + "=" + entry.Value;
			}
			Show("leaderboards:" + (text == "" ? " none" : text), onClose);
		}

		public void ShowAchievementsUI(Action onClose)
		{
			string text = "";
			foreach (KeyValuePair<string, double> entry in _progress)
			{
				text += " " + entry.Key + "=" + entry.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + "%";
			}
			Show("achievements:" + (text == "" ? " none" : text), onClose);
		}

		void Show(string screen, Action onClose)
		{
			Engine.Report("[services] " + (LocalUserAuthenticated ? screen : "sign-in required"));
			if (onClose != null)
			{
				onClose();
			}
		}

		static void Done(Action<bool> onCompletion, bool success)
		{
			if (onCompletion != null)
			{
				onCompletion(success);
			}
		}
	}
}
