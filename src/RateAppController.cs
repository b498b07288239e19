/*
 * Decides when to show the RateApp screen and records the player's choice in PlayerProgress,
 * saving after each change.
 */
using System.Collections;
using UnityEngine;

public class RateAppController : SceneSingleton<RateAppController>
{
	public string _SafeScreen = "MainMenu";

	public void RateApp()
	{
        EtceteraAndroid.openReviewPageInPlayStore(false);

        PlayerProgress.Instance.RateAppDismissed = true;

        SaveGame.Instance.SaveAllGameData();
	}

    public void QueueShowRateScreen()
    {
        // Once the app has been rated or dismissed, no wait is queued.
        if (PlayerProgress.Instance.RateAppDismissed) return;

        StartCoroutine(QueueShowRateScreenCo());
    }

    private IEnumerator QueueShowRateScreenCo()
    {
        while (FrontendScreenController.Instance.CurrentScreenKey != _SafeScreen) yield return 0;
        while (FrontendScreenController.Instance.AnyTransitionActive()) yield return 0;

        // Every call counts an attempt, but the screen shows only on multiples of
        // _ShowEveryNthAttempts: with 2, attempts 0, 2 and 4 show and 1 and 3 do not.
        if (PlayerProgress.Instance.RateAppShownAttempts % RateAppData.Instance._ShowEveryNthAttempts == 0)
        {
            FrontendScreenController.Instance.DoTransition("RateApp");
        }

        PlayerProgress.Instance.RateAppShownAttempts++;

        SaveGame.Instance.SaveAllGameData();
    }

    public void NeverAgain()
    {
        PlayerProgress.Instance.RateAppDismissed = true;

        SaveGame.Instance.SaveAllGameData();
    }
}
