/// <summary>
/// Drops the given number of back actions and breadcrumb screens, then goes back unless _Back is
/// cleared.
/// </summary>
public class BackButtonEvents : EventReceiver
{
	public int _RemoveLastActions;

	public int _RemoveBreadCrumbTrail;

	public bool _Back = true;

	public override void Trigger()
	{
		SceneSingleton<BackButton>.Instance.RemoveLastAction(this._RemoveLastActions);
		SceneSingleton<FrontendScreenController>.Instance.RemoveScreenFromStack(this._RemoveBreadCrumbTrail);
		if (this._Back)
		{
			SceneSingleton<BackButton>.Instance.Back();
		}
	}
}
