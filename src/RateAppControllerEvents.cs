using UnityEngine;

/// <summary>
/// Forwards an event to the rate app controller.
/// </summary>
public class RateAppControllerEvents : EventReceiver
{
	/// <summary>
	/// Dismiss sets the never-again flag.
	/// </summary>
	public enum EventType
	{
		RateApp,
        Dismiss,
	}
	
	public EventType _EventType;
	
	public override void Trigger ()
	{
		switch (_EventType)
		{
            case EventType.RateApp: 
                RateAppController.Instance.RateApp(); 
                break;
            case EventType.Dismiss: 
                RateAppController.Instance.NeverAgain(); 
                break;
        }
	}
}
