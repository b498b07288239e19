/*
 * An abstract base for components set up from a WarriorVisuals; ReleaseResources does nothing
 * unless overridden.
 */
using UnityEngine;

public abstract class WarriorDisplayItem : MonoBehaviour
{
    public abstract void InitialiseForWarrior( WarriorVisuals warrior );

	public virtual void ReleaseResources()
	{
		
	}
}
