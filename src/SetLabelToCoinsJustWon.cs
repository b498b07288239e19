/*
 * Each frame rewrites the label from its original text, filled via SetOrReplaceHashes with the
 * current round data's CoinsForFight.
 */
using UnityEngine;

public class SetLabelToCoinsJustWon : MonoBehaviour 
{
	UILabel _label;
	string _initialString = string.Empty;

	UILabel Label
	{
		get
		{
			if(_label == null)
			{
				_label = GetComponent<UILabel>();
				_initialString = _label.text;
			}
			return _label;
		}
	}

	void Update () 
	{
		Label.text = _initialString.SetOrReplaceHashes(SceneSingleton<RoundController>.Instance._RoundData.CoinsForFight.ToString());
	}
}
