/// <summary>
/// An entry of the time-sorted effect list a Timeline hands out with TimelineStart.
/// </summary>
public class GotoTimeHelper
{
	public TimelineEffect timelineEffect;
}
