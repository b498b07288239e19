/*
 * Counts frames between StartTrackingPeriod and EndTrackingPeriod; each start resets the count to
 * zero, and destroying the object ends any open period.
 */
using UnityEngine;

public class FramerateAnalytics : SceneSingleton<FramerateAnalytics> 
{
	private bool _active = false;
	private int _numberOfFrames = 0;

	public void StartTrackingPeriod(string page)
	{
		_active = true;
		_numberOfFrames = 0;
	}

	public void EndTrackingPeriod()
	{
		_active = false;
	}

	void Update() 
	{
		if (_active)
			++_numberOfFrames;
	}

	protected override void OnDestroy() 
	{
		base.OnDestroy();

		if (_active)
			EndTrackingPeriod();
	}
}
