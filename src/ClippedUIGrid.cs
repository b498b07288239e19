using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A grid of slots made from a template, one slot per item, laid out in rows of _Columns. A
/// subclass fills each slot; slots it leaves empty are hidden.
/// </summary>
public abstract class ClippedUIGrid : MonoBehaviour
{
	public GameObject _Template;
	public int _Columns = 4;
	public Vector2 _CellSize = new Vector2(200f, 200f);

	protected List<Transform> _gridItems = new List<Transform>();

	private int _numberOfItems;

	/// <summary>
	/// The item each slot was last filled with, -1 when not filled since the cache was cleared.
	/// </summary>
	private List<int> _filledWith = new List<int>();

	public void SetNumberOfItems(int count)
	{
		_numberOfItems = count;
	}

	/// <summary>
	/// Creates the slots under the grid and hides the template.
	/// </summary>
	public void Init()
	{
		for (int i = 0; i < _numberOfItems; i++)
		{
			GameObject slot = GameObjectUtils.InstantiateAndAttach(_Template, gameObject, false);
			slot.transform.localPosition = new Vector3((i % _Columns) * _CellSize.x, -(i / _Columns) * _CellSize.y, 0f);
			_gridItems.Add(slot.transform);
			_filledWith.Add(-1);
		}
		_Template.SetActive(false);
	}

	/// <summary>
	/// Returns false when there is nothing to show in the slot.
	/// </summary>
	protected abstract bool FillSlot(int slotIndex, int itemIndex);

	/// <summary>
	/// Forgets what the slots hold, so the next refresh fills them all again.
	/// </summary>
	public void ClearCache()
	{
		for (int i = 0; i < _filledWith.Count; i++)
		{
			_filledWith[i] = -1;
		}
	}

	/// <summary>
	/// Fills every slot not already filled with its item; the slot is active while it is filled.
	/// </summary>
	public void RefreshGrid()
	{
		for (int i = 0; i < _gridItems.Count; i++)
		{
			if (_filledWith[i] == i)
			{
				continue;
			}
			_gridItems[i].gameObject.SetActive(true);
			bool filled = FillSlot(i, i);
			_gridItems[i].gameObject.SetActive(filled);
			_filledWith[i] = filled ? i : -1;
		}
	}

	public Vector3 GetWorldPositionFromItemIndex(int itemIndex)
	{
		return _gridItems[itemIndex].position;
	}
}
