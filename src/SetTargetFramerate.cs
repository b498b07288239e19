/*
 * Applies _FPS, 60 by default, as Application.targetFrameRate once on Awake.
 */
using UnityEngine;

public class SetTargetFramerate : MonoBehaviour {
	
	public int _FPS = 60;
	
	void Awake () {
		Application.targetFrameRate = _FPS;
	}
}
