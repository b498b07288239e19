/*
 * Holds the start state that GameObjectStateController applies to this object on Awake.
 */
using UnityEngine;

public class GameObjectStateEnforcer : MonoBehaviour
{
	public enum State
	{
		ENABLED,
		DISABLED
	}

	public State _RuntimeStartState;
	public bool _DisableAtSave = true;
}
