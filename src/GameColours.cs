using UnityEngine;

/// <summary>
/// The colour palette; _ElementColours is indexed by WarriorElement.
/// </summary>
public class GameColours : SingletonAsset<GameColours>
{
	public Color[] _ElementColours;
}
