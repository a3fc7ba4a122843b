// Engine stand-in for AsyncOperation: a scene loading in the background; a coroutine can yield it to wait.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal readonly int sceneIndex;

		internal AsyncOperation(int sceneIndex)
		{
			this.sceneIndex = sceneIndex;
		}

		public bool isDone { get; internal set; }

		/// <summary>Stops at 0.9 while allowSceneActivation is false, as the engine's does.</summary>
		public float progress { get; internal set; }

		public bool allowSceneActivation { get; set; } = true;
	}
}
