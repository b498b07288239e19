/*
 * When triggered, asks the shared platform service connection to sign in.
 */
using UnityEngine;

public class ConnectToGameCenter : EventReceiver 
{
	public override void Trigger()
	{
		LazilyCreatedSceneSingleton< PlatformServiceConnection >.Instance.SignIn();
	}
}
