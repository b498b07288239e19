/*
 * A clipped UI grid listing every available warrior. Initialise must run first: it sets the item
 * count from the warrior list and caches one ArmyOverviewGridItem per grid slot. FillSlot then
 * hands a warrior to a slot's item. Refresh rebuilds the visible slots and moves the selection
 * marker onto the player's selected warrior.
 */
using System;
using System.Collections.Generic;

public class ArmyOverviewGrid : ClippedUIGrid
{
	private ArmyOverviewGridItem[] _items;

	public UnityEngine.GameObject _Selected;

	private List<WarriorVisuals> _warriors;

	public void Initialise()
	{
		this._warriors = SingletonAsset<AvailableWarriors>.Instance.WarriorList;
		base.SetNumberOfItems(this._warriors.Count);
		base.Init();
		// There is one cached item per created grid slot, so FillSlot can index this array by
		// slot.
		this._items = new ArmyOverviewGridItem[this._gridItems.Count];
		for (int i = 0; i < this._gridItems.Count; i++)
		{
			this._items[i] = this._gridItems[i].gameObject.GetComponent<ArmyOverviewGridItem>();
		}
	}

	public void Refresh()
	{
		this.ClearCache();
		this.RefreshGrid();
		// If the selected warrior is not in the list, IndexOf gives -1 and that index is passed
		// on.
		this._Selected.transform.position = this.GetWorldPositionFromItemIndex(this._warriors.IndexOf(SelfInstantiatingSingleton<PlayerProgress>.Instance.SelectedWarrior));
	}

	protected override bool FillSlot(int slotIndex, int itemIndex)
	{
		// Item indexes outside the warrior list return false and leave the slot unfilled.
		if (itemIndex >= 0 && itemIndex < this._warriors.Count)
		{
			this._items[slotIndex].Initialise(this._warriors[itemIndex]);
			return true;
		}
		return false;
	}
}
