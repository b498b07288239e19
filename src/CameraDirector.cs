using UnityEngine;

/// <summary>
/// Switches between the scene's cameras, known by their object's name. Only the current camera is
/// enabled. A smooth switch moves the new camera from where the old one was to its own place over
/// the blend time; shake offsets are added on top of the current camera's place every frame.
/// </summary>
public class CameraDirector : MonoBehaviour
{
	public static CameraDirector instance;

	/// <summary>
	/// The first camera is the current one at start.
	/// </summary>
	public Camera[] _Cameras = new Camera[0];

	// Each camera's own place, taken at start.
	private Vector3[] _homePositions;
	private Quaternion[] _homeRotations;
	private int _current = -1;

	private Vector3 _blendFromPosition;
	private Quaternion _blendFromRotation;
	private float _blendTime;
	private float _blendTimer;

	private Vector3 _localOffset = Vector3.zero;
	private Vector3 _rotationOffset = Vector3.zero;

	void Awake()
	{
		instance = this;

		_homePositions = new Vector3[_Cameras.Length];
		_homeRotations = new Quaternion[_Cameras.Length];
		for (int i = 0; i < _Cameras.Length; i++)
		{
			_homePositions[i] = _Cameras[i].transform.position;
			_homeRotations[i] = _Cameras[i].transform.rotation;
			_Cameras[i].enabled = i == 0;
		}

		if (_Cameras.Length > 0)
		{
			_current = 0;
		}
	}

	public void ApplyCameraLocalOffset(Vector3 offset)
	{
		_localOffset = offset;
	}

	public void ApplyCameraRotationOffset(Vector3 offset)
	{
		_rotationOffset = offset;
	}

	public void CutToCamera(string cameraName)
	{
		SwitchTo(cameraName);
		_blendTime = 0f;
	}

	public void SmoothToCamera(string cameraName, float blendTime)
	{
		if (_current < 0)
		{
			CutToCamera(cameraName);
			return;
		}

		_blendFromPosition = _Cameras[_current].transform.position;
		_blendFromRotation = _Cameras[_current].transform.rotation;
		SwitchTo(cameraName);
		_blendTime = blendTime;
		_blendTimer = 0f;
	}

	void SwitchTo(string cameraName)
	{
		for (int i = 0; i < _Cameras.Length; i++)
		{
			if (_Cameras[i].gameObject.name == cameraName)
			{
				if (_current >= 0)
				{
					// The old camera goes back to its own place, without the shake.
					_Cameras[_current].transform.position = _homePositions[_current];
					_Cameras[_current].transform.rotation = _homeRotations[_current];
					_Cameras[_current].enabled = false;
				}
				_current = i;
				_Cameras[i].enabled = true;
				return;
			}
		}
	}

	void LateUpdate()
	{
		if (_current < 0)
		{
			return;
		}

		Vector3 position = _homePositions[_current];
		Quaternion rotation = _homeRotations[_current];
		if (_blendTimer < _blendTime)
		{
			_blendTimer += Time.deltaTime;
			float blend = Mathf.Clamp01(_blendTimer / _blendTime);
			position = Vector3.Lerp(_blendFromPosition, position, blend);
			rotation = Quaternion.Lerp(_blendFromRotation, rotation, blend);
		}

		Transform cameraTransform = _Cameras[_current].transform;
		cameraTransform.position = position + rotation * _localOffset;
		cameraTransform.rotation = rotation;
		cameraTransform.eulerAngles = cameraTransform.eulerAngles + _rotationOffset;
	}
}
