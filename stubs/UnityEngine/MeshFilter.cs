// Engine stand-in for MeshFilter: the mesh a renderer shows; `mesh` gives this filter its own copy on first use.
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		[SerializeField] Mesh shared;
		[System.NonSerialized] Mesh own;

		public Mesh sharedMesh { get => shared; set => shared = value; }

		public Mesh mesh
		{
			get
			{
				if (shared == null)
					shared = own = new Mesh();
				else if (!ReferenceEquals(shared, own))
					shared = own = shared.Copy();
				return shared;
			}
			set { shared = own = value; }
		}
	}
}
