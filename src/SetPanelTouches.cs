/*
 * Sets the panel's mTouchEnabled flag to _Enabled, but only when a panel is assigned.
 */
using UnityEngine;

public class SetPanelTouches : EventReceiver 
{
	public UIPanel _Panel;
	
	public bool _Enabled = true;
	
	public override void Trigger()
	{
		if(_Panel != null)
		{
			_Panel.mTouchEnabled = _Enabled;
		}
	}
}
