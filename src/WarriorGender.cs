/// <summary>
/// Two values with default numbering: Male is 0 and Female is 1.
/// </summary>
public enum WarriorGender
{
	Male,
	Female,
}
