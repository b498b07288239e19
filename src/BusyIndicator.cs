/*
 * Shows and hides a busy spinner, with or without a full-screen overlay, by playing show and hide
 * timelines. Optional flags block and restore UI input. Show and Hide each return early if the
 * indicator is already in the target state, and Hide replays the style that the last Show used.
 */
using UnityEngine;

public class BusyIndicator : PrefabSingleton<BusyIndicator>
{
	public enum eStyle
	{
		NoOverlay,
		FullOverlay
	}	
	
	private eStyle _currentStyle;
	private bool _isVisible = true;
	public bool IsVisible{get{ return _isVisible;}}
	
	public Timeline _ShowFullOverlay;
	public Timeline _HideFullOverlay;

	public Timeline _ShowNoOverlay;
	public Timeline _HideNoOverlay;

	public Timeline _SpinnySpinner;

	private void Awake()
	{
		_isVisible = true; // We hack around a little to make it always hide...
		// _currentStyle still holds its default, NoOverlay, so this first Hide plays
		// _HideNoOverlay.
		Hide();
	}
	
	
	public void Show(eStyle zStyle, bool disableInput = false)
	{
		if (_isVisible == true)
		{
			return;
		}
		
		// Input is only re-enabled by a later Hide called with restoreInput set to true.
		if(disableInput == true)
		{
			UICamera.disableAllInput = true;
		}
		
		_isVisible = true;
		StopAllTimelines();
		_SpinnySpinner.Play();

		_currentStyle = zStyle;
		switch (_currentStyle)
		{
			case eStyle.FullOverlay:
			default:
				_ShowFullOverlay.Play(true);
				break;
				
			case eStyle.NoOverlay:
				_ShowNoOverlay.Play(true);
				break;
		}
	}
	
	public void Hide(bool restoreInput = false)
	{
		if (_isVisible == false)
		{
			return;
		}
		
		if(restoreInput == true)
		{
			UICamera.disableAllInput = false;
		}
		
		_isVisible = false;
		StopAllTimelines();
		_SpinnySpinner.Stop();

		switch (_currentStyle)
		{
		case eStyle.FullOverlay:
		default:
			_HideFullOverlay.Play(true);
			break;
			
		case eStyle.NoOverlay:
			_HideNoOverlay.Play(true);
			break;
		}
	}
	
	private void StopAllTimelines()
	{
		_ShowFullOverlay.Stop();
		_HideFullOverlay.Stop();
		
		_ShowNoOverlay.Stop();
		_HideNoOverlay.Stop();
	}
}
