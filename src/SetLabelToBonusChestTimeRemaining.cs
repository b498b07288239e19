/*
 * Each frame rebuilds this object's UILabel text from its original text and the bonus chest
 * countdown.
 */
using UnityEngine;

public class SetLabelToBonusChestTimeRemaining : MonoBehaviour
{
    private UILabel Label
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
    private UILabel _label;
    private string _initialString = string.Empty;

    private void Update()
    {
        // C# evaluates Label before the right side, so _initialString is captured before it is
        // read.
        Label.text = _initialString.SetOrReplaceHashes(LootChestController.Instance.TimeToNextBonusChest);
    }
}
