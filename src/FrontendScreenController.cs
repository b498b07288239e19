using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the front-end screens: the FrontendScreen objects of the scene, keyed by their object's
/// name. Only one screen is current; a screen marked _TransitionOverExisting shows over the ones
/// below it.
/// </summary>
public class FrontendScreenController : SceneSingleton<FrontendScreenController>
{
	private Dictionary<string, FrontendScreen> _screens = new Dictionary<string, FrontendScreen>();

	/// <summary>
	/// The screens that stay visible: the current one and those it shows over.
	/// </summary>
	private List<FrontendScreen> _shown = new List<FrontendScreen>();

	/// <summary>
	/// Breadcrumb trail of the screens marked _IncludeInBreadcrumbTrail, oldest first. The current
	/// screen may be on top.
	/// </summary>
	private List<string> _trail = new List<string>();

	private List<FrontendScreenTransition> _activeTransitions = new List<FrontendScreenTransition>();

	private string _currentScreenKey;

	public string CurrentScreenKey
	{
		get { return _currentScreenKey; }
	}

	public FrontendScreen CurrentScreen
	{
		get { return _screens[_currentScreenKey]; }
	}

	/// <summary>
	/// The screen a back goes to: the latest trail entry that is not the current screen, or empty.
	/// </summary>
	public string PreviousScreenKey
	{
		get
		{
			for (int i = _trail.Count - 1; i >= 0; i--)
			{
				if (_trail[i] != _currentScreenKey)
				{
					return _trail[i];
				}
			}
			return string.Empty;
		}
	}

	private void Start()
	{
		FrontendScreen defaultScreen = null;

		foreach (FrontendScreen screen in GameObjectUtils.GetAllObjectsOfType<FrontendScreen>())
		{
			_screens[screen.gameObject.name] = screen;

			if (screen._IsDefault)
			{
				defaultScreen = screen;
			}
		}

		foreach (FrontendScreen screen in _screens.Values)
		{
			if (screen != defaultScreen)
			{
				screen.gameObject.SetActive(false);
			}
		}

		_currentScreenKey = defaultScreen.gameObject.name;
		_shown.Add(defaultScreen);

		if (defaultScreen._IncludeInBreadcrumbTrail)
		{
			_trail.Add(_currentScreenKey);
		}

		Show(defaultScreen, FrontendScreenTransition.Type.STARTUP, null);
	}

	/// <summary>
	/// Plays the current screen's OFF and the target's ON transition, each chosen with the other
	/// screen's key (or the given context). The old screen is hidden once its OFF has ended, unless
	/// the target shows over it. A transition to the current screen or to no screen does nothing.
	/// </summary>
	public void DoTransition(string screenKey, string context = null)
	{
		if (string.IsNullOrEmpty(screenKey) || screenKey == _currentScreenKey)
		{
			return;
		}

		FrontendScreen target = _screens[screenKey];
		FrontendScreen old = CurrentScreen;
		string oldKey = _currentScreenKey;

		UpdateTrail(old, oldKey, target, screenKey);
		_currentScreenKey = screenKey;

		List<FrontendScreen> toHide = new List<FrontendScreen>();
		if (!target._TransitionOverExisting)
		{
			toHide.AddRange(_shown);
			_shown.Clear();
		}
		_shown.Remove(target);
		_shown.Add(target);

		old.SetTouchesEnabled(false);
		FrontendScreenTransition off = old.GetTransition(FrontendScreenTransition.Type.OFF, context ?? screenKey);
		if (off != null)
		{
			off.Play(old);
		}
		StartCoroutine(HideWhenOffEndedCo(toHide, off));

		Show(target, FrontendScreenTransition.Type.ON, context ?? oldKey);

		WA.frontend_transition(oldKey, screenKey);
	}

	/// <summary>
	/// Going to a screen already on the trail cuts the trail back to it; otherwise the old screen
	/// (if it left the top) and the target join the trail when they are marked for it.
	/// </summary>
	private void UpdateTrail(FrontendScreen old, string oldKey, FrontendScreen target, string screenKey)
	{
		int index = _trail.LastIndexOf(screenKey);
		if (index >= 0)
		{
			_trail.RemoveRange(index + 1, _trail.Count - index - 1);
			return;
		}

		if (old._IncludeInBreadcrumbTrail && (_trail.Count == 0 || _trail[_trail.Count - 1] != oldKey))
		{
			_trail.Add(oldKey);
		}

		if (target._IncludeInBreadcrumbTrail)
		{
			_trail.Add(screenKey);
		}
	}

	/// <summary>
	/// Touches stay off until the transition ends (the transition turns them back on).
	/// </summary>
	private void Show(FrontendScreen screen, FrontendScreenTransition.Type type, string context)
	{
		screen.gameObject.SetActive(true);

		FrontendScreenTransition transition = screen.GetTransition(type, context);
		screen.SetTouchesEnabled(transition == null);
		if (transition != null)
		{
			transition.Play(screen);
		}
	}

	/// <summary>
	/// Waits a frame so the OFF transition has registered, then until it has ended. A screen shown
	/// again meanwhile stays.
	/// </summary>
	private IEnumerator HideWhenOffEndedCo(List<FrontendScreen> screens, FrontendScreenTransition off)
	{
		if (off != null)
		{
			yield return null;
			while (_activeTransitions.Contains(off))
			{
				yield return null;
			}
		}

		foreach (FrontendScreen screen in screens)
		{
			if (!_shown.Contains(screen))
			{
				screen.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Drops the latest count entries of the breadcrumb trail.
	/// </summary>
	public void RemoveScreenFromStack(int count)
	{
		count = Math.Min(count, _trail.Count);
		_trail.RemoveRange(_trail.Count - count, count);
	}

	/// <summary>
	/// A transition whose screen was hidden before it ended no longer counts.
	/// </summary>
	public bool AnyTransitionActive()
	{
		_activeTransitions.RemoveAll(t => t == null || !t.gameObject.activeInHierarchy);
		return _activeTransitions.Count > 0;
	}

	public bool TransitionActive(FrontendScreenTransition.Type type)
	{
		if (AnyTransitionActive())
		{
			foreach (FrontendScreenTransition t in _activeTransitions)
			{
				if (t._Type == type)
				{
					return true;
				}
			}
		}
		return false;
	}

	public void TransitionActivated(FrontendScreenTransition transition)
	{
		if (!_activeTransitions.Contains(transition))
		{
			_activeTransitions.Add(transition);
		}
	}

	public void TransitionDeactivated(FrontendScreenTransition transition)
	{
		_activeTransitions.Remove(transition);
	}
}
