using UnityEngine;

/// <summary>
/// The game's language: the player's choice kept in PlayerPrefs, else the phone's language when
/// supported, else English.
/// </summary>
public class Localizer
{
	const string LanguageKey = "_LANGUAGE_";

	/// <summary>
	/// Keeps the starting language, so later changes of the phone's language do not move it.
	/// </summary>
	public static void Initialize()
	{
		if (!PlayerPrefs.HasKey(LanguageKey))
		{
			PlayerPrefs.SetString(LanguageKey, Language.ToString());
		}
	}

	public static SystemLanguage Language
	{
		get
		{
			SystemLanguage saved;
			if (System.Enum.TryParse(PlayerPrefs.GetString(LanguageKey, ""), out saved))
			{
				return saved;
			}
			if (System.Array.IndexOf(LocalizeSource.Instance.supportedLanguages(), Application.systemLanguage) >= 0)
			{
				return Application.systemLanguage;
			}
			return SystemLanguage.English;
		}
		set
		{
			PlayerPrefs.SetString(LanguageKey, value.ToString());
			EventManager.TriggerEvent("LANGUAGE_CHANGED", new EventManager.EventParams());
		}
	}
}
