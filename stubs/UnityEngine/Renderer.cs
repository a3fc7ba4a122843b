// Engine stand-in for Renderer: material and shadow settings and world bounds; nothing is drawn.
using UnityEngine.Rendering;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public ShadowCastingMode shadowCastingMode = ShadowCastingMode.On;
		public bool receiveShadows = true;
		public bool useLightProbes = true;
		[SerializeField] Material shared;
		[System.NonSerialized] Material own;

		public Material sharedMaterial { get => shared; set => shared = value; }

		/// <summary>This renderer's own copy of its material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (shared != null && !ReferenceEquals(shared, own))
				{
					own = new Material(shared);
					own.name = shared.name + " (Instance)";
					shared = own;
				}
				return shared;
			}
			set { shared = own = value; }
		}

		Mesh BoundsMesh
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				return filter != null ? filter.sharedMesh : null;
			}
		}

		/// <summary>World-space box around the mesh bounds' corners as the transform places them.</summary>
		public Bounds bounds
		{
			get
			{
				Mesh mesh = BoundsMesh;
				if (mesh == null)
					return new Bounds(transform.position, Vector3.zero);
				Bounds local = mesh.bounds;
				Vector3 lo = local.min, hi = local.max;
				Bounds world = new Bounds(transform.TransformPoint(lo), Vector3.zero);
				for (int i = 1; i < 8; i++)
					world.Encapsulate(transform.TransformPoint(new Vector3((i & 1) == 0 ? lo.x : hi.x, (i & 2) == 0 ? lo.y : hi.y, (i & 4) == 0 ? lo.z : hi.z)));
				return world;
			}
		}
	}
}
