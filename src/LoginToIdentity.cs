/// <summary>
/// Pre-warms the deferred callback manager, then logs in if needed and downloads config.
/// </summary>
public class LoginToIdentity : EventReceiver
{
	public override void Trigger()
	{
		LazilyCreatedSceneSingleton<DefferredCallbackManager>.PreWarm();
		ConfigDiffManager.Instance.LoginIfNeededAndDownloadConfig();
	}
}
