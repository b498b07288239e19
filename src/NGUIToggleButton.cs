/*
 * Shows exactly one of two buttons for an on/off state, and flips the state whenever either
 * visible button fires.
 */
using UnityEngine;

public class NGUIToggleButton : MonoBehaviour
{
	public NGUIButton _ToggleON;
	public NGUIButton _ToggleOFF;
	
	private ToggleState _state;
	
	private ToggleState _startingState;
	/// <summary>
	/// Only read in Start, so it has to be set before Start runs to take effect.
	/// </summary>
	public ToggleState StartingState
	{
		set { _startingState = value; }
	}
	
	void Start()
	{
		SetToggleState(_startingState);
		_ToggleON.Trigger.Triggered += ToggleButtonState;
		_ToggleOFF.Trigger.Triggered += ToggleButtonState;
	}
	
	public void SetToggleState( ToggleState state )
	{
		_state = state;
		
		_ToggleON.gameObject.SetActive ( _state == ToggleState.ON );
		_ToggleOFF.gameObject.SetActive ( _state == ToggleState.OFF );
		
	}
	
	private void ToggleButtonState()
	{
		// 1 - n maps 0 to 1 and 1 to 0, so this flips as long as the state holds one of those two
		// values.
		SetToggleState( (ToggleState)( 1 - (int)_state ) );
	}
}
