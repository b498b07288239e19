/*
 * Previews one warrior and can make that warrior the player's selection. Initialise sets the
 * warrior being previewed. It shows the "use now" button only when that warrior differs from the
 * current selection, then pushes the warrior to every display item and to the warrior controller.
 * UseWarrrior and ResetWarrior then act on that preview.
 */
using UnityEngine;
using VoxelBusters.DesignPatterns;

public class ArmyScreen : SceneSingleton<ArmyScreen>
{
	public GameObject _UseWarriorNowButton;

	private WarriorDisplayItem[] _warriorDisplayItems;

	private WarriorVisuals _previewingWarriorVisuals;

	protected override void OnInitialised()
	{
		// Includes inactive children, so hidden display items are also set up during preview.
		this._warriorDisplayItems = base.GetComponentsInChildren<WarriorDisplayItem>(true);
	}

	/// <summary>
	/// Previews the player's current selection, which also hides the "use now" button.
	/// </summary>
	public void Initialise()
	{
		this.Initialise(SelfInstantiatingSingleton<PlayerProgress>.Instance.SelectedWarrior);
	}

	public void Initialise(WarriorVisuals warriorVisuals)
	{
		this._previewingWarriorVisuals = warriorVisuals;
		this._UseWarriorNowButton.SetActive(this._previewingWarriorVisuals != SelfInstantiatingSingleton<PlayerProgress>.Instance.SelectedWarrior);
		this.UpdatePreview();
	}

	private void UpdatePreview()
	{
		for (int i = 0; i < this._warriorDisplayItems.Length; i++)
		{
			this._warriorDisplayItems[i].InitialiseForWarrior(this._previewingWarriorVisuals);
		}
		SceneSingleton<WarriorController>.Instance.SetupWarrior(this._previewingWarriorVisuals);
	}

	public void UseWarrrior()
	{
		// The new selection is saved at once through SaveAllGameData.
		SelfInstantiatingSingleton<PlayerProgress>.Instance.SelectedWarrior = this._previewingWarriorVisuals;
		SaveGame.Instance.SaveAllGameData();
	}

	/// <summary>
	/// Only the 3D model goes back to the selected warrior. The warrior being previewed stays
	/// unchanged.
	/// </summary>
	public void ResetWarrior()
	{
		SceneSingleton<WarriorController>.Instance.SetupWarrior(SelfInstantiatingSingleton<PlayerProgress>.Instance.SelectedWarrior);
	}

	public void Share()
	{
		// The share message is built from the previewed warrior's name and sent along with a
		// screenshot.
		string info = "I've got " + this._previewingWarriorVisuals._Name + ". In your face!";
		SingletonPattern<NPBinding>.Instance.Sharing.ShareScreenShot(info, null, null);
	}
}
