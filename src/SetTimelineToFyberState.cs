/*
 * Every frame, moves the sibling Timeline to "OfferAvailable" only when a video offer and the
 * banner are both available, and to "OfferUnavailable" otherwise.
 */
using UnityEngine;

public class SetTimelineToFyberState : MonoBehaviour 
{
	public BannerButton	_BannerButton;
	
	Timeline 	_targetTimeline;
	
	Timeline TargetTimeline {
		get {
			// Unity's overloaded null check also re-fetches the component if the cached one was
			// destroyed.
			if (!_targetTimeline) _targetTimeline = GetComponent< Timeline >();
			return _targetTimeline;
		}
	}
	
	void Update()
	{
		if (SceneSingleton< FyberManager >.Instance.OfferAvailable && _BannerButton.BannerAvailable)
		{
			TargetTimeline.GotoLabel( "OfferAvailable" );
		}
		else
		{
			TargetTimeline.GotoLabel( "OfferUnavailable" );
		}
	}
}
