// Engine stand-in for AnimationState: one clip's playback settings inside an Animation.
namespace UnityEngine
{
	public class AnimationState
	{
		public AnimationState(AnimationClip clip, string name)
		{
			this.clip = clip;
			this.name = name;
		}

		public AnimationClip clip { get; }
		public string name { get; }
		public float length => clip.length;
		public float speed = 1f;
		public float time;
		public WrapMode wrapMode;
		/// <summary>True while the state plays.</summary>
		public bool enabled;
	}
}
