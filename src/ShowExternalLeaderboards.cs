/*
 * When triggered, either moves to the game service choice screen or opens platform leaderboards
 * directly, depending on _ShowChoiceOnAndroid.
 */
using UnityEngine;

public class ShowExternalLeaderboards : EventReceiver 
{
	public bool	_ShowChoiceOnAndroid;

	public override void Trigger()
	{
		if (_ShowChoiceOnAndroid)
		{
			SceneSingleton< FrontendScreenController >.Instance.DoTransition( "GameServiceChoice" );
		}
		else
		{
			LazilyCreatedSceneSingleton< PlatformServiceConnection >.Instance.ViewLeaderboardsOnPlatform();
		}
	}
}
