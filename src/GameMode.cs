/// <summary>
/// The kind of run a RoundData sets up. The names are used as timeline labels and in analytics.
/// </summary>
public enum GameMode
{
	SinglePlayer,
	CasualReaction,
	TwoPlayer,
}
