/*
 * Precomputes every block mesh variant once, so blocks only look up a finished body and border
 * pair. Awake registers the component as the static instance and builds 128 entries. Each entry
 * covers one combination of a two-bit side and five neighbour flags. GenerateSettings copies the
 * inspector values and zeroes the border widths that face an obscured neighbour. The private
 * Generate feeds those settings through MeshGenerator and stores the resulting arrays in the table
 * entry. GetIndex packs the same bits that the build loop unpacks, so the two must stay in step.
 */
using UnityEngine;

public class BlockMeshGenerator : MonoBehaviour {

	/// <summary>
	/// Pair handed to Block, with the block body and its separate border mesh.
	/// </summary>
	public class TwoMesh {
		public MeshGenerator.MeshData mesh;
		public MeshGenerator.MeshData borderMesh;
	};

	/// <summary>
	/// Per-variant copy of the inspector values, so zeroing borders for one variant leaves the
	/// component's own fields untouched.
	/// </summary>
	public class Settings {
		public MeshGenerator.Side side;
		public GameObject border;

		public float height = 0.6f;
		public float borderWidth = 0.02f;
		public float leftBorderWidth = 0.1f;
		public bool cullBackFaces = true;
		public Vector3 viewDirection = new Vector3(-1, -1, 1);
		public float topBorderLeftRight = 0.02f;
		public float topBorderNearFar = 0.02f;
		public float topBorderRightLeft = 0.045f;
		public float topBorderFarNear = 0.035f;
		public float sideBorderLeft = 0.02f;
		public float sideBorderTop = 0.02f;
		public float sideBorderRight = 0.02f;
		public float sideBorderBottom = 0.04f;
		public float sideLeftShallowBorder = 0.04f;
		public float sideRightShallowBorder = 0.06f;
	};
	
	/// <summary>
	/// Indexed by GetIndex, and null until Generate has run.
	/// </summary>
	private TwoMesh[] meshes;

	[Header("Common")]
	public float height = 0.6f;
	public float borderWidth = 0.02f;
	public float leftBorderWidth = 0.1f;
	public bool cullBackFaces = true;
	public Vector3 viewDirection = new Vector3(-1, -1, 1);

	[Header("Top Faces")]
	public float topBorderLeftRight = 0.02f;
	public float topBorderNearFar = 0.02f;
	public float topBorderRightLeft = 0.045f;
	public float topBorderFarNear = 0.035f;

	[Header("Side Faces")]
	public float sideBorderLeft = 0.02f;
	public float sideBorderTop = 0.02f;
	public float sideBorderRight = 0.02f;
	public float sideBorderBottom = 0.04f;
	public float sideLeftShallowBorder = 0.04f;
	public float sideRightShallowBorder = 0.06f;

	/// <summary>
	/// Set in Awake, so with several components the one that wakes last is used.
	/// </summary>
	public static BlockMeshGenerator instance = null;

	// Use this for initialization
	void Awake () {
		instance = this;

		Generate();
	}

	public void Generate () {
		var meshGen = new MeshGenerator();
		// The four top corners of a unit square at half height, in the same order as Block's
		// corner0 to corner3 positions.
		var bounds = new [] {
			/*0*/ new Vector3(-0.5f, height/2, -0.5f),
			/*1*/ new Vector3(+0.5f, height/2, -0.5f),
			/*2*/ new Vector3(+0.5f, height/2, +0.5f),
			/*3*/ new Vector3(-0.5f, height/2, +0.5f),
		};

		// Holds 128 entries: bits 0 to 1 give the side, then bit 2 left, bit 3 right, bit 4 front,
		// bit 5 back and bit 6 keepLeftSideBorder. For example, j = 37 means side 1 with left and
		// back obscured.
		meshes = new TwoMesh[1 << 7];
		for (int j = 0; j < (1 << 7); j++) {
			// GetIndex places (int)side in these same two bits, so lookups match this table only
			// for Side values 0 to 3.
			var side = (MeshGenerator.Side)(j & 3);
			var leftObscured = (j & 4) != 0;
			var rightObscured = (j & 8) != 0;
			var frontObscured = (j & 16) != 0;
			var backObscured = (j & 32) != 0;
			var keepLeftSideBorder = (j & 64) != 0;

			var data = new MeshGenerator.MeshData();
			var borderData = new MeshGenerator.MeshData();

			var tm = new TwoMesh();
			tm.mesh = data;
			tm.borderMesh = borderData;

			data.name = "Block " + j;
			borderData.name = "Block border " + j;

			// The entry is stored before it is filled; the private Generate writes into these same
			// objects.
			meshes[j] = tm;

			var settings = GenerateSettings(side, leftObscured, rightObscured, frontObscured, backObscured, keepLeftSideBorder);
			Generate(bounds, settings, ref data, ref borderData);
		}
	}

