using UnityEngine;

/// <summary>
/// The sound prefab's script: one AudioSource per sound and the background music, kept across
/// scene loads. HomeCtrl and MenuCtrl make it only while there is none.
/// </summary>
public class AudioCtrl : MonoBehaviour
{
	public static AudioCtrl Instance;

	public AudioSource backgroundMusic;
	public AudioSource button;
	public AudioSource move;
	public AudioSource jump;
	public AudioSource slide;
	public AudioSource teleport;
	public AudioSource impact;
	public AudioSource die;
	public AudioSource earnCoin;
	public AudioSource coinCounter;
	public AudioSource giftDrop;
	public AudioSource machinePress;
	public AudioSource machineSpin;
	public AudioSource machineRotateFinish;
	public AudioSource oldHero;
	public AudioSource newHero;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		PlayBackgroundMusic();
	}

	/// <summary>
	/// Music plays only while the player has it on.
	/// </summary>
	public void PlayBackgroundMusic()
	{
		if (GameSound.BackgroundMusicEnabled && !backgroundMusic.isPlaying)
		{
			backgroundMusic.Play();
		}
	}

	public void StopBackgroundMusic()
	{
		backgroundMusic.Stop();
	}

	public void PauseBackgroundMusic()
	{
		backgroundMusic.Pause();
	}

	public void ResumeBackgroundMusic()
	{
		if (GameSound.BackgroundMusicEnabled)
		{
			backgroundMusic.UnPause();
		}
	}
}
