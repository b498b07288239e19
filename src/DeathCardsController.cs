/*
 * Plays a warrior's death card sequence. It tints a shared background widget by the warrior's
 * element, plays common audio, then plays the common voice unless the card overrides it, and
 * finally plays the card's own timeline. Cards are child DeathCard components looked up by
 * GameObject name, with a fallback and a debug override.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeathCardsController : SceneSingleton<DeathCardsController>
{
	[VirtualTarget]
	public string _DeathCardBackground;

	public StringDebugVariable _DebugDeathCard;

	private DeathCard _defaultDeathcard;
	public Timeline _CommonAudioTimeline;
	public Timeline _CommonVOXTimeline;

	private UIWidget _deathCardBackground;

	private Dictionary<string, DeathCard> _deathCards = new Dictionary<string, DeathCard>();


	protected override void Awake()
	{
		base.Awake();
		DeathCard[] deathCards = GetComponentsInChildren<DeathCard>(true);
		// The first DeathCard found in children, inactive ones included, is the fallback for
		// unknown ids, so at least one card must exist.
		_defaultDeathcard = deathCards[0];
		for (int i = 0; i < deathCards.Length; i++)
		{
			_deathCards[deathCards[i].name] = deathCards[i];
		}

		_deathCardBackground = SceneSingleton<TL_VirtualTargetList>.Instance.GetObject(_DeathCardBackground).GetComponent<UIWidget>();
	}

	public void PlayOneShot(string warriorId)
	{
		_deathCardBackground.color = GameColours.Instance._ElementColours[(int)SingletonAsset<AvailableWarriors>.Instance.GetWarriorSetup(warriorId)._Element];

		_CommonAudioTimeline.Play(true);

		if (GetDeathCard(warriorId)._OverrideVOX == false)
		{
			_CommonVOXTimeline.Play(true);
		}

		GetDeathCard(warriorId)._OneShotTimeline.Play(true);
	}

	private DeathCard GetDeathCard(string warriorId)
	{
		// A non-empty debug value swaps only the card that is chosen, not the background colour
		// picked in PlayOneShot.
		if (string.IsNullOrEmpty(_DebugDeathCard.Value) == false)
		{
			warriorId = _DebugDeathCard.Value;
		}

		if (_deathCards.ContainsKey(warriorId) == true)
		{
			return _deathCards[warriorId];
		}

		return _defaultDeathcard;
	}
}
