/*
 * Maps game-side leaderboard names to platform leaderboard IDs and submits scores through the
 * shared platform connection, always using the Play Services ID.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeaderboardData : SingletonAsset< LeaderboardData > 
{
	public Leaderboard[]	_Leaderboards;
	
	Dictionary< string, Leaderboard >	_leaderboardLookup;

	Dictionary< string, Leaderboard > LeaderboardLookup {
		get {
			// The dictionary is built once on first use; a duplicate name keeps the later entry,
			// and later edits to _Leaderboards are not picked up.
			if (_leaderboardLookup == null) 
			{
				_leaderboardLookup = new Dictionary< string, Leaderboard >();
				for (int i = 0; i < _Leaderboards.Length; i++)
				{
					_leaderboardLookup[ _Leaderboards[i]._LeaderboardName ] = _Leaderboards[i];
				}
			}
			return _leaderboardLookup;
		}
	}
	
	
	[System.Serializable]
	public class Leaderboard
	{
		public string _LeaderboardName;
		public string _GameCenterID;
		public string _PlayServicesID;
	}
	
	
	public void SubmitScoreToLeaderboard( long score, string leaderboard )
	{
		string platformLeaderboardID = string.Empty;
			// An unknown leaderboard name throws KeyNotFoundException before any score is
			// submitted.
			platformLeaderboardID = LeaderboardLookup[ leaderboard ]._PlayServicesID;
		
		LazilyCreatedSceneSingleton< PlatformServiceConnection >.Instance.SubmitScore( score, platformLeaderboardID );
	}
}
