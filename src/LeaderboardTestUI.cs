/*
 * Immediate-mode debug panel with buttons to sign in, open the platform leaderboards, submit a
 * typed score to the fixed ID "MainScore1", and share a fixed text.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using VoxelBusters.DesignPatterns;

public class LeaderboardTestUI : MonoBehaviour 
{
	public int _Score;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnGUI () 
	{
		if (GUILayout.Button ("Connect")) 
		{
			LazilyCreatedSceneSingleton< PlatformServiceConnection >.Instance.SignIn();
		}
		if (GUILayout.Button ("Show Leaderboard")) 
		{
			LazilyCreatedSceneSingleton< PlatformServiceConnection >.Instance.ViewLeaderboardsOnPlatform();
		}
		// A failed parse sets _Score to 0, so typing "12a" resets the field to 0 on the next
		// frame.
		int.TryParse( GUILayout.TextField( _Score.ToString() ), out _Score );
		
		if (GUILayout.Button ("Submit Score")) 
		{
			LazilyCreatedSceneSingleton< PlatformServiceConnection >.Instance.SubmitScore( _Score, "MainScore1" );
		}
		
		if (GUILayout.Button("Share"))
		{
			SingletonPattern< NPBinding >.Instance.Sharing.Share("This is a share", string.Empty, null, null, null);
		}
	}
}
