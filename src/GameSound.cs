using UnityEngine;

/// <summary>
/// The player's sound choices, kept in PlayerPrefs: sound effects and background music, both on
/// until switched off.
/// </summary>
public class GameSound
{
	const string SoundEffectKey = "_SOUND_EFFECT_ENABLED_";
	const string BackgroundMusicKey = "_BACKGROUND_MUSIC_ENABLED_";

	/// <summary>
	/// Writes the defaults for choices never made, so the saved data holds both flags.
	/// </summary>
	public static void Initialize()
	{
		if (!PlayerPrefs.HasKey(SoundEffectKey))
		{
			SoundeEffectEnabled = true;
		}
		if (!PlayerPrefs.HasKey(BackgroundMusicKey))
		{
			BackgroundMusicEnabled = true;
		}
	}

	public static bool SoundeEffectEnabled
	{
		get
		{
			return PlayerPrefs.GetInt(SoundEffectKey, 1) == 1;
		}
		set
		{
			PlayerPrefs.SetInt(SoundEffectKey, value ? 1 : 0);
		}
	}

	public static bool BackgroundMusicEnabled
	{
		get
		{
			return PlayerPrefs.GetInt(BackgroundMusicKey, 1) == 1;
		}
		set
		{
			PlayerPrefs.SetInt(BackgroundMusicKey, value ? 1 : 0);
		}
	}

	/// <summary>
	/// Plays the effect only while sound effects are on.
	/// </summary>
	public static void PlaySoundEffect(AudioSource source)
	{
		if (SoundeEffectEnabled)
		{
			source.Play();
		}
	}

	public static void StopAudio(AudioSource source)
	{
		source.Stop();
	}
}
