using UnityEngine;

/// <summary>
/// Shows the warrior's name on a label.
/// </summary>
public class WarriorNameDisplayItem : WarriorDisplayItem
{
	public UILabel _Label;

	public override void InitialiseForWarrior(WarriorVisuals warrior)
	{
		_Label.text = warrior._Name;
	}
}
