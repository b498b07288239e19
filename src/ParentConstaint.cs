/*
 * Keeps this object's transform at the mean of a set of targets in edit and play mode, taken from
 * _TargetGameObjects or the CommonObject list as _useTargetGameObjects chooses. Each LateUpdate
 * writes only the enabled position, rotation and scale axes, keeping current values on the rest,
 * and can reproject the position from one camera's view onto another's near plane.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParentConstaint : MonoBehaviour
{
	[SerializeField]
	public CommonObject[] _TargetObjects = new CommonObject[0];
	
	public bool _TranslateX = true;
	public bool _TranslateY = true;
	public bool _TranslateZ = true;
	
	public bool _RotationX = true;
	public bool _RotationY = true;
	public bool _RotationZ = true;
	

	public bool _useTargetGameObjects = false;
	public GameObject[] _TargetGameObjects;
	
	public bool _ScaleX = false;
	public bool _ScaleY = false;
	public bool _ScaleZ = false;
	
	public bool _ProjectBetweenCameras = false;
	public Camera _SourceCamera;
	public Camera _TargetCamera;
    private Transform _cachedTransform;

    private Vector3 _preScale = Vector3.one;
    private Vector3 _prePosition = Vector3.zero;
	private Transform[] _cachedTargetTransforms = new Transform[0];

	private float _averageMultiplier = 1.0f;
	
    /// <summary>
    /// Caches target transforms and the averaging factor, e.g. 0.25 for four targets; a zero count
    /// is handled by LateUpdate returning early.
    /// </summary>
    void Start()
    {
		if(_useTargetGameObjects) {
			_cachedTargetTransforms = new Transform[_TargetGameObjects.Length];
			for(int i = 0; i < _cachedTargetTransforms.Length; i++) {
				_cachedTargetTransforms[i] = _TargetGameObjects[i].transform;
			}
		} else {
			_cachedTargetTransforms = new Transform[_TargetObjects.Length];
			for(int i = 0; i < _cachedTargetTransforms.Length; i++) {
				_cachedTargetTransforms[i] = _TargetObjects[i].gameObject.transform;
			}
		}
	
        _cachedTransform = transform;
        _preScale = _cachedTransform.localScale;
        _prePosition = _cachedTransform.position;
		
		_averageMultiplier = 1.0f / _cachedTargetTransforms.Length;
    }

    void LateUpdate()
    {
		// An empty or null target list stops here, before element 0 or the averaging factor is
		// used.
		if(_useTargetGameObjects) {
		 	if(_TargetGameObjects == null || _TargetGameObjects.Length == 0) {
				return;
			}
		} else {
			if(_TargetObjects == null || _TargetObjects.Length == 0) {
				return;
			}
		}

		// Outside play mode the cache is rebuilt each frame so inspector edits to the lists take
		// effect immediately.
		if(!Application.isPlaying) {
			if(_useTargetGameObjects) {
				if(_cachedTargetTransforms.Length != _TargetGameObjects.Length) {
					_cachedTargetTransforms = new Transform[_TargetGameObjects.Length];
				}
				for(int i = 0; i < _cachedTargetTransforms.Length; i++) {
					_cachedTargetTransforms[i] = _TargetGameObjects[i].transform;
				}
			} else {
				if(_cachedTargetTransforms.Length != _TargetObjects.Length) {
					_cachedTargetTransforms = new Transform[_TargetObjects.Length];
				}
				for(int i = 0; i < _cachedTargetTransforms.Length; i++) {
					_cachedTargetTransforms[i] = _TargetObjects[i].gameObject.transform;
				}
			}
			
			_cachedTransform = transform;
			_averageMultiplier = 1.0f / _cachedTargetTransforms.Length;
		}
		
		if(_TranslateX || _TranslateY || _TranslateZ) {
			// Current position is kept for disabled axes; targets at (0,0,0) and (2,4,0) with Y
			// off and current y=1 give (1,1,0).
			_prePosition = _cachedTransform.position;
			Vector3 pos = _cachedTargetTransforms[0].position;
			for(int i = 1; i < _cachedTargetTransforms.Length; i++) {
				pos += _cachedTargetTransforms[i].position;
			}
			
			pos *= _averageMultiplier;
			pos.x = _TranslateX ? pos.x : _prePosition.x;
			pos.y = _TranslateY ? pos.y : _prePosition.y;
			pos.z = _TranslateZ ? pos.z : _prePosition.z;
	
			//Project pos between cameras
			if(_ProjectBetweenCameras) {
				// Maps the point into the source camera's viewport, casts the target camera's ray
				// through the same viewport point and places it where that ray meets the plane at
				// the target's near clip distance.
				Plane plane = new Plane(_TargetCamera.transform.forward,_TargetCamera.transform.position + _TargetCamera.transform.forward * _TargetCamera.nearClipPlane);
				
				
				Ray ray = _TargetCamera.ViewportPointToRay(_SourceCamera.WorldToViewportPoint(pos));
				float dist;
				plane.Raycast(ray,out dist);
				
				Debug.Log(dist);
				pos = ray.GetPoint(dist);
			}
			
			_cachedTransform.position = pos;
		}
		if(_RotationX || _RotationY || _RotationZ) {

			// Running average: weight 1/(i+1) gives the second target 1/2 and the third 1/3,
			// approximating an equal share for each.
			Quaternion t = _cachedTargetTransforms[0].rotation;
			for(int i = 1; i < _cachedTargetTransforms.Length; i++) {
				t = Quaternion.Lerp(t,_cachedTargetTransforms[i].rotation,1.0f / (i + 1));
			}
			
			// Euler path only when some axis is off, so those axes keep their current angle;
			// otherwise the quaternion is assigned whole.
			if(!_RotationX || !_RotationY || !_RotationZ) {
				Vector3 euler = t.eulerAngles;
				euler.x = _RotationX ? euler.x : _cachedTransform.eulerAngles.x;
				euler.y = _RotationY ? euler.y : _cachedTransform.eulerAngles.y;
				euler.z = _RotationZ ? euler.z : _cachedTransform.eulerAngles.z;
				
				_cachedTransform.eulerAngles = euler;
			} else {
				_cachedTransform.rotation = t;
			}
		
		}
		if(_ScaleX || _ScaleY || _ScaleZ) {
			// Averages world lossyScale the same way as position, keeping current local scale on
			// disabled axes.
			_preScale = _cachedTransform.localScale;
			Vector3 scale = _cachedTargetTransforms[0].lossyScale;
			for(int i = 1; i < _cachedTargetTransforms.Length; i++) {
				scale += _cachedTargetTransforms[i].lossyScale;
			}
			scale *= _averageMultiplier;
			scale.x = _ScaleX ? scale.x : _preScale.x;
			scale.y = _ScaleY ? scale.y : _preScale.y;
			scale.z = _ScaleZ ? scale.z : _preScale.z;
	
			_cachedTransform.localScale = scale;
		}
    }
	
}
