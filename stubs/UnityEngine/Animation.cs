// Engine stand-in for Animation (the legacy player): named clip states and which of them play; no pose is sampled.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// <summary>The state of that name, null if there is none.</summary>
		public AnimationState this[string name]
		{
			get
			{
				return states.TryGetValue(name, out AnimationState s) ? s : null;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState(clip, newName);
		}

		/// <summary>Plays the named state and stops the others; false when there is no such state.</summary>
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState s in states.Values)
				if (s != state)
					Stop(s.name);
			state.enabled = true;
			return true;
		}

		/// <summary>A copy of the named state that plays after the ones playing now.</summary>
		public AnimationState PlayQueued(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
				return null;
			return new AnimationState(state.clip, animation + " - Queued Clone") { speed = state.speed, wrapMode = state.wrapMode, enabled = true };
		}

		public void Stop(string name)
		{
			AnimationState state = this[name];
			if (state != null)
			{
				state.enabled = false;
				state.time = 0f;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState state = this[name];
			return state != null && state.enabled;
		}
	}
}
