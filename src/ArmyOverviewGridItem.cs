/*
 * One warrior tile in the army overview. Initialise reads whether the warrior is unlocked, moves
 * the availability timeline to the matching label and fills every child display item. Pressing the
 * tile opens the army screen for that warrior, but only if it was unlocked.
 */
using UnityEngine;

public class ArmyOverviewGridItem : MonoBehaviour
{
	public Timeline _AvailablilityStateTimeline;

	private WarriorVisuals _warriorVisuals;

	private bool _unlocked;

	private WarriorDisplayItem[] _warriorDisplayItems;

	/// <summary>
	/// Found once, on first use, including inactive children, then cached.
	/// </summary>
	private WarriorDisplayItem[] WarriorDisplayItems
	{
		get
		{
			if (this._warriorDisplayItems == null)
			{
				this._warriorDisplayItems = base.GetComponentsInChildren<WarriorDisplayItem>(true);
			}
			return this._warriorDisplayItems;
		}
	}

	public void Initialise(WarriorVisuals warriorVisuals)
	{
		this._warriorVisuals = warriorVisuals;
		// The unlock state is read only here, so it stays as it was at the last Initialise until
		// the grid is refreshed.
		this._unlocked = SelfInstantiatingSingleton<PlayerProgress>.Instance.IsWarriorUnlocked(this._warriorVisuals);
		this._AvailablilityStateTimeline.GotoLabel((!this._unlocked) ? "Unavailable" : "Available");
		for (int i = 0; i < this.WarriorDisplayItems.Length; i++)
		{
			this.WarriorDisplayItems[i].InitialiseForWarrior(this._warriorVisuals);
		}
	}

	public void WarriorPressed()
	{
		if (this._unlocked)
		{
			// The army screen is set up for this warrior before the transition starts, so the
			// screen already shows it when it appears.
			SceneSingleton<ArmyScreen>.Instance.Initialise(this._warriorVisuals);
			SceneSingleton<FrontendScreenController>.Instance.DoTransition("Army", null);
		}
	}
}
