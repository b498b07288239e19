/*
 * Moves the target to a fixed position relative to its parent on trigger.
 */
using UnityEngine;

public class SetPositionEvent : EventReceiver
{
	public Vector3 _Position;
	public Transform _Target;
    
	public override void Trigger()
	{
        _Target.localPosition = _Position;
	}
}
