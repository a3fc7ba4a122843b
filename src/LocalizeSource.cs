using UnityEngine;

/// <summary>
/// The languages the game is laid out for (see MenuGameOverLocalizeCtrl); English is the default.
/// </summary>
public class LocalizeSource
{
	public static readonly LocalizeSource Instance = new LocalizeSource();

	private readonly SystemLanguage[] languages = new SystemLanguage[] {
		SystemLanguage.English,
		SystemLanguage.French,
		SystemLanguage.Japanese,
		SystemLanguage.Korean,
		SystemLanguage.Chinese,
		SystemLanguage.Portuguese
	};

	public SystemLanguage[] supportedLanguages()
	{
		return languages;
	}
}
