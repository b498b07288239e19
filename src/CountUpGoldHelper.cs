using UnityEngine;

/// <summary>
/// Animates a label's number from a start value to an end value, rewriting the hash placeholder in
/// the label's original text.
/// </summary>
public class CountUpGoldHelper : MonoBehaviour
{
	public enum Type
	{
		GOLD_WON,
		TOTAL_GOLD
	}

	public UILabel _Label;
	public Type _StatToCountup;

	private bool _isCounting;
	private float _quantityShown;
	private int _endingQuantity;
	private float _coinsPerSecond;
	
	private string _initialText;

	/// <summary>
	/// The first read caches the label's text as a template, so later writes can keep replacing its
	/// hashes with numbers.
	/// </summary>
	private UILabel Label
	{
		get
		{
			if (string.IsNullOrEmpty(_initialText))
			{
				_initialText = _Label.text;
			}
			return _Label;
		}
	}

	public void StartTransition(float duration)
	{
		switch (_StatToCountup)
		{
		case Type.GOLD_WON:
			_quantityShown = 0;
			_endingQuantity = LazilyCreatedSceneSingleton<RuntimeStats>.Instance._CoinsWon;
			break;
		case Type.TOTAL_GOLD:
			_quantityShown = SelfInstantiatingSingleton<PlayerProgress>.Instance.TotalCoins - LazilyCreatedSceneSingleton<RuntimeStats>.Instance._CoinsWon;
			_endingQuantity = SelfInstantiatingSingleton<PlayerProgress>.Instance.TotalCoins;
			break;
		}

		// Rate covering the gap in the given time, e.g. 0 to 120 over 2 seconds gives 60 coins per
		// second; with no time at all the count ends on the next frame.
		_coinsPerSecond = duration > 0.0f ? (_endingQuantity - _quantityShown) / duration : float.PositiveInfinity;
		_isCounting = true;
		Label.text = ((int)_quantityShown).ToString();
	}

	private void Update()
	{
		if (_isCounting)
		{
			// Truncated to an int for display, so the label shows whole coins only.
			_quantityShown += Time.deltaTime * _coinsPerSecond;
			Label.text = _initialText.SetOrReplaceHashes(((int)_quantityShown).ToString());

			// Stops on reaching or passing the target, and the final write shows the exact end
			// value rather than an overshoot.
			if (_quantityShown >= _endingQuantity)
			{
				FinaliseCountup();
			}
		}

		// Reset the earlier stat when the total it counts to changes
		if (_StatToCountup == Type.TOTAL_GOLD && _endingQuantity != SelfInstantiatingSingleton<PlayerProgress>.Instance.TotalCoins)
		{
			_endingQuantity = SelfInstantiatingSingleton<PlayerProgress>.Instance.TotalCoins;
			// With zero duration the next frame finishes at once.
			StartTransition(0.0f);
		}
	}

	private void OnDisable()
	{
		// Leaves the label showing the final value if the object is disabled mid-count.
		FinaliseCountup();
	}

	private void FinaliseCountup()
	{
		_isCounting = false;
		Label.text = _initialText.SetOrReplaceHashes(_endingQuantity.ToString());
	}
}
