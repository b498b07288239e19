/// <summary>
/// Which of the two fighters on screen; the values index WarriorController._Warriors.
/// </summary>
public enum WarriorType
{
	Local,
	Opponent,
}
