/*
 * Scene singleton that sets up its warrior grid once on Awake and refreshes it on request.
 */
using UnityEngine;

public class ArmyOverviewScreen : SceneSingleton<ArmyOverviewScreen>
{
	public ArmyOverviewGrid _Grid;

	protected override void Awake()
	{
		base.Awake();
		this._Grid.Initialise();
	}

	public void Refresh()
	{
		this._Grid.Refresh();
	}
}
