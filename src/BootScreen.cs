/*
 * Once the environment has loaded while the Boot screen is current, fades out the loading screen
 * and opens the main menu.
 */
using UnityEngine;

public class BootScreen : MonoBehaviour
{
	private void Update()
	{
		if (SceneSingleton<FrontendScreenController>.Instance.CurrentScreenKey == "Boot" && SceneSingleton<EnvironmentLoader>.Instance.Loaded)
		{
			LoadingScreen.FadeOutLoadingScreen();
			SceneSingleton<FrontendScreenController>.Instance.DoTransition("MainMenu", null);
		}
	}
}
