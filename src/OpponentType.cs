/// <summary>
/// Three opponent kinds, Minion, Enemy and Warrior, numbered 0 to 2 in order.
/// </summary>
public enum OpponentType
{
	Minion,
	Enemy,
	Warrior,
}
