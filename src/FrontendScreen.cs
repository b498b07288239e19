/*
 * Represents one frontend screen and holds the transitions found among its children, including
 * inactive ones. On Awake it points each transition's play check at an overridable method, so
 * subclasses can hold a transition back. GetTransition picks the transition to run for a given
 * type and context, and SetTouchesEnabled toggles input on the screen's UIPanels.
 */
using UnityEngine;

public class FrontendScreen : MonoBehaviour
{
	public bool _IsDefault;
	public bool _TransitionOverExisting;
	public bool _DisallowBackButton;
	public bool _IncludeInBreadcrumbTrail = true;
    private FrontendScreenTransition[] _transitions;

    /// <summary>
    /// Collected once on first use and then cached, so transitions added later are not seen.
    /// </summary>
    public FrontendScreenTransition[] Transitions
    {
        get
        {
            if (_transitions == null)
            {
                _transitions = GetComponentsInChildren<FrontendScreenTransition>(true);
            }
            return _transitions;
        }
    }

    private void Awake()
    {
        for (int i = 0; i < Transitions.Length; i++)
        {
            switch (Transitions[i]._Type)
            {
                case FrontendScreenTransition.Type.OFF:
                    Transitions[i]._CanPlayCallback = CanPlayTransitionOff;
                    break;
                case FrontendScreenTransition.Type.ON:
                    Transitions[i]._CanPlayCallback = CanPlayTransitionOn;
                    break;
                case FrontendScreenTransition.Type.STARTUP:
                    Transitions[i]._CanPlayCallback = CanPlayTransitionStartup;
                    break;
            }
        }
    }

	protected virtual bool CanPlayTransitionOn()
	{
		return true;
	}

	protected virtual bool CanPlayTransitionOff()
	{
		return true;
	}

    protected virtual bool CanPlayTransitionStartup()
    {
        return true;
    }

	/// <summary>
	/// Returns the first transition of the type whose context equals contextKey, else the first
	/// with an empty context, else null.
	/// </summary>
	public FrontendScreenTransition GetTransition(FrontendScreenTransition.Type type, string contextKey)
	{
		FrontendScreenTransition defaultTransition = null;

		for (int i = 0; i < Transitions.Length; i++)
		{
			FrontendScreenTransition t = Transitions[i];

			if (t._Type != type)
			{
				continue;
			}

			if (string.IsNullOrEmpty(t._context))
			{
				if (defaultTransition == null)
				{
					defaultTransition = t;
				}
			}
			else if (string.IsNullOrEmpty(t._context) || t._context == contextKey)
			{
				return t;
			}
		}

		return defaultTransition;
	}

	/// <summary>
	/// Switches touch input on every UIPanel below this screen, including inactive ones.
	/// </summary>
	public void SetTouchesEnabled(bool zEnable)
	{
		UIPanel[] panels = GetComponentsInChildren<UIPanel>(true);

		foreach (UIPanel p in panels)
		{
			p.mTouchEnabled = zEnable;
		}
	}
}
