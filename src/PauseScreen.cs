/*
 * Pauses and resumes the fight. Pause stops scaled time and audio, shows the Pause screen and
 * registers Resume with BackButton, while Resume restores time and audio and returns to Fight.
 * Each unpaused frame decides whether pausing is allowed and whether the pause button shows, and
 * going to the background calls Pause when allowed.
 */
using UnityEngine;
public class PauseScreen : SceneSingleton< PauseScreen >
{
    [VirtualTarget]
    public string _PauseButton;
    bool _paused = false;
	bool _allowPausing = false;
    private GameObject _pauseButton;

    protected override void Awake()
    {
        base.Awake();

        _pauseButton = TL_VirtualTargetList.Instance.GetObject(_PauseButton);
        _pauseButton.SetActive(false);
    }

	public void Pause()
	{
		Debug.Log("Pause");
		_paused = true;
		Time.timeScale = 0;
        AudioListener.pause = true;
		FrontendScreenController.Instance.DoTransition("Pause" );
        BackButton.Instance.PushAction(Resume, "Resume Pause");
	}
	
	public void Resume()
	{
		Debug.Log("Resume");
		_paused = false;
        AudioListener.pause = false;
        Time.timeScale = 1;
		FrontendScreenController.Instance.DoTransition("Fight");
	}
	
	void Update()
	{
		if(! _paused)
		{
			_allowPausing = true;
			bool enableButton = true;

			if(!PlayerProgress.Instance.HasSeenTutorial(TutorialSection.HowToPlay))
			{
				_allowPausing = false;
				enableButton = false;
            }

			if(RoundController.Instance.GameMode == GameMode.TwoPlayer)
			{
				_allowPausing = false;
				enableButton = false;
			}

			// An inactive fight blocks automatic pausing but still leaves the button visible.
			if(!RoundController.Instance.FightActive)
			{
				_allowPausing = false;
			}
			_pauseButton.SetActive(enableButton);
		}
	}

	void OnApplicationPause(bool paused)
	{
		// While paused, Update stops refreshing, so the last unpaused frame's _allowPausing
		// decides here.
		if(!_paused && paused && _allowPausing)
		{
			Pause();
		}
	}
}
