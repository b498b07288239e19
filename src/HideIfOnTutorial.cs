/*
 * Each frame, hides the target object while a tutorial section is active.
 */
using UnityEngine;

public class HideIfOnTutorial : MonoBehaviour
{
	public GameObject _TargetObject;

	private void Update()
	{
		this._TargetObject.SetActive(!SceneSingleton<TutorialController>.Instance.TutorialSectionActive);
	}
}