	/// <summary>
	/// Returns the shared table objects themselves, so callers read the arrays rather than changing
	/// them.
	/// </summary>
	public void GetMesh (MeshGenerator.Side side, bool leftObscured, bool rightObscured, bool frontObscured, bool backObscured, bool keepLeftSideBorder,
		out MeshGenerator.MeshData mesh, out MeshGenerator.MeshData borderMesh)
	{
		int index = GetIndex(side, leftObscured, rightObscured, frontObscured, backObscured, keepLeftSideBorder);
		var tm = meshes[index];
		mesh = tm.mesh;
		borderMesh = tm.borderMesh;
	}


	/// <summary>
	/// Each obscured neighbour removes the borders facing it. For example, rightObscured zeroes
	/// topBorderNearFar and sideBorderRight and turns the default view (-1,-1,1) into (0,-1,1).
	/// keepLeftSideBorder matters only when left is obscured, and then it keeps
	/// sideLeftShallowBorder.
	/// </summary>
	Settings GenerateSettings (MeshGenerator.Side side, bool leftObscured, bool rightObscured, bool frontObscured, bool backObscured, bool keepLeftSideBorder)
	{
		var s = new Settings();
		s.height = height;
		s.borderWidth = borderWidth;
		s.leftBorderWidth = leftBorderWidth;
		s.side = side;
		s.cullBackFaces = cullBackFaces;
		s.viewDirection = viewDirection;
		s.topBorderLeftRight = topBorderLeftRight;
		s.topBorderNearFar = topBorderNearFar;
		s.topBorderRightLeft = topBorderRightLeft;
		s.topBorderFarNear = topBorderFarNear;
		s.sideBorderLeft = sideBorderLeft;
		s.sideBorderTop = sideBorderTop;
		s.sideBorderRight = sideBorderRight;
		s.sideBorderBottom = sideBorderBottom;
		s.sideLeftShallowBorder = sideLeftShallowBorder;
		s.sideRightShallowBorder = sideRightShallowBorder;
		if (leftObscured) {
			if (keepLeftSideBorder) {
				s.topBorderFarNear = 0;
			} else {
				s.sideLeftShallowBorder = s.topBorderFarNear = 0;
			}
		}
		if (rightObscured) {
			s.topBorderNearFar = s.sideBorderRight = 0;
			s.viewDirection.x = 0;
		}
		if (frontObscured) {
			s.topBorderLeftRight = s.sideBorderLeft = 0;
			s.viewDirection.z = 0;
		}
		if (backObscured) {
			s.topBorderRightLeft = s.sideRightShallowBorder = 0;
		}
		return s;
	}

	void Generate (Vector3[] bounds, Settings settings, ref MeshGenerator.MeshData mesh, ref MeshGenerator.MeshData borderMesh)
	{
		var meshGen = new MeshGenerator();
		meshGen.Init(bounds, settings.side, settings.height, settings.borderWidth, settings.leftBorderWidth);
		meshGen.InitExtra(settings.cullBackFaces, settings.viewDirection);
		// The top widths are passed as FarNear, LeftRight, NearFar, RightLeft, which differs from
		// their declaration order.
		meshGen.InitExtraTopBorder(settings.topBorderFarNear, settings.topBorderLeftRight, settings.topBorderNearFar, settings.topBorderRightLeft);
		meshGen.InitExtraSideBorder(settings.sideBorderLeft, settings.sideBorderTop, settings.sideBorderRight, settings.sideBorderBottom, settings.sideLeftShallowBorder, settings.sideRightShallowBorder);

		var result = meshGen.Generate();

		mesh.vertices = result.mesh.vertices;
		mesh.uv = result.mesh.uv;
		mesh.triangles = result.mesh.triangles;
		mesh.normals = result.mesh.normals;

		borderMesh.vertices = result.border.vertices;
		borderMesh.uv = result.border.uv;
		borderMesh.triangles = result.border.triangles;
		borderMesh.normals = result.border.normals;
	}

	/// <summary>
	/// Inverse of the loop's decoding; for example, side 2 with right and front obscured gives 2 |
	/// 8 | 16 = 26.
	/// </summary>
	int GetIndex (MeshGenerator.Side side, bool leftObscured, bool rightObscured, bool frontObscured, bool backObscured, bool keepLeftSideBorder) {
		int index = (int)side;
		if (leftObscured) {
			index |= 1 << 2;
		}
		if (rightObscured) {
			index |= 1 << 3;
		}
		if (frontObscured) {
			index |= 1 << 4;
		}
		if (backObscured) {
			index |= 1 << 5;
		}
		if (keepLeftSideBorder) {
			index |= 1 << 6;
		}
		return index;
	}
}
