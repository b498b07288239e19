/*
 * Trigger first drops _RemoveFromStack entries from the frontend screen stack, default none, and
 * only then transitions to the target screen key.
 */
using UnityEngine;

/// <summary>
/// Switches to a different screen.
/// </summary>
public class SwitchScreen : EventReceiver
{
    public int _RemoveFromStack = 0;

	[FrontendScreenKey( "Target Screen" )]
	public string _targetScreenKey = string.Empty;
	
	public override void Trigger ()
	{
        FrontendScreenController.Instance.RemoveScreenFromStack(_RemoveFromStack);
        FrontendScreenController.Instance.DoTransition( _targetScreenKey );
	}
}
