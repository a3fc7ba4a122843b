using UnityEngine;

/// <summary>
/// The languages the game is laid out for (see MenuGameOverLocalizeCtrl); English is the default.
/// </summary>
public class LocalizeSource
{
	private static LocalizeSource instance = null;

	public static LocalizeSource Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new LocalizeSource();
			}
			return instance;
		}
	}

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
