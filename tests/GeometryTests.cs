// The geometry the scenes build their blocks, land and buildings from: outlines, insets, caps, meshes.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GeometryTests
{
	// An L of three unit cells: (0,0)-(2,1) plus (0,1)-(1,2), corners anticlockwise.
	static readonly Vector2[] L = { new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 1), new Vector2(1, 1), new Vector2(1, 2), new Vector2(0, 2) };

	static Vector3[] Outline(Vector2[] points, float y)
	{
		Vector3[] outline = new Vector3[points.Length];
		for (int i = 0; i < points.Length; i++)
			outline[i] = new Vector3(points[i].x, y, points[i].y);
		return outline;
	}

	[Fact]
	public void EarCutCutsAConcaveOutlineIntoNMinus2TrianglesCoveringIt()
	{
		// Six corners give 6 - 2 = 4 triangles, as index triples into L.
		Screw.EarCut cut = new Screw.EarCut(L);
		cut.Triangulate();
		int[] ts = cut.Triangles;

		Assert.Equal(4 * 3, ts.Length);
		float area = 0;
		for (int i = 0; i < ts.Length; i += 3)
		{
			Vector2 a = L[ts[i]], b = L[ts[i + 1]], c = L[ts[i + 2]];
			// Each triangle's area is half the absolute cross product. The sum must be 3, the L's
			// three unit cells, so a missing or doubled triangle changes it.
			area += Mathf.Abs((b.x - a.x) * (c.y - a.y) - (c.x - a.x) * (b.y - a.y)) / 2;
		}
		Assert.Equal(3f, area, 4);
	}

	[Fact]
	public void EdgerInsetsEachCornerByTheWidthInInputOrder()
	{
		Edger edger = new Edger();
		// The unit square's corners go in order: three to Start with width 0.1, one to Feed, then
		// Close. Each inset corner moves 0.1 inward on x and z, so (0,0,0) becomes (0.1,0,0.1).
		edger.Start(new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 0, 1), 0.1f).Feed(new Vector3(0, 0, 1)).Close();
		Vector3[] edges = edger.Edges;

		Assert.Equal(4, edges.Length);
		Fresh.Near(new Vector3(0.1f, 0, 0.1f), edges[0]);
		Fresh.Near(new Vector3(0.9f, 0, 0.1f), edges[1]);
		Fresh.Near(new Vector3(0.9f, 0, 0.9f), edges[2]);
		Fresh.Near(new Vector3(0.1f, 0, 0.9f), edges[3]);
	}

	[Fact]
	public void EdgerInsetsAPointOnAStraightEdgeSquareToIt()
	{
		Edger edger = new Edger();
		// The midpoint (0.5,0,0) lies on a straight edge, so it moves 0.1 straight inward to
		// (0.5,0,0.1). Index 3 is the corner (1,0,1) and index 4 the far midpoint.
		edger.Start(new Vector3(0, 0, 0), new Vector3(0.5f, 0, 0), new Vector3(1, 0, 0), 0.1f).Feed(new Vector3(1, 0, 1)).Feed(new Vector3(0.5f, 0, 1)).Feed(new Vector3(0, 0, 1)).Close();
		Vector3[] edges = edger.Edges;

		Assert.Equal(6, edges.Length);
		Fresh.Near(new Vector3(0.5f, 0, 0.1f), edges[1]);
		Fresh.Near(new Vector3(0.9f, 0, 0.9f), edges[3]);
		Fresh.Near(new Vector3(0.5f, 0, 0.9f), edges[4]);
	}

	[Fact]
	public void MeshGeneratorGivesAWallPerEdgeACapAndTheirBorders()
	{
		MeshGenerator.Output output = new MeshGenerator()
			.Init(Outline(L, 0.3f), MeshGenerator.Side.NONE, 0.6f, 0.02f, 0.1f)
			.InitExtra(false, Vector3.zero)
			.Generate();

		// 6 walls of 4 vertices and 2 triangles, a cap of 6 vertices and 4 triangles.
		Assert.Equal(6 * 4 + 6, output.mesh.vertices.Length);
		// 16 triangles give 48 indices.
		Assert.Equal((6 * 2 + 4) * 3, output.mesh.triangles.Length);
		// Every vertex needs its own normal and UV, so all three arrays have the same length.
		Assert.Equal(output.mesh.vertices.Length, output.mesh.normals.Length);
		Assert.Equal(output.mesh.vertices.Length, output.mesh.uv.Length);
		// Each wall frame: 8 vertices, 8 triangles; each cap edge strip: 4 vertices, 2 triangles.
		Assert.Equal(6 * 8 + 6 * 4, output.border.vertices.Length);
		Assert.Equal((6 * 8 + 6 * 2) * 3, output.border.triangles.Length);
		// No triangle may point past the vertex array.
		Assert.All(output.mesh.triangles, t => Assert.InRange(t, 0, output.mesh.vertices.Length - 1));
	}

	[Fact]
	public void BlockVariantsDropTheWallsFacingAwayOrAgainstANeighbour()
	{
		Fresh.Start();
		// BlockMeshGenerator is a component, so it needs a GameObject, made after Fresh.Start.
		BlockMeshGenerator gen = new GameObject("blocks").AddComponent<BlockMeshGenerator>();
		MeshGenerator.MeshData mesh, border;

		// Seen from (-1,-1,1) only the near (-z) and right (+x) walls of a free block show.
		gen.GetMesh(MeshGenerator.Side.NONE, false, false, false, false, false, out mesh, out border);
		// Two walls of 4 plus a 4-vertex cap give 12 vertices and (4 + 2) * 3 = 18 indices. The
		// border has 2 * 8 + 4 * 4 = 32 vertices.
		Assert.Equal(2 * 4 + 4, mesh.vertices.Length);
		Assert.Equal((2 * 2 + 2) * 3, mesh.triangles.Length);
		Assert.Equal(2 * 8 + 4 * 4, border.vertices.Length);

		// Each flag set here drops one more wall's 4 vertices: 8 with one wall left, then 4 for
		// the cap alone.
		gen.GetMesh(MeshGenerator.Side.NONE, false, true, false, false, false, out mesh, out border);
		Assert.Equal(4 + 4, mesh.vertices.Length);
		gen.GetMesh(MeshGenerator.Side.NONE, false, true, true, false, false, out mesh, out border);
		Assert.Equal(4, mesh.vertices.Length);
	}

	[Fact]
	public void BlockLeftSideWidensTheLeftBorderToLeftBorderWidth()
	{
		Fresh.Start();
		BlockMeshGenerator gen = new GameObject("blocks").AddComponent<BlockMeshGenerator>();
		MeshGenerator.MeshData plain, left, border;
		gen.GetMesh(MeshGenerator.Side.NONE, false, false, false, false, false, out plain, out border);
		gen.GetMesh(MeshGenerator.Side.LEFT, false, false, false, false, false, out left, out border);

		// The plain block's left edge reaches past x -0.45. With Side.LEFT, its leftmost vertex is
		// exactly -0.5 + leftBorderWidth.
		Assert.True(MinX(plain.vertices) < -0.45f);
		Assert.Equal(-0.5f + gen.leftBorderWidth, MinX(left.vertices), 4);
	}

	static float MinX(Vector3[] vs)
	{
		float min = float.MaxValue;
		foreach (Vector3 v in vs)
			min = Mathf.Min(min, v.x);
		return min;
	}

	[Fact]
	public void MeshesBuildsEveryVariantWithItsVisibleWalls()
	{
		Fresh.Start();
		Meshes meshes = ScriptableObject.CreateInstance<Meshes>();
		meshes.Generate();
		Mesh mesh, border;

		Assert.Equal(128, meshes.meshes.Length);
		// With this flag set, one wall and the cap remain: 8 vertices and (2 + 2) * 3 = 12
		// indices.
		meshes.GetMesh(MeshGenerator.Side.NONE, false, false, true, false, false, out mesh, out border);
		Assert.Equal(4 + 4, mesh.vertices.Length);
		Assert.Equal((2 + 2) * 3, mesh.triangles.Length);
	}

	// Solid cells: row 0 "XX.X", row 1 "X..X": an L of three cells and a column of two.
	static readonly string[] Grid = { "XX.X", "X..X" };

	/// <summary>
	/// Each character becomes a cell at (column, 0, row). Only the first four columns are read.
	/// </summary>
	static List<List<BoundGenerator.Cell>> BoundCells(string[] grid)
	{
		List<List<BoundGenerator.Cell>> rows = new List<List<BoundGenerator.Cell>>();
		for (int r = 0; r < grid.Length; r++)
		{
			rows.Add(new List<BoundGenerator.Cell>());
			for (int c = 0; c < 4; c++)
				rows[r].Add(new BoundGenerator.Cell { pos = new Vector3(c, 0, r), isSolid = grid[r][c] == 'X' });
		}
		return rows;
	}

	[Fact]
	public void BoundGeneratorOutlinesEachConnectedPieceFromItsNearLeftCorner()
	{
		List<List<BoundGenerator.Cell>> rows = BoundCells(Grid);

		// The last two arguments are the row range to label, here every row.
		List<BoundGenerator.Output> pieces = BoundGenerator.Generate(rows, 0, rows.Count);

		Assert.Equal(2, pieces.Count);
		// The bounds lie at y 0.3, and a cell's edges are 0.5 either side of its centre. The L's
		// outline runs from (-0.5,-0.5) through six corners, and the column at x 3 spans 2.5..3.5
		// by -0.5..1.5.
		AssertOutline(pieces[0].bounds, 0.3f, -0.5f, -0.5f, 1.5f, -0.5f, 1.5f, 0.5f, 0.5f, 0.5f, 0.5f, 1.5f, -0.5f, 1.5f);
		Assert.Equal(3, pieces[0].cells.Count);
		AssertOutline(pieces[1].bounds, 0.3f, 2.5f, -0.5f, 3.5f, -0.5f, 3.5f, 1.5f, 2.5f, 1.5f);
		Assert.Equal(2, pieces[1].cells.Count);
	}

	[Fact]
	public void BoundGeneratorKeepsANewPieceApartFromAPieceLabelledByAnEarlierCall()
	{
		List<List<BoundGenerator.Cell>> rows = BoundCells(new string[] { "X...", "X..X" });
		// The first call labels only row 0. In row 1, the cell at column 0 touches that labelled
		// piece, and the cell at column 3 must still come back as its own piece.
		BoundGenerator.Generate(rows, 0, 1);

		Assert.Equal(2, BoundGenerator.Generate(rows, 1, 2).Count);
	}

	[Fact]
	public void VerticesGeneratorOutlinesEachConnectedPiece()
	{
		List<List<Vector3>> outlines = VerticesGenerator.Get(Cells(Grid));

		Assert.Equal(2, outlines.Count);
		// Corners land on whole numbers, with a cell at (c, r) spanning c..c+1. Each outline
		// starts at the far end of its first row's run: (2,0) for the L, (4,0) for the column.
		AssertOutline(outlines[0], 0, 2, 0, 2, 1, 1, 1, 1, 2, 0, 2, 0, 0);
		AssertOutline(outlines[1], 0, 4, 0, 4, 2, 3, 2, 3, 0);
	}

	[Fact]
	public void VerticesGeneratorKeepsPiecesThatStartWithARunApart()
	{
		// Rows 1 and 3 each hold a run at columns 1-2 with an empty row between, so they form two
		// pieces.
		Assert.Equal(2, VerticesGenerator.Get(Cells(new string[] { "....", ".XX.", "....", ".XX." })).Count);
	}

	static List<List<VerticesGenerator.Cell>> Cells(string[] grid)
	{
		List<List<VerticesGenerator.Cell>> rows = new List<List<VerticesGenerator.Cell>>();
		for (int r = 0; r < grid.Length; r++)
		{
			rows.Add(new List<VerticesGenerator.Cell>());
			for (int c = 0; c < 4; c++)
				rows[r].Add(new VerticesGenerator.Cell(grid[r][c] == 'X') { pos = new Vector3(c, 0, r) });
		}
		return rows;
	}

	static void AssertOutline(List<Vector3> outline, float y, params float[] xz)
	{
		// xz holds x, z pairs, so the corner count is half its length. Each corner must match
		// within Fresh.Near's tolerance.
		Assert.Equal(xz.Length / 2, outline.Count);
		for (int i = 0; i < outline.Count; i++)
			Fresh.Near(new Vector3(xz[2 * i], y, xz[2 * i + 1]), outline[i]);
	}
}
