using System;
using UnityEngine;
using VoxelBusters.DesignPatterns;
using VoxelBusters.NativePlugins;

/// <summary>
/// The platform's game services (sign-in, leaderboards, achievements), used through
/// LazilyCreatedSceneSingleton.
/// </summary>
public class PlatformServiceConnection : MonoBehaviour
{
	private GameServices Services
	{
		get { return SingletonPattern<NPBinding>.Instance.GameServices; }
	}

	public bool isConnected
	{
		get { return Services.LocalUserAuthenticated; }
	}

	/// <summary>
	/// onComplete is called after the attempt whatever its result; read isConnected for it.
	/// </summary>
	public void SignIn(Action onComplete = null)
	{
		Services.Authenticate(delegate(bool success)
		{
			if (onComplete != null)
			{
				onComplete();
			}
		});
	}

	public void Signout()
	{
		Services.SignOut(null);
	}

	public void SubmitScore(long score, string leaderboardId)
	{
		Services.ReportScore(leaderboardId, score, null);
	}

	/// <summary>
	/// progress is a percentage, 0 to 100.
	/// </summary>
	public void ReportProgress(string achievementId, double progress)
	{
		Services.ReportProgress(achievementId, progress, null);
	}

	public void ViewLeaderboardsOnPlatform()
	{
		Services.ShowLeaderboardUI(null);
	}

	public void ViewAchievementsOnPlatform()
	{
		Services.ShowAchievementsUI(null);
	}

	public void ResetAllAchievements()
	{
		Services.ResetAllAchievements(null);
	}
}
