// Engine stand-in for SkinnedMeshRenderer: the renderer of an animated model; no bones are posed.
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
	}
}
