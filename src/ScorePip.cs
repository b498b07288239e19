/*
 * Holds the timeline ScorePips plays on a pip when its player's score reaches it.
 */
using UnityEngine;

public class ScorePip : MonoBehaviour
{
	public Timeline _WonRound;
}
