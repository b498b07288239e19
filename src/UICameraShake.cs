/*
 * Shakes the first enabled, active UI camera that carries a UICameraShakeTarget, retrying the
 * search each Update until one is found. A trigger starts a shake lasting duration. A timer of
 * 1/frequency splits the shake into half-swings, each moving linearly between rest and the current
 * amplitude, alternating direction. The falloff curve shrinks the amplitude as the remaining time
 * drops. The offset is applied along the camera's own axes around the position recorded when the
 * camera was found.
 */
using UnityEngine;

public class UICameraShake : EventReceiver
{
    // suggested range is 10 to 25
    public float frequency = 7;
	
	// suggested range is 0.6 to 1.2
    public Vector3 amplitude = Vector3.up;
	
	// suggested range is 0.4 to 1.0
    public float duration = 0.4f;
    public AnimationCurve falloff = AnimationCurve.Linear(0, 0, 1, 1);
    /// <summary>
    /// Shake time left. Trigger sets it to duration, and the shake ends once it drops below zero.
    /// </summary>
    private float fallOffTimer = 0.0f;
    /// <summary>
    /// Counts down one half-swing of 1/frequency; for example, a frequency of 7 gives about 0.143.
    /// </summary>
    private float timer = 0.0f;
    private bool shakeActive = false;
	/// <summary>
	/// Chooses the direction of the next half-swing: rest toward amplitude, or amplitude toward
	/// rest.
	/// </summary>
	private bool flipFlop = false;
    private Vector3 startPosition = Vector3.zero;
    private Vector3 endPosition = Vector3.zero;
	
	public bool ignoreSlowMo = false;
	
	UICamera _mainUICamera=null;
	Transform _cameraTransform=null;
	/// <summary>
	/// Position captured when the camera was found. Every shake offset is added to it, and the
	/// camera returns to it when the shake ends.
	/// </summary>
	Vector3 _cameraPosition = Vector3.zero;

    void Start()
    {
        timer = 1 / frequency;
        endPosition = amplitude;
		
		// Find the main camera for this shake
		FindShakeCamera();
    }
	
	void FindShakeCamera()
	{
		foreach(UICamera mainUICamera in UICamera.allCameras)
		{
			// Null, disabled and inactive cameras are passed over, so the first usable tagged
			// camera wins.
			if(mainUICamera == null || !mainUICamera.enabled || !mainUICamera.gameObject.activeInHierarchy)
			{
				// Disabled/null camera, skip
			}
			else
			{
				UICameraShakeTarget shakeTarget = mainUICamera.GetComponent<UICameraShakeTarget>();
				if(shakeTarget != null)
				{
					_mainUICamera = mainUICamera;
					_cameraTransform = _mainUICamera.gameObject.transform;
					_cameraPosition = _cameraTransform.position;
					break;
				}
			}
		}
	}
    
    void Update()
	{
		if(_mainUICamera==null)
		{
			FindShakeCamera();
			
			if(_mainUICamera==null)
			{
				return;	
			}
		}
		
        if (shakeActive)
        {
			// At timeScale 0 both timers freeze, so a paused shake continues where it stopped.
			if( Time.timeScale > 0)
			{
	            if (ignoreSlowMo)
	            {
	                // Dividing by timeScale converts scaled delta back to real time. For example,
	                // 0.01 at timeScale 0.5 counts as 0.02.
	                fallOffTimer -= (Time.deltaTime / Time.timeScale);
	                timer -= (Time.deltaTime / Time.timeScale);
	            }
	            else
	            {
	                fallOffTimer -= Time.deltaTime;
	                timer -= Time.deltaTime;
	            }
			}
			
            if (timer < 0)
            {
				if(flipFlop)
				{
					startPosition = Vector3.zero;
					endPosition = GetCurrentAmplitude();
				}
				else
				{
					startPosition = GetCurrentAmplitude();
					endPosition = Vector3.zero;
				}
				
				flipFlop = !flipFlop;
				
                timer = 1 / frequency;
            }
            // ptc runs from 1 down to 0 within each half-swing, so Lerp moves pos from endPosition
            // back to startPosition. Each half-swing therefore ends where the next one begins.
            float ptc = timer / (1 / frequency);
            Vector3 pos = Vector3.Lerp(startPosition, endPosition, ptc);
			
            // When the falloff time runs out, the shake stops and pos is zeroed, putting the
            // camera back at its captured position.
            if (fallOffTimer < 0)
            {
                shakeActive = false;
				pos = Vector3.zero;
            }
            
			// Don't shake if the game is paused
			if(Time.timeScale <= 0)
			{
				pos = Vector3.zero;
			}
			
			// The offset is built in the camera's local axes: amplitude x moves it along right, y
			// along up and z along forward.
			Vector3 offset = Vector3.zero;
            offset += _cameraTransform.forward * pos.z;
            offset += _cameraTransform.right * pos.x;
            offset += _cameraTransform.up * pos.y;
			
			offset += _cameraPosition;
			
            _cameraTransform.position = offset;
        }
	}

    public override void Trigger()
    {
        // Retriggering during a shake restarts the falloff but keeps the current swing timer and
        // direction.
        fallOffTimer = duration;
        shakeActive = true;
    }

    Vector3 GetCurrentAmplitude()
    {

        // 1 at the start of the shake and zero at the end; with the default linear curve the
        // amplitude decays over the duration.
        float ptc = fallOffTimer / duration;
        // For example, with duration 0.4 and 0.1 left, ptc is 0.25, and the default linear curve
        // scales the amplitude by 0.25.
        return falloff.Evaluate(ptc) * amplitude;
    }
}
