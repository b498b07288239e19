/*
 * Transitions to the previous screen key, then removes one stack entry when the screen that
 * CurrentScreen reports afterwards is in the breadcrumb trail.
 */
using UnityEngine;

/// <summary>
/// Switches to the previous screen.
/// </summary>
public class SwitchToPreviousScreen : EventReceiver
{
	public override void Trigger()
	{
		FrontendScreenController.Instance.DoTransition(FrontendScreenController.Instance.PreviousScreenKey);

        if (FrontendScreenController.Instance.CurrentScreen._IncludeInBreadcrumbTrail)
        {
            FrontendScreenController.Instance.RemoveScreenFromStack(1);
        }
	}
}
