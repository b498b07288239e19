/// <summary>
/// The two players of a duel; the values index two-element arrays.
/// </summary>
public enum PlayerId
{
	Player1 = 0,
	Player2 = 1,
}
