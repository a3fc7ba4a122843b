/*
 * Builds an obstacle's block mesh and border mesh with MeshGenerator. CopySettings copies the
 * inspector fields into a Settings object. The parameterless Generate takes the outline from
 * topBounds, and the int overload builds a rectangle, both at y = height/2. The three-argument
 * Generate configures MeshGenerator, runs it and writes its two meshes into this object's
 * MeshFilter and the border object's MeshFilter.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour {
	
	public MeshGenerator.Side side;
	
	
	[Header("Common")]
	
	/// The total height of the obstacle at the edges
	public float height = 0.6f;
	
	/// The width for the top faces
	public float borderWidth = 0.02f;
	
	/// The width for the side face
	public float leftBorderWidth = 0.1f; 
	
	
	public bool cullBackFaces = true;
	
	/// With a purely orthographic camera doesn't matter, but
	/// the direction that is used when projecting a triangle
	/// onto a plane to check if it is backfacing or not.
	public Vector3 viewDirection = new Vector3(-1f, -1f, 1f); 

	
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
	
	
	
	[Header("Debug")]
	
	public bool drawBounds = true;
	
	public GameObject border;
	
	
	public Transform[] topBounds;

	
	/// <summary>
	/// Holds the same generation parameters as the inspector fields; the three-argument Generate
	/// reads only this object, so a caller can supply values without touching the component.
	/// </summary>
	public class Settings {
		public MeshGenerator.Side side;
		public GameObject border;
		
		
		
		
		/// The total height of the obstacle at the edges
		public float height = 0.6f;
		
		/// The width for the top faces
		public float borderWidth = 0.02f;
		
		/// The width for the side face
		public float leftBorderWidth = 0.1f; 
		
		
		public bool cullBackFaces = true;
		
		/// With a purely orthographic camera doesn't matter, but
		/// the direction that is used when projecting a triangle
		/// onto a plane to check if it is backfacing or not.
		public Vector3 viewDirection = new Vector3(-1f, -1f, 1f); 

		
		
		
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
	}

	public void Generate()
	{
		Vector3[] bounds = new Vector3[topBounds.Length];
		for (int i = 0; i < topBounds.Length; ++i)
		{
			// Local positions keep the outline relative to this object; y is overwritten, so
			// height 0.6 gives 0.3.
			bounds[i] = topBounds[i].localPosition;
			bounds[i].y = height  / 2f;
		}

		Generate(bounds, CopySettings());
	}
	
	public void Generate(int width)
	{
		// Depth comes from the world z of entries 0 and 2, so topBounds needs at least three
		// entries, with those two on opposite z sides.
		float depth = Mathf.Abs(topBounds[0].position.z - topBounds[2].position.z);

		Vector3[] bounds = new Vector3[4];
		// Corners loop (-x,-z), (+x,-z), (+x,+z), (-x,+z) around the origin; the int width is
		// halved as a float, so width 3 spans x from -1.5 to 1.5.
		bounds[0] = new Vector3(-width / 2f, height / 2f, -depth / 2f);
		bounds[1] = new Vector3(width / 2f, height / 2f, -depth / 2f);
		bounds[2] = new Vector3(width / 2f, height / 2f, depth / 2f);
		bounds[3] = new Vector3(-width / 2f, height / 2f, depth / 2f);

		Generate(bounds, CopySettings());
	}
	
	public void Generate(Vector3[] bounds, Settings settings) {
		MeshGenerator gen = new MeshGenerator();
		gen.Init(bounds, settings.side, settings.height, settings.borderWidth, settings.leftBorderWidth);
		gen.InitExtra(settings.cullBackFaces, settings.viewDirection);
		// Top borders are passed far-near first, which differs from their field order.
		gen.InitExtraTopBorder(settings.topBorderFarNear, settings.topBorderLeftRight, settings.topBorderNearFar, settings.topBorderRightLeft);
		gen.InitExtraSideBorder(settings.sideBorderLeft, settings.sideBorderTop, settings.sideBorderRight, settings.sideBorderBottom, settings.sideLeftShallowBorder, settings.sideRightShallowBorder);

		MeshGenerator.Output output = gen.Generate();

		MeshFilter mf = GetComponent<MeshFilter>();
		
		// Only a MeshFilter is added here; no renderer is added.
		if (mf == null)
			mf = gameObject.AddComponent<MeshFilter>();

		if (mf.sharedMesh == null)
			mf.sharedMesh = new Mesh();

		Mesh msh = mf.sharedMesh;
		
		// The existing mesh is cleared and refilled in place, so any object sharing it changes
		// too; clearing first stops old triangles from indexing past the new vertex count.
		msh.Clear();
		msh.vertices = output.mesh.vertices;
		msh.uv = output.mesh.uv;
		msh.triangles = output.mesh.triangles;
		msh.normals = output.mesh.normals;
		msh.name = "Block";

		// No MeshFilter is added to the border object, so it must already have one.
		mf = settings.border.GetComponent<MeshFilter>();
		
		if (mf.sharedMesh == null)
			mf.sharedMesh = new Mesh();

		msh = mf.sharedMesh;
		
		msh.Clear();
		msh.vertices = output.border.vertices;
		msh.uv = output.border.uv;
		msh.triangles = output.border.triangles;
		msh.normals = output.border.normals;
		msh.name = "Block Border";
	}
	
	void OnDrawGizmos() {
		Gizmos.color = Color.green;

		if (drawBounds && topBounds != null && topBounds.Length > 0)
		{
			for (int i = 0; i < topBounds.Length; ++i)
			{
				Vector3 v1 = topBounds[i].position;
				// The last point connects back to the first, which closes the outline.
				Vector3 v2 = topBounds [(i < (topBounds.Length - 1)) ? (i + 1) : 0].position;
				// y matches the height/2 top used by Generate, offset by this object's world y.
				v1.y = v2.y = height / 2f + transform.position.y;

				Gizmos.DrawLine(v1, v2);
			}
		}
	}

	public Settings CopySettings()
	{
		Settings ret = new Settings();
		ret.height = height;
		ret.borderWidth = borderWidth;
		ret.leftBorderWidth = leftBorderWidth;
		ret.side = this.side;
		// border is copied as a reference, so the copy still points at the same GameObject.
		ret.border = border;
		ret.cullBackFaces = cullBackFaces;
		ret.viewDirection = viewDirection;
		
		ret.topBorderLeftRight = topBorderLeftRight;
		ret.topBorderNearFar = topBorderNearFar;
		ret.topBorderRightLeft = topBorderRightLeft;
		ret.topBorderFarNear = topBorderFarNear;
		
		ret.sideBorderLeft = sideBorderLeft;
		ret.sideBorderTop = sideBorderTop;
		ret.sideBorderRight = sideBorderRight;
		ret.sideBorderBottom = sideBorderBottom;
		ret.sideLeftShallowBorder = sideLeftShallowBorder;
		ret.sideRightShallowBorder = sideRightShallowBorder;

		return ret;
	}
}
