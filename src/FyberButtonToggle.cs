/*
 * Each frame shows or hides _Target to match whether the manager reports an offer available.
 */
using UnityEngine;

public class FyberButtonToggle : MonoBehaviour 
{
	public GameObject _Target;
	
	void Update () 
	{
		_Target.SetActive (SceneSingleton<FyberManager>.Instance.OfferAvailable);
	}
}
