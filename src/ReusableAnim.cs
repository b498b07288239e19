using UnityEngine;

/// <summary>
/// An animation clip that can be played again whenever it is asked for.
/// </summary>
public class ReusableAnim : MonoBehaviour
{
	public Animation _Animation;
	public AnimationClip _Clip;

	public void Play()
	{
		_Animation.Play(_Clip.name);
	}
}
