using System;

/// <summary>
/// A text shown to the player, looked up by key in the current locale's string table. With no
/// key the text itself is the key; with no entry the text is shown as written.
/// </summary>
[Serializable]
public class TranslatableString
{
	public string _Key;
	public string _Text;

	public TranslatableString()
	{
	}

	public TranslatableString(string text)
	{
		_Text = text;
	}

	public string Key
	{
		get { return string.IsNullOrEmpty(_Key) ? _Text : _Key; }
	}

	public string Translate()
	{
		return Localisation.Instance.Translate(Key, _Text);
	}
}
