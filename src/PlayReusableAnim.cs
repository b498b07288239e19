/*
 * Plays the assigned ReusableAnim each time this receiver is triggered.
 */
using UnityEngine;

public class PlayReusableAnim : EventReceiver 
{
	public ReusableAnim _Anim;
	
	public override void Trigger()
	{
		_Anim.Play();	
	}
}
