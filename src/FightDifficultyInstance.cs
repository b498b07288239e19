/*
 * Runs one reaction duel as a timed state machine. Start enables both inputs and enters Ready,
 * Update counts through the Ready and Steady times into Fight, and Input turns each press into a
 * result and sometimes a won state. One _timer carries across the Ready and Steady phases. Each
 * player's InputLogic keeps its own timer, which counts only while that input is Enabled during
 * Fight or a won state. Every state change goes through SetState, which invokes
 * _StateChangedCallback directly, so the callback must be assigned before Start.
 */
using UnityEngine;
using System;

public class FightDifficultyInstance
{
	protected float _readyTime;
	protected float _steadyTime;
	protected InputLogic[] _inputLogic = new InputLogic[2];
	protected State _state;
	/// <summary>
	/// Shared phase clock; any overshoot past one phase's target carries into the next phase.
	/// </summary>
	private float _timer;

	public int FightId { get; private set; }

	public FightDifficultyInstance(float readyTime, float steadyTime, int fightId)
	{
		_readyTime = readyTime;
		_steadyTime = steadyTime;
		FightId = fightId;
		_state = State.None;

		for (int i = 0; i < 2; ++i)
			_inputLogic[i] = new InputLogic();

		Debug.Log("Fight Initialised with Ready: " + _readyTime + " Steady: " + _steadyTime);
	}

    public float ReadyTime
    {
        get { return _readyTime; }
    }

	public float SteadyTime
	{
		get { return _steadyTime; }
	}

	public float GetInputTimer(PlayerId playerId)
	{
		return _inputLogic[(int)playerId]._InputTimer;
	}

	public State ActiveState
	{
		get
		{
			return _state;
		}
	}

	public enum InputResult
	{
		TooSoonButOK,
		TooSoon,
		Player1_Won,
		Player2_Won,
		AlreadyPressed,
	}

	public enum State
	{
		None,
		Ready,
		Steady,
		Fight,
		Player1_Won,
		Player2_Won,
	}

	protected enum InputState
	{
		Disabled,
		Enabled,
		Pressed
	}

	protected class InputLogic
	{
		public float _InputTimer;
		public InputState _InputState;
	}

	public  Action<State> _StateChangedCallback;

	public void Start()
	{
		_inputLogic[0]._InputState = InputState.Enabled;
		_inputLogic[1]._InputState = InputState.Enabled;
		SetState(State.Ready);
	}

	public virtual bool CanInput(PlayerId playerId)
	{
		return _inputLogic[(int)playerId]._InputState == InputState.Enabled;
	}

	public virtual void Update(float deltaTime)
	{
		switch (_state)
		{
			case State.Ready:
				UpdateTimeAndChangeStateIfNeeded(deltaTime, _readyTime, State.Steady);
				break;
			case State.Steady:
				UpdateTimeAndChangeStateIfNeeded(deltaTime, _steadyTime, State.Fight);
				break;
			case State.Fight:
				break;
			default:
				break;
		}

		// Update Input Timers
		if ((_state == State.Fight)//Fight state both can still win if one wins
			|| (_state == State.Player2_Won)
			|| (_state == State.Player1_Won))
		{
			// A timer grows only while that player has not pressed, so it ends as the time from
			// Fight to their press. After someone wins, the other player's timer keeps running
			// until they press too.
			if ((_state == State.Player2_Won && _inputLogic[0]._InputState == InputState.Enabled) || _inputLogic[0]._InputState == InputState.Enabled)
			{
				_inputLogic[0]._InputTimer += deltaTime;
			}
			if ((_state == State.Player1_Won && _inputLogic[1]._InputState == InputState.Enabled) || _inputLogic[1]._InputState == InputState.Enabled)
			{
				_inputLogic[1]._InputTimer += deltaTime;
			}
		}
	}

	public InputResult Input(PlayerId playerId)
	{
		// Both indexes assume PlayerId casts to 0 or 1, matching the two-entry input array.
		var otherPlayer = (PlayerId)(1 - (int)playerId);
		if (_state == State.Ready
			|| (_state == State.Steady && _inputLogic[(int)otherPlayer]._InputState == InputState.Pressed))
		{
			// Pressed while waiting to start, its too soon, but they can still win as OK.
			return InputResult.TooSoonButOK;
		}

		var ourInputLogic = _inputLogic[(int)playerId];

		if (ourInputLogic._InputState == InputState.Enabled)
		{
			ourInputLogic._InputState = InputState.Pressed;
			// A press in Steady locks that player out as Pressed, so a later press returns
			// AlreadyPressed. It also shortens Steady to end at most 2 s after the press: with
			// Steady 5 and _timer 1.2, Steady becomes 3.2.
			if (_state == State.Steady)
			{
				// this was too soon, cut the steady time so fight comes within 2 s to speed up state
				_steadyTime = Mathf.Min(_steadyTime, _timer + 2f);
				return InputResult.TooSoon;
			}
			else if (_state == State.Fight)
			{
				if (playerId == PlayerId.Player1)
				{
					SetState(State.Player1_Won);
					return InputResult.Player1_Won;
				}
				SetState(State.Player2_Won);
				return InputResult.Player2_Won;
			}
			
			// Reached in None or a won state. The late presser is marked Pressed, which stops
			// their timer, and the result names the other player as winner without changing state.
			if (playerId == PlayerId.Player2)
			{
				return InputResult.Player1_Won;
			}
			return InputResult.Player2_Won;
		}

		return InputResult.AlreadyPressed;
	}

	private void SetState(State newState)
	{
		Debug.Log("Changing Fight State From:" + _state + " To:" + newState);
		_state = newState;
		_StateChangedCallback(newState);
	}

	protected void UpdateTimeAndChangeStateIfNeeded(float deltaTime, float targetTime, State nextState)
	{
		_timer += deltaTime;
		// The test is strictly greater, so a phase ends on the first update that passes its
		// target. With Ready 1.0 and a step that reaches 1.05, Steady starts with _timer at 0.05.
		if (_timer > targetTime)
		{
			_timer -= targetTime;
			SetState(nextState);
		}
	}

	public virtual void UpdateAIInput()
	{
	}
}
