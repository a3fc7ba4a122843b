// Engine stand-in for AudioSource: play state over real time (a clip ends after its length unless looped); no sound is made.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		float startedAt = -1f;
		float pausedAfter = -1f;

		static float Now => Time.realtimeSinceStartup;

		public bool isPlaying => startedAt >= 0f && pausedAfter < 0f && (loop || clip != null && Now - startedAt < clip.length);

		/// <summary>Starts the clip from the beginning; without a clip nothing plays.</summary>
		public void Play()
		{
			if (clip == null)
				return;
			startedAt = Now;
			pausedAfter = -1f;
		}

		public void Stop()
		{
			startedAt = -1f;
			pausedAfter = -1f;
		}

		public void Pause()
		{
			if (isPlaying)
				pausedAfter = Now - startedAt;
		}

		public void UnPause()
		{
			if (pausedAfter >= 0f)
			{
				startedAt = Now - pausedAfter;
				pausedAfter = -1f;
			}
		}
	}
}
