// Engine stand-in for SkinnedMeshRenderer: a renderer holding its own mesh; no bones are posed.
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
		[SerializeField] Mesh mesh;

		public Mesh sharedMesh { get => mesh; set => mesh = value; }

		protected override Mesh BoundsMesh => mesh;
	}
}
