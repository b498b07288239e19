/// <summary>
/// A warrior's element; the values index GameColours._ElementColours.
/// </summary>
public enum WarriorElement
{
	Fire,
	Water,
	Earth,
	Air,
}
