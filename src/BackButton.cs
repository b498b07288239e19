using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The device's back key (Escape). Actions pushed on its stack run first, latest first; with none,
/// back goes to the previous screen unless the current screen disallows it.
/// </summary>
public class BackButton : SceneSingleton<BackButton>
{
	private List<Action> _actions = new List<Action>();

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Back();
		}
	}

	/// <summary>
	/// The description only names the action for the reader of the calling code.
	/// </summary>
	public void PushAction(Action action, string description)
	{
		_actions.Add(action);
	}

	/// <summary>
	/// Drops the latest count actions without running them.
	/// </summary>
	public void RemoveLastAction(int count)
	{
		count = Math.Min(count, _actions.Count);
		_actions.RemoveRange(_actions.Count - count, count);
	}

	public void Back()
	{
		if (_actions.Count > 0)
		{
			Action action = _actions[_actions.Count - 1];
			RemoveLastAction(1);
			action();
		}
		else if (!FrontendScreenController.Instance.CurrentScreen._DisallowBackButton)
		{
			FrontendScreenController.Instance.DoTransition(FrontendScreenController.Instance.PreviousScreenKey);
		}
	}
}
