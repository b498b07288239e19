/*
 * Scene-wide input hub combining press edges, pointer position and accelerometer shake detection.
 * OnPress derives one-frame down and up edges that LateUpdate clears, while DeviceShake compares
 * averaged acceleration against a low-pass value seeded in Start. Awake registers this object as
 * UICamera.fallThrough and OnDestroy clears it.
 */
using UnityEngine;

public class GenericInput : LazilyCreatedSceneSingleton<GenericInput> {
	float _shakeDetectionTimer;
	bool _isShaking;
	
	public float _AccelerometerUpdateInterval = 1.0f / 60.0f;
	public float _LowPassKernelWidthInSeconds = 1.0f;
	
	public float _ShakeDetectionThreshold = 4f;
	public float _ShakeDetectionInterval = 0.15f;
	
	Vector3 _lowPassValue = Vector3.zero;
	
	float LowPassFilterFactor {
		get { return _AccelerometerUpdateInterval / _LowPassKernelWidthInSeconds; }
	}
	
	/// <summary>
	/// Time-weighted mean of this frame's accelerometer events; samples x=1 over 0.01 s and x=3
	/// over 0.03 s give (0.01+0.09)/0.04 = 2.5, and with no events it returns zero.
	/// </summary>
	Vector3 InputAcceleration {
		get {
			float deltaTimeTotal = 0f;
			Vector3 res = Vector3.zero;
			foreach (AccelerationEvent accelerationEvent in Input.accelerationEvents) {
				res += accelerationEvent.acceleration * accelerationEvent.deltaTime;
				deltaTimeTotal += accelerationEvent.deltaTime;
			}

			if(deltaTimeTotal > 0f)
				res = new Vector3 (res.x * 1.0f/deltaTimeTotal, res.y * 1.0f/deltaTimeTotal, res.z * 1.0f/deltaTimeTotal);

			return res;
		}
	}

	bool _pressed;
	bool _down;
	bool _up;
	
	bool Down {
		get { return _down; }
	}
	
	bool Up {
		get { return _up; }
	}
	
	bool Pressed {
		get { return _pressed; }
	}
	
	public Vector3 _position;
	public Vector3 Position {
		get { return _position; }
	}

	void Awake() {
		UICamera.fallThrough = gameObject;
	}
	
	void Start () {
		_lowPassValue = InputAcceleration;
	}
	
	void FixedUpdate () {
		if(Input.GetKeyDown(KeyCode.Space)) {
			Debug.Log("Space");
			_down = true;
		}
	}
	
	void LateUpdate() {
		_down 	= false;
		_up = false;
	}
	
	protected override void OnDestroy() {
		base.OnDestroy();
		UICamera.fallThrough = null;
	}
	
	/// <summary>
	/// Edges come from comparing the old and new press state, so a repeated true or false sets
	/// neither.
	/// </summary>
	void OnPress(bool pressed) {
        _down 	= !_pressed && pressed;
        _up 	= _pressed && !pressed;
		
        _pressed = pressed;
		_position = UICamera.lastTouchPosition;
    }

	public bool GenericInputDown() {
		return Down;
	}
	
	public bool GenericInputUp() {
		return Up;
	}
	
	public bool GenericInputPressed() {
		return Pressed;
	}
	
	public void ResetGenericInput() {
		_pressed = false;
		
		_down = false;
		_up = false;
		
		_lowPassValue = Vector3.zero;
		_shakeDetectionTimer = 0f;
		_isShaking = false;
	}
	
	/// <summary>
	/// Reads platform input directly rather than the UICamera position kept in Position: the first
	/// touch if any, else the mouse.
	/// </summary>
	public Vector2 GenericInputPosition() {
		//First touch!
		if(Input.touchCount > 0) {
			return Input.touches[0].position;
		}
		return Input.mousePosition;
	}
	
	public Ray GenericInputScreenRay() {
		return GenericInputScreenRay(Camera.main);
	}
	
	public Ray GenericInputScreenRay(Camera camera) {
		return camera.ScreenPointToRay(GenericInputPosition());
	}
	
	/// <summary>
	/// Returns true only on the call where the deviation from the low-pass value first reaches the
	/// threshold (4 squared, so magnitude 2); while shaking, the timer adds Time.deltaTime and
	/// after 0.15 s clears _isShaking so a continuing shake reports again. Call it once per frame,
	/// since filter and timer advance per call.
	/// </summary>
	public bool DeviceShake() {
		Vector3 potentialShake = InputAcceleration;
		
		_lowPassValue = Vector3.Lerp(_lowPassValue, potentialShake, LowPassFilterFactor);
		Vector3 shakeVector = potentialShake - _lowPassValue; 
		
		if(shakeVector.sqrMagnitude >= _ShakeDetectionThreshold) {
			if(!_isShaking) {
				_isShaking = true;
				_shakeDetectionTimer = 0;
				return true;
			}
		} else {
			_isShaking = false;
		}
		
		if(_isShaking) {
			_shakeDetectionTimer += Time.deltaTime;
 
            if(_shakeDetectionTimer > _ShakeDetectionInterval) {
				_shakeDetectionTimer=0;
 				_isShaking=false;
			}
		}
		
		return false;
	}
}
