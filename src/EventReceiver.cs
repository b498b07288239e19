/*
 * Unity components that each react to a Trigger call with one action: changing Fabric mixer
 * presets or sequences, shaking the camera or an object, restarting or clearing particles, loading
 * levels, destroying or hiding objects, and driving Timeline playback. Each one derives from
 * EventReceiver and overrides Trigger; GenericEventReceiver instead passes a stored index to a
 * GenericEventHandler. The two shake receivers keep their timer state per instance. Trigger starts
 * the shake and Update advances it, alternating legs of 1/frequency seconds between rest and an
 * offset scaled by a falloff curve.
 */
using UnityEngine;
using System.Collections;
using System;

public class ChangeDynamicMixerPreset : EventReceiver
{
    public string presetName;
    public AddRemove mode;
    public enum AddRemove
    {
        Add,
        Remove,
        Switch
    }

    public override void Trigger()
    {
        // Returns early when the mixer lookup converts to false, so a missing mixer is skipped
        // rather than dereferenced. Each case branch looks the mixer up again.
        if (!Fabric.GetDynamicMixer.Instance())
        {
            return;
        }
        switch (mode)
        {
            case AddRemove.Add:
                Fabric.GetDynamicMixer.Instance().AddPreset(presetName);
                break;
            case AddRemove.Remove:
                Fabric.GetDynamicMixer.Instance().RemovePreset(presetName);
                break;
            case AddRemove.Switch:
                Fabric.GetDynamicMixer.Instance().SwitchPreset(presetName);
                break;
        }
    }
}

    /// <summary>
    /// Common base for the receivers below; Trigger is its only member and carries out the action
    /// once per call.
    /// </summary>
    public abstract class EventReceiver : MonoBehaviour
    {
        public abstract void Trigger();
    }

    /// <summary>
    /// GenericEventReceiver calls TriggerGenericEvent with its stored index; GetEnumType returns
    /// whatever Type a subclass defines.
    /// </summary>
    public abstract class GenericEventHandler : MonoBehaviour
    {
        public abstract Type GetEnumType();
        public abstract void TriggerGenericEvent( int zEventIndex );
    }
    
    public class AdvanceFabricSequence : EventReceiver
    {
        /// <summary>
        /// Trigger posts this Fabric event name with the AdvanceSequence action.
        /// </summary>
        [FabricEvent]
        public string eventString;

        public override void Trigger()
        {
            Fabric.EventManager.Instance.PostEvent(eventString, Fabric.EventAction.AdvanceSequence);
        }
    }

    public class ApplyForce : EventReceiver
    {
        public Vector3 force;
        public float multiplier = 1.0f;

        public override void Trigger()
        {
        }
    }

    public class CallFunction : EventReceiver
    {
        public GameObject targetObject;
        public string functionName;

        public override void Trigger()
        {
            // With Unity's default options, SendMessage logs an error when no component on
            // targetObject has a method named functionName. A null targetObject throws.
            targetObject.SendMessage(functionName);
        }
    }

    /// <summary>
    /// Shakes the camera by pushing offsets through CameraDirector rather than moving a transform.
    /// Legs alternate between rest and a randomly scaled target.
    /// </summary>
    public class CameraShake : EventReceiver
    {
        /// <summary>
        /// Seconds left in the shake. Trigger sets it to duration, and the shake ends once it drops
        /// below zero.
        /// </summary>
        private float fallOffTimer = 0;
        /// <summary>
        /// Seconds left in the current leg; it is reset to 1/frequency when it passes zero, so at
        /// frequency 7 each leg lasts about 0.143 s.
        /// </summary>
        private float timer = 0;
        private bool shakeActive = false;
        /// <summary>
        /// Starts false, so on a fresh component the first completed leg runs from endPosition
        /// (initially zero) to zero and produces no movement.
        /// </summary>
        private bool flipFlop = false;
        public bool ignoreSlowMo;

        public float frequency = 7;
        public Vector3 amplitude = Vector3.up;
        public Vector3 rotationalAmplitude = Vector3.zero;
        public float duration = 0.4f;
        public AnimationCurve falloff = AnimationCurve.Linear(0, 0, 1, 1);
        /// <summary>
        /// Each axis of the amplitude is multiplied by a random factor in this range, so the
        /// defaults allow offsets in either direction along each axis.
        /// </summary>
        public float minRandom = -1.0f;
        public float maxRandom = 1.0f;
        private Vector3 startPosition = Vector3.zero;
        private Vector3 endPosition = new Vector3();
        private Vector3 startRotation = Vector3.zero;
        private Vector3 endRotation = new Vector3();


        void Start()
        {
            timer = 1.0f / frequency;
        }

        void Update()
        {
            if (shakeActive)
            {
                // Dividing by timeScale recovers unscaled seconds: at timeScale 0.5 and deltaTime
                // 0.01 both timers drop by 0.02. At timeScale 0 the timers are frozen instead of
                // dividing by zero.
                if (ignoreSlowMo)
                {
                    if (Time.timeScale > 0)
                    {
                        fallOffTimer -= Time.deltaTime / Time.timeScale;
                        timer -= Time.deltaTime / Time.timeScale;
                    }
                }
                else
                {
                    fallOffTimer -= Time.deltaTime;
                    timer -= Time.deltaTime;
                }

                if (timer < 0.0f)
                {
                    // True starts an outward leg from rest to a fresh random target. False returns
                    // from the previous target back to rest, so the camera never jumps between
                    // legs.
                    if (flipFlop)
                    {
                        startPosition = Vector3.zero;
                        startRotation = Vector3.zero;
                        endPosition = GetTargetPosition();					
                        endRotation = GetTargetRotation();
                    }
                    else
                    {
                        startPosition = endPosition;
                        startRotation = endRotation;
                        endPosition = Vector3.zero;
                        endRotation = Vector3.zero;
                    }
                    flipFlop = !flipFlop;
                    timer = 1.0f / frequency;
                }

                // Fraction of the leg done: 0 at the leg start, rising to 1 at its end.
                float lerp = 1.0f - timer / (1.0f / frequency);
                Vector3 cameraPosition = Vector3.Lerp(startPosition, endPosition, lerp);
                Vector3 cameraRotation = Vector3.Lerp(startRotation, endRotation, lerp);

                // CameraDirector.instance is used without a null check on every frame while the
                // shake runs.
                CameraDirector.instance.ApplyCameraLocalOffset(cameraPosition);
                CameraDirector.instance.ApplyCameraRotationOffset(cameraRotation);

                // Once the shake time runs out, both offsets are reset to zero, so the camera
                // returns to rest even partway through a leg.
                if (fallOffTimer < 0)
                {
                    shakeActive = false;
                    CameraDirector.instance.ApplyCameraLocalOffset(Vector3.zero);
                    CameraDirector.instance.ApplyCameraRotationOffset(Vector3.zero);
                }
            }
        }

        /// <summary>
        /// Retriggering restarts the shake duration but leaves timer and flipFlop running, so the
        /// current leg carries on.
        /// </summary>
        public override void Trigger()
        {
            fallOffTimer = duration;
            shakeActive = true;
        }

        /// <summary>
        /// Scales the amplitude by random per-axis factors, then by the falloff curve at the
        /// elapsed fraction of the shake. With duration 0.4 and 0.1 s left, the curve is read at
        /// 0.75, which the default linear curve returns unchanged, so later legs swing wider.
        /// </summary>
        Vector3 GetTargetPosition()
        {
            Vector3 amplitude = this.amplitude;
            amplitude.x *= UnityEngine.Random.Range(minRandom, maxRandom);
            amplitude.y *= UnityEngine.Random.Range(minRandom, maxRandom);
            amplitude.z *= UnityEngine.Random.Range(minRandom, maxRandom);
            return falloff.Evaluate((duration - fallOffTimer) / duration) * amplitude;
        }

        /// <summary>
        /// Applies the same scaling to rotationalAmplitude; with its default of zero, no rotation
        /// offset is produced.
        /// </summary>
        Vector3 GetTargetRotation()
        {
            Vector3 amplitude = this.rotationalAmplitude;
            amplitude.x *= UnityEngine.Random.Range(minRandom, maxRandom);
            amplitude.y *= UnityEngine.Random.Range(minRandom, maxRandom);
            amplitude.z *= UnityEngine.Random.Range(minRandom, maxRandom);
            return falloff.Evaluate((duration - fallOffTimer) / duration) * amplitude;
        }

    }

    public class ClearParticles : EventReceiver
    {
        public ParticleSystem particleEmitter;

        public override void Trigger()
        {
            // Passing true also clears particles in child particle systems.
            particleEmitter.Clear(true);
        }
    }

    public class ClearUIInput : EventReceiver
    {
        public UIInput _UIInput;

        public override void Trigger()
        {
            _UIInput.text = string.Empty;
        }
    }

    /// <summary>
    /// Applies a background colour, a speed-line direction and speed-line playback to the scene
    /// objects held by CutAwaySettingsManager.
    /// </summary>
    public class CutAwaySettings : EventReceiver
    {
        public bool _hasSpeedLines = true;
        public bool _hasSpeedLineEmitterRotationOffset = true;
        public bool _hasbackGround = true;
        
        ParticleSystem SpeedLineEmitter;
        GameObject SpeedLineEmitterRotationOffset;
        public float SpeedLineEmitterRotation;
        
        GameObject backGround;
        public Color backGroundColour;


        public override void Trigger()
        {
            // These locals hide the same-named fields, so the scene objects are fetched from the
            // manager singleton on every Trigger.
            GameObject  backGround                     = CutAwaySettingsManager.Instance._BackgroundPlane;
            GameObject  SpeedLineEmitterRotationOffset = CutAwaySettingsManager.Instance._SpeedLineDirection;
            ParticleSystem SpeedLineEmitter            = CutAwaySettingsManager.Instance._SpeedLineEmitter;

            if(_hasbackGround)
            {
                backGround.renderer.material.color = backGroundColour;
            }

            if(_hasSpeedLineEmitterRotationOffset)
            {
                // Rotates the direction object about Z only, by SpeedLineEmitterRotation degrees.
                SpeedLineEmitterRotationOffset.transform.localRotation = Quaternion.Euler(0,0,SpeedLineEmitterRotation);
            }
            if (_hasSpeedLines)
            {
                // Switching the GameObject off and on restarts the emitter. Emission is then
                // re-enabled on it and on each child system before Play.
                SpeedLineEmitter.gameObject.SetActive(false);
                SpeedLineEmitter.gameObject.SetActive(true);
                var particles = SpeedLineEmitter.GetComponentsInChildren<ParticleSystem>();
                for (int i = 0; i < particles.Length; ++i)
                    particles[i].enableEmission = true;
                SpeedLineEmitter.Play();
            }
            else
            {
                // When speed lines are turned off, an existing emitter is stopped and its live
                // particles are removed.
                if (SpeedLineEmitter != null)
                {
                    SpeedLineEmitter.Stop();
                    SpeedLineEmitter.Clear();
                }
            }
        }
    }

    /// <summary>
    /// Scene singleton that holds the shared cut-away objects read by CutAwaySettings.Trigger.
    /// </summary>
    public class CutAwaySettingsManager : SceneSingleton<CutAwaySettingsManager>
    {
        public GameObject _BackgroundPlane  ;
        public GameObject _SpeedLineDirection;   
        public ParticleSystem _SpeedLineEmitter;
    }

	public class DestroyObject : EventReceiver
	{
		public UnityEngine.Object objectToDestroy;
		public GameObject gameObjectToDestroy;
		
		public override void Trigger()
		{
			// Either field may be left null; each one that is set is destroyed, and Unity carries
			// out the destruction after the current Update loop.
			if(objectToDestroy != null)
				UnityEngine.Object.Destroy(objectToDestroy);
			if(gameObjectToDestroy != null)
				UnityEngine.Object.Destroy(gameObjectToDestroy);
		}
	}

	public class DisablePauseTimelineEvent : EventReceiver
	{
		public PauseTimeline pauseTimeline;

		public override void Trigger()
		{
			// Sets dontPause on the referenced PauseTimeline; nothing here clears it again.
			pauseTimeline.dontPause = true;
		}
	}
	
    public class EmitParticles : EventReceiver
    {
        public ParticleSystem particleEmitter;

        public override void Trigger()
        {
            // The Unity null check skips a missing or destroyed emitter. The off/on toggle
            // restarts it, and emission is re-enabled on each child before Play.
            if (particleEmitter)
            {
                particleEmitter.gameObject.SetActive(false);
                particleEmitter.gameObject.SetActive(true);
                var particles = particleEmitter.GetComponentsInChildren<ParticleSystem>();
                for (int i = 0; i < particles.Length; ++i )
                    particles[i].enableEmission = true;
                particleEmitter.Play();
                
            }
        }
    }

	public class EvaluateAnimationFrame : EventReceiver
	{
		public Animation animationObject;
		public AnimationClip clip;
		
		public override void Trigger()
		{
			// The clip must already be registered on animationObject under clip.name, because the
			// indexer result is used without a check. The state is enabled at full weight only for
			// Sample, which poses the object, and is then disabled so the clip does not keep
			// playing.
			animationObject[clip.name].enabled = true;
			animationObject[clip.name].weight = 1.0f;
			animationObject.Sample();
			animationObject[clip.name].enabled = false;
		}
	}

    public class GenericEventReceiver : EventReceiver
    {
        public GenericEventHandler _EventTarget;
        public int _EventIndex;
        public string _EventName;

        void Awake()
        {
        }

        public override void Trigger()
        {
            // With no target set, Trigger does nothing; otherwise the handler receives
            // _EventIndex.
            if (_EventTarget != null)
            {
                _EventTarget.TriggerGenericEvent( _EventIndex );
            }
        }
    }

	public class HideObject : EventReceiver
	{
		/// <summary>
		/// This field hides Component.gameObject, so Trigger acts on the assigned object rather
		/// than on the receiver's own object.
		/// </summary>
		public GameObject gameObject;
		public bool justRenderer;
		
		public override void Trigger()
		{
			// justRenderer turns off only the Renderer and leaves the object active. Otherwise
			// GameObjectUtils.SetActiveRecursively is called with false.
			if(justRenderer)
			{
				gameObject.renderer.enabled = false;
			}
			else
			{
				GameObjectUtils.SetActiveRecursively(gameObject, false);
			}
		}
	}

    /// <summary>
    /// Instantiates Timeline prefabs chosen from the named list in Awake. Each Trigger then plays
    /// one of them at random, optionally without repeats.
    /// </summary>
    public class LoadAndPlayRandomTimeline : EventReceiver
    {
        public string[] _TimelineAssetNames;
        public int _NumberToLoad = 1;
        public bool noRepeat = true;
        public bool playFromStart;
        public bool debugSpecificTimeline;
        public int debugTimelineIndex;
        private Timeline[] _timelines;
        private System.Collections.Generic.List<Timeline> timelineList = new System.Collections.Generic.List<Timeline>();

        void Awake()
        {
            System.Collections.Generic.List<string> bundles;
            // Debug mode narrows the pool to the single name at debugTimelineIndex and forces
            // exactly one load.
            if (debugSpecificTimeline)
            {
                bundles = new System.Collections.Generic.List<string>();
                bundles.Add(_TimelineAssetNames[debugTimelineIndex]);
                _NumberToLoad = 1;
            }
            else
            {
                bundles = new System.Collections.Generic.List<string>(_TimelineAssetNames);
            }

            _timelines = new Timeline[_NumberToLoad];

            for (int i = 0; i < _NumberToLoad; ++i)
            {
                string name = bundles.RandomOneAndRemove();

                // Resources.Load takes a path under a Resources folder, and the Timeline must be
                // on the prefab's root object.
                GameObject loadedTimeline = Instantiate(Resources.Load<GameObject>(name)) as GameObject;
                _timelines[i] = loadedTimeline.GetComponent<Timeline>();
            }
        }

        public override void Trigger()
        {
            // When the pool is empty it refills from every loaded timeline. With noRepeat and
            // three timelines, all three play once before any of them repeats; without noRepeat
            // the pool never shrinks and picks are independent.
            if (timelineList.Count == 0)
            {
                timelineList = new System.Collections.Generic.List<Timeline>(_timelines);
            }

            // The integer overload of Range excludes its maximum, so the index stays within a
            // non-empty list.
            int itemIndex = UnityEngine.Random.Range(0, timelineList.Count);

            Timeline curTimeline = timelineList[itemIndex];
            // A null entry is skipped without being removed, so it can be picked again.
            if (curTimeline != null)
            {
                curTimeline.Play(playFromStart);
                if (noRepeat)
                {
                    timelineList.Remove(curTimeline);
                }
            }
        }
    }

	public class LoadLevel : EventReceiver
	{
		public string levelName;
        public bool _Async = false;

		public override void Trigger()
		{
            if (_Async)
            {
                // The returned AsyncOperation is not kept, so loading progress cannot be followed
                // from here.
                Application.LoadLevelAsync(levelName);
            }
            else
            {
                Application.LoadLevel(levelName);
            }
		}
	}

	public class LogMessage : EventReceiver
	{
		public string msg;

		public override void Trigger()
		{
			// Debug resolves to the global Debug class, whose Log body is empty, not to
			// UnityEngine.Debug.
			Debug.Log(msg);
		}
	}
	
    /// <summary>
    /// Shakes a transform's local position around the rest position captured at trigger time.
    /// Unlike CameraShake, its amplitude gets no random factor.
    /// </summary>
    public class ObjectShake : EventReceiver
    {
        [HideInInspector]
        public Transform _TargetObject;

        private float fallOffTimer = 0;
        private float timer = 0;
        private bool shakeActive = false;
        private bool flipFlop = false;
        public bool ignoreSlowMo;
        private Vector3 _startPosition;

        public float frequency = 7;
        public Vector3 amplitude = Vector3.up;
        public float duration = 0.4f;
        public AnimationCurve falloff = AnimationCurve.Linear(0, 0, 1, 1);
        private Vector3 startPosition = Vector3.zero;
        private Vector3 endPosition = new Vector3();

        protected virtual Transform TargetObject
        {
            get { return _TargetObject; }
        }

        void Start()
        {
            timer = 1.0f / frequency;
            // Before the first leg ends, the offset lerps between zero and this full amplitude.
            endPosition = amplitude;
        }

        void Update()
        {
            if (shakeActive)
            {
                // At timeScale 0 or below, the target is held at its rest position and the timers
                // do not advance, which also keeps the ignoreSlowMo division from dividing by
                // zero.
                if (Time.timeScale <= 0)
                {
                    TargetObject.localPosition = _startPosition;
                    return;

                }
                if (ignoreSlowMo)
                {
                    fallOffTimer -= Time.deltaTime / Time.timeScale;
                    timer -= Time.deltaTime / Time.timeScale;
                }
                else
                {
                    fallOffTimer -= Time.deltaTime ;
                    timer -= Time.deltaTime;
                }


                if (timer < 0.0f)
                {
                    if (flipFlop)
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
                    timer = 1.0f / frequency;
                }

                // Runs from 1 at the start of a leg to 0 at its end, the reverse of CameraShake,
                // so each leg moves from endPosition to startPosition. At frequency 7 with timer
                // 0.0714, lerp is 0.5, halfway.
                float lerp = timer / (1.0f / frequency);
                Vector3 objectPosition = Vector3.Lerp(startPosition, endPosition, lerp);

                // The offset is added to the captured rest position rather than the current one,
                // so repeated legs cannot drift the object.
                TargetObject.localPosition = _startPosition + objectPosition;

                if (fallOffTimer < 0) 
                {
                    shakeActive = false;
                    TargetObject.localPosition = _startPosition;
                }
            }
        }

        public override void Trigger()
        {
            // Retriggering mid-shake keeps the rest position captured when the shake began.
            if (!shakeActive)
            {
                _startPosition = TargetObject.localPosition;
            }
            fallOffTimer = duration;
            shakeActive = true;
        }

        /// <summary>
        /// Scales by the elapsed fraction of the shake: with duration 0.4 and 0.3 s left, the
        /// default curve gives 0.25 times amplitude.
        /// </summary>
        Vector3 GetCurrentAmplitude()
        {
            return falloff.Evaluate((duration - fallOffTimer) / duration) * amplitude;
        }

        /// <summary>
        /// Disabling mid-shake puts the object back at rest; a later Trigger captures the rest
        /// position again.
        /// </summary>
        void OnDisable()
        {
            if (shakeActive)
            {
                shakeActive = false;
                TargetObject.localPosition = _startPosition;
            }
        }

    }
    public class OpenURL : EventReceiver
    {
        public string _URL;
        public string _CrossPromoURLShortName;
        public string _CrossPromoBannerId;
        
        public override void Trigger()
        {
            // Called before Application.OpenURL, with the short name, _URL and the banner id in
            // that order.
            WA.crosspromo_clicked(_CrossPromoURLShortName,_URL, _CrossPromoBannerId);
            Application.OpenURL(_URL);
        }
    }

    public class PauseAndResumeTimeline : EventReceiver
    {
        public Timeline timeline;
        public AudioSource audioSource;
        public float delay = 1.0f;
        
        public override void Trigger()
        {
            // Nothing happens while the timeline is processing a debug start. Otherwise the
            // timeline and the optional audio pause, and a coroutine resumes both.
            if (!timeline.processingDebugStart)
            {
                timeline.Pause();
                if (audioSource != null)
                {
                    audioSource.Pause();
                }
                StartCoroutine(StartTimeDelay());
            }
        }


        private System.Collections.IEnumerator StartTimeDelay()
        {
            // WaitForSeconds uses scaled time, so the delay lengthens under slow motion.
            // Deactivating the GameObject stops the coroutine and leaves both paused.
            yield return new WaitForSeconds(delay);
            timeline.Play();

            if (audioSource != null)
            {
                audioSource.Play();
            }
        }
    }
