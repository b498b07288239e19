/// <summary>
/// Event receiver that opens the platform's achievements view when triggered.
/// </summary>
public class ShowExternalAchievements : EventReceiver
{
    public override void Trigger()
    {
        LazilyCreatedSceneSingleton<PlatformServiceConnection>.Instance.ViewAchievementsOnPlatform();
    }
}
