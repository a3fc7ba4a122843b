/*
 * Rebuilds one block's body and border meshes from the shared BlockMeshGenerator, then shows or
 * hides four corner markers. Generate asks the generator for the prebuilt pair that matches this
 * block's side and neighbour flags. It copies that pair's arrays into the two MeshFilters,
 * creating each Mesh the first time. Set the flags and corners before calling Generate. The
 * generator's Awake must already have run, because Awake sets instance and fills its lookup table.
 * Reset clears every flag so the block can be set up again.
 */
using UnityEngine;

public class Block : MonoBehaviour {
	public GameObject border;
	public MeshGenerator.Side side;

	public bool leftObscured;
	public bool rightObscured;
	public bool frontObscured;
	public bool backObscured;
	public bool keepLeftSideBorder;

	public Transform corner0;
	public Transform corner1;
	public Transform corner2;
	public Transform corner3;

	/// <summary>
	/// Bit mask for the corner markers, bit 0 to bit 3 for corner0 to corner3; for example 5 shows
	/// corner0 and corner2 only.
	/// </summary>
	public int corners;

	/// <summary>
	/// Set on the first ShowConers call, so corner sizes and positions are computed once from the
	/// generator's current widths.
	/// </summary>
	private bool cornersInited;

	public void Generate () {
		var mesh 	 = new MeshGenerator.MeshData();
		var border 	 = new MeshGenerator.MeshData();

		BlockMeshGenerator.instance.GetMesh(side, leftObscured, rightObscured, frontObscured, backObscured, keepLeftSideBorder, out mesh, out border);

		// The existing sharedMesh is reused, and Clear runs before new vertices are assigned so
		// old triangle indices never point past a shorter vertex array.
		var meshToFill = GetComponent<MeshFilter>().sharedMesh;
		if (meshToFill == null) {
			meshToFill = new Mesh();
			meshToFill.name = "Block";
			GetComponent<MeshFilter>().sharedMesh = meshToFill;
		}
		meshToFill.Clear();
		meshToFill.vertices = mesh.vertices;
		meshToFill.triangles = mesh.triangles;
		meshToFill.uv = mesh.uv;
		meshToFill.normals = mesh.normals;

		// this.border is the GameObject field; the local border holds the border MeshData.
		meshToFill = this.border.GetComponent<MeshFilter>().sharedMesh;
		if (meshToFill == null) {
			meshToFill = new Mesh();
			meshToFill.name = "Block Border";
			this.border.GetComponent<MeshFilter>().sharedMesh = meshToFill;
		}
		meshToFill.Clear();
		meshToFill.vertices = border.vertices;
		meshToFill.triangles = border.triangles;
		meshToFill.uv = border.uv;
		meshToFill.normals = border.normals;

		ShowConers();
	}

	void ShowConers ()
	{
		corner0.gameObject.SetActive((corners & 1) != 0);
		corner1.gameObject.SetActive((corners & 2) != 0);
		corner2.gameObject.SetActive((corners & 4) != 0);
		corner3.gameObject.SetActive((corners & 8) != 0);

		var gen = BlockMeshGenerator.instance;
		// Lifts the corners just above the top face; with height 0.6 this gives 0.3005.
		var h = gen.height/2 + 0.0005f;

		if (!cornersInited)
		{
			cornersInited = true;
			// Each corner is a quad sized by the two top border widths that meet there and centred
			// half its size in from the block edge; with defaults corner0 sits at x -0.4825, z
			// -0.49.
			corner0.localScale = new Vector3(gen.topBorderFarNear, gen.topBorderLeftRight, 1f);
			corner0.localPosition = new Vector3(-0.5f + gen.topBorderFarNear / 2f, h, -0.5f + gen.topBorderLeftRight / 2f);

			corner1.localScale = new Vector3(gen.topBorderNearFar, gen.topBorderLeftRight, 1f);
			corner1.localPosition = new Vector3(0.5f - gen.topBorderNearFar / 2f, h, -0.5f + gen.topBorderLeftRight / 2f);

			corner2.localScale = new Vector3(gen.topBorderNearFar, gen.topBorderRightLeft, 1f);
			corner2.localPosition = new Vector3(0.5f - gen.topBorderNearFar / 2f, h, 0.5f - gen.topBorderRightLeft / 2f);

			corner3.localScale = new Vector3(gen.topBorderFarNear, gen.topBorderRightLeft, 1f);
			corner3.localPosition = new Vector3(-0.5f + gen.topBorderFarNear / 2f, h, 0.5f - gen.topBorderRightLeft / 2f);
		}
	}

	/// <summary>
	/// Unity also calls Reset in the editor when the component is added or reset.
	/// </summary>
	public void Reset ()
	{
		leftObscured = rightObscured = frontObscured = backObscured = false;
		keepLeftSideBorder = false;
		side = MeshGenerator.Side.NONE;
		corners = 0;

	}

}
