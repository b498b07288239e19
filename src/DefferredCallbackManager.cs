using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs callbacks handed in from any thread on the main thread, in its next Update, and runs
/// coroutines for code that is not a MonoBehaviour. Create the instance on the main thread
/// (PreWarm) before other threads hand in callbacks.
/// </summary>
public class DefferredCallbackManager : LazilyCreatedSceneSingleton<DefferredCallbackManager>
{
	private static readonly Queue<Action> _pending = new Queue<Action>();

	public static void AddCallback(Action callback)
	{
		lock (_pending)
		{
			_pending.Enqueue(callback);
		}
	}

	public static void RunCoroutine(IEnumerator routine)
	{
		Instance.StartCoroutine(routine);
	}

	/// <summary>
	/// Runs the callbacks waiting at the start of this frame, one by one, so that one that throws
	/// leaves the rest for the next frame.
	/// </summary>
	void Update()
	{
		int count;
		lock (_pending)
		{
			count = _pending.Count;
		}

		for (int i = 0; i < count; i++)
		{
			Action callback;
			lock (_pending)
			{
				callback = _pending.Dequeue();
			}
			callback();
		}
	}
}
