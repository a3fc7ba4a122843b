/*
 * Lays out 16 points of a unit-square top face at a fixed height, with inset border lines along
 * its edges, and takes all parameters from static fields. Generate fills four columns of four
 * points: 0–3 on the left edge x = -0.5, 4–7 moved right by topBorderFarNear, 8–11 moved left from
 * the right edge by topBorderNearFar, and 12–15 on the right edge x = 0.5.
 */
using UnityEngine;

public class TopFace {
	/// <summary>
	/// Static, so every Generate call uses whatever these fields last held.
	/// </summary>
	public static float height = 0.8f;

	public static float topBorderLeftRight = 0.02f; 
	public static float topBorderNearFar = 0.02f; 
	public static float topBorderRightLeft = 0.045f; 
	public static float topBorderFarNear = 0.035f; 

	public static bool leftObscured;
	public static bool rightObscured;
	public static bool frontObscured;
	public static bool backObscured;
	public static bool bottomLeftConner;
	public static bool bottomRightConner;
	public static bool topRightConner;
	public static bool topLeftConner;

	public class Output {
		public Mesh mesh;
		public Mesh border;
	}

	public static Output Generate()
	{
		Output output = new Output();
		// top face
		Vector3[] verts = new Vector3[16];

		// setup top surface
		Vector3 topLeft = new Vector3(-0.5f, height, -0.5f);
		Vector3 bottomLeft = new Vector3(-0.5f, height, 0.5f);
		Vector3 topRight = new Vector3(0.5f, height, -0.5f);
		Vector3 bottomRight = new Vector3(0.5f, height, 0.5f);

		verts[0] = topLeft;
		// Along z, point 1 sits topBorderLeftRight in from z = -0.5 and point 2 sits
		// topBorderRightLeft in from z = 0.5, giving -0.48 and 0.455 with the defaults.
		verts[1] = topLeft + Vector3.forward * topBorderLeftRight;
		verts[2] = bottomLeft - Vector3.forward * topBorderRightLeft;
		verts[3] = bottomLeft;

		verts[4] = verts[0] + Vector3.right * topBorderFarNear;
		verts[5] = verts[1] + Vector3.right * topBorderFarNear;
		verts[6] = verts[2] + Vector3.right * topBorderFarNear;
		verts[7] = verts[3] + Vector3.right * topBorderFarNear;

		verts[12] = topRight;
		verts[13] = topRight + Vector3.forward * topBorderLeftRight;
		verts[14] = bottomRight - Vector3.forward * topBorderRightLeft;
		verts[15] = bottomRight;

		verts[8] = verts[12] - Vector3.right * topBorderNearFar;
		verts[9] = verts[13] - Vector3.right * topBorderNearFar;
		verts[10] = verts[14] - Vector3.right * topBorderNearFar;
		verts[11] = verts[15] - Vector3.right * topBorderNearFar;

		return output;
	}

	void AddRectangle(int i0, int i1, int i2, int i3, int[] triangles, int index)
	{
	}
}
