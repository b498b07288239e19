/*
 * Opens _URL in a custom web view each time this receiver is triggered.
 */
using UnityEngine;

public class ShowWebView : EventReceiver 
{
	public string _URL;
	
	public override void Trigger()
	{
		EtceteraAndroid.showCustomWebView(_URL, true, false);
	}
}
