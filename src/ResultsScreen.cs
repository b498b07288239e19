/*
 * Once the Results screen has settled after a new best score at or above the hype threshold, flags
 * the share screen, blocks UI input for _ShareDelay seconds and then opens ShareCapture.
 */
using System.Collections;
using UnityEngine;

public class ResultsScreen : MonoBehaviour
{
    public float _ShareDelay = 1f;

    void Update ()
    {
        if (FrontendScreenController.Instance.CurrentScreenKey == "Results" && !FrontendScreenController.Instance.AnyTransitionActive() 
            && RuntimeStats.Instance._NewBestScore && RuntimeStats.Instance._Player1Score >= GlobalGameSettings.Instance._NumberOfKillsBeforeHighScoreHype)
        {
            ShareCaptureScreen.Instance.NewTopScore = true;
            StartCoroutine(WaitForDelayThenShareCo());
            // Cleared so the share starts only once for each new best.
            RuntimeStats.Instance._NewBestScore = false;
        }
    }

    private IEnumerator WaitForDelayThenShareCo()
    {
        UICamera.disableAllInput = true;
        yield return new WaitForSeconds(_ShareDelay);
        FrontendScreenController.Instance.DoTransition("ShareCapture");
        UICamera.disableAllInput = false;
    }
}
