using UnityEngine;

public class LeaderboardController : SceneSingleton< LeaderboardController > 
{
	void Start () 
	{
		UpdateLeaderboardScores();
	}
	
	/// <summary>
	/// This is called when the player has just finished a level that could improve their leaderboard score
	/// </summary>
	public void UpdateLeaderboardScores()
	{
		//Track the best score and the best reaction time they've ever achieved

		if (SelfInstantiatingSingleton< PlayerProgress >.Instance.BestScore > 0)
		{
			SingletonAsset< LeaderboardData >.Instance.SubmitScoreToLeaderboard(SelfInstantiatingSingleton< PlayerProgress >.Instance.BestScore, "Victories");
		}

		if (SelfInstantiatingSingleton< PlayerProgress >.Instance.BestReaction > 0){
			// The reaction time is multiplied by 1000 and truncated to a long, so 0.2345 becomes
			// 234.
			SingletonAsset< LeaderboardData >.Instance.SubmitScoreToLeaderboard((long)(SelfInstantiatingSingleton< PlayerProgress >.Instance.BestReaction * 1000), "BestTime");
		}
	}
}
