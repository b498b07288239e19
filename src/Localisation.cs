using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Picks the text of TranslatableStrings for the current locale. Each locale's strings are a table
/// asset at Resources/Localisation/&lt;locale&gt;; a locale without one shows the texts as written.
/// </summary>
public class Localisation
{
	public enum eTranslationMode
	{
		Default,
		// Shows each string's key instead of its text.
		Raw,
	}

	/// <summary>
	/// A locale's strings: each entry's key and its text in that language.
	/// </summary>
	public class Table : ScriptableObject
	{
		public TranslatableString[] _Strings = new TranslatableString[0];
	}

	private static Localisation _instance;

	private string _currentLocale;
	private Dictionary<string, string> _texts = new Dictionary<string, string>();

	public Localisation()
	{
		TranslationMode = eTranslationMode.Default;
		CurrentLocale = "en_US";
	}

	public static Localisation Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new Localisation();
			}
			return _instance;
		}
	}

	public eTranslationMode TranslationMode { get; set; }

	public string CurrentLocale
	{
		get { return _currentLocale; }
		set
		{
			_currentLocale = value;
			_texts.Clear();
			Table table = Resources.Load("Localisation/" + value, typeof(Table)) as Table;
			if (table != null)
			{
				foreach (TranslatableString entry in table._Strings)
				{
					_texts[entry.Key] = entry._Text;
				}
			}
		}
	}

	/// <summary>
	/// The current locale's text for the key, or the fallback when the locale has none.
	/// </summary>
	public string Translate(string key, string fallback)
	{
		if (TranslationMode == eTranslationMode.Raw)
		{
			return key;
		}
		string text;
		return key != null && _texts.TryGetValue(key, out text) ? text : fallback;
	}
}
