using UnityEngine;

/// <summary>
/// Quits the application.
/// </summary>
public class QuitApplication : EventReceiver
{
	/// <summary>
	/// Called by the event system to close the app.
	/// </summary>
	public override void Trigger ()
    {
        Application.Quit();
	}
}
