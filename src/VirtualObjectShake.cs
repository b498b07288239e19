/*
 * Shakes an object named by a virtual target key. Its transform is resolved from the scene's
 * virtual target list on first use and then cached.
 */
using UnityEngine;

public class VirtualObjectShake : ObjectShake 
{
	[VirtualTargetAttribute]
    public string _VirtualTarget;
    
    Transform _targetObject;
    
    protected override Transform TargetObject 
    { 
	    get
	    {   
	        // The implicit Unity bool check also treats a destroyed transform as missing, so the
	        // target is looked up again.
	        if(!_targetObject)
	        {
	            _targetObject = SceneSingleton<TL_VirtualTargetList>.Instance.GetObject(_VirtualTarget).transform;
	        }
	
	        return _targetObject;
	    }
    }
}
