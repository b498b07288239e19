/*
 * Per-warrior death card data: the timeline to play, and whether the card replaces the common
 * voice timeline.
 */
using UnityEngine;

public class DeathCard : MonoBehaviour
{
	public Timeline _OneShotTimeline;
	public bool _OverrideVOX = false;
}
