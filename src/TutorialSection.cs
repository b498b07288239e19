/// <summary>
/// The tutorial parts; the values index TutorialController._TutorialSections and are saved.
/// </summary>
public enum TutorialSection
{
	HowToPlay,
	HowToPlay2P,
	Summon,
	Summon_Part2,
}
