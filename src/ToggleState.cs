/// <summary>
/// Exactly two states, 0 and 1, so that 1 - state flips them.
/// </summary>
public enum ToggleState
{
	ON = 0,
	OFF = 1,
}
