/*
 * Plays the attached Timeline as one ON, OFF or STARTUP screen transition and stays registered
 * with the FrontendScreenController for the whole run. Play stores the owning screen and starts a
 * coroutine. The coroutine waits each frame until the screen's callback allows the transition and,
 * when queued, until no opposite transition is active. It then plays the timeline, waits for it to
 * end, re-enables touches where needed and deregisters.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Timeline))]
public class FrontendScreenTransition : MonoBehaviour
{
	public delegate bool CanPlayCallback();
	public enum Type
	{
		ON,
		OFF,
        STARTUP,
	};

	public Type _Type;
	public bool _UseRawString;

	[FrontendScreenKey("To/From (optional)", true)]
	public string _context = string.Empty;
	public CanPlayCallback _CanPlayCallback;
    public bool _QueueOnOff;

	private FrontendScreen _screen;
    private Timeline _timeline;

	public bool Active { get { return Timeline.isPlaying; } }

    private Timeline Timeline
    {
        get
        {
            if (_timeline == null)
            {
                _timeline = GetComponent<Timeline>();
            }
            return _timeline;
        }
    }

	public void Play(FrontendScreen screen)
	{
		_screen = screen;

		StartCoroutine(PlayCo());
	}

    /// <summary>
    /// With _QueueOnOff set, ON waits while any OFF is active and OFF waits while any ON is;
    /// otherwise the transition never waits.
    /// </summary>
    private bool WaitingForPreviousTransition()
    {
        if (_QueueOnOff)
        {
            switch (_Type)
            {
                case Type.ON:
                    return SceneSingleton<FrontendScreenController>.Instance.TransitionActive(Type.OFF);
                case Type.OFF:
                    return SceneSingleton<FrontendScreenController>.Instance.TransitionActive(Type.ON);
                case Type.STARTUP:
                    return false;
            }
        }
        return false;
    }

	IEnumerator PlayCo()
	{
        SceneSingleton<FrontendScreenController>.Instance.TransitionActivated(this);

		// A null callback never blocks.
		while ( (_CanPlayCallback != null && !_CanPlayCallback()) || WaitingForPreviousTransition())
		{
			yield return 0;
		}

		Timeline.Play(true);

		while (Timeline.isPlaying)
		{
			yield return 0;
		}

		// Only ON and STARTUP re-enable touches, on the screen passed to Play.
		if (_Type == Type.ON || _Type == Type.STARTUP)
		{
			_screen.SetTouchesEnabled(true);
		}

        SceneSingleton<FrontendScreenController>.Instance.TransitionDeactivated(this);
	}
}
