/*
 * Loading screen singleton that survives scene loads; FadeOutLoadingScreen plays its fade timeline
 * and does nothing when no instance exists.
 */
using UnityEngine;
public class LoadingScreen : SceneSingleton< LoadingScreen >
{
	public Timeline _FadeOutTimeline;

	protected override void Awake()
	{
        base.Awake();
		DontDestroyOnLoad(gameObject);
	}
	
	public static void FadeOutLoadingScreen()
	{
		if(_instance)
		{
            Instance._FadeOutTimeline.Play();
		}
	}
}
