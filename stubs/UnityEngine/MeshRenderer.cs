// Engine stand-in for MeshRenderer: renders the MeshFilter's mesh on the same object.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
