/*
 * Lets a UI event call Share or Initialise on the ShareCaptureScreen singleton, picked by the
 * _EventType set on this component.
 */
using UnityEngine;


public class ShareCaptureScreenEvents : EventReceiver
{
    public enum EventType
    {
        Share,
        Initialise
    }

    public EventType _EventType;

    public override void Trigger()
    {
        switch (_EventType)
        {
            case EventType.Share:
                ShareCaptureScreen.Instance.Share();
                break;
            case EventType.Initialise:
                ShareCaptureScreen.Instance.Initialise();
                break;
        }
    }
}
