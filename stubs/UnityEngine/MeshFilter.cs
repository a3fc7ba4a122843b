// Engine stand-in for MeshFilter: the mesh a renderer shows.
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		[SerializeField] Mesh shared;

		public Mesh sharedMesh { get => shared; set => shared = value; }

		public Mesh mesh
		{
			set { shared = value; }
		}
	}
}
