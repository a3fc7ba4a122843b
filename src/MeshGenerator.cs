/*
 * Builds a bordered block from a closed outline: each outline edge becomes a wall dropped by
 * height, split into a border frame and an inner face. The top becomes a border ring around an
 * inset polygon triangulated with Screw.EarCut. Init must come first, because it resets the lists
 * and sets every border width to borderWidth; the InitExtra calls then override settings. Generate
 * builds the walls, then the top, then applies the LEFT and RIGHT adjustments to everything
 * gathered, reusing one Edger for each inset. Inner faces get normals and UVs; frames go to a
 * separate mesh with only vertices and triangles.
 */
using UnityEngine;
using System.Collections.Generic;

public class MeshGenerator
{
    public enum Face { FRONT, LEFT, RIGHT, BACK };
    /// <summary>
    /// Tested as bit flags: BOTH is 3, LEFT|RIGHT, so Generate runs both adjustments for it.
    /// </summary>
    public enum Side { NONE, LEFT, RIGHT, BOTH };
    
    private List<Vector3> vertices;
    private List<Vector3> normals;
    private List<Vector2> uvs;
    private List<int> triangles;
    private List<Vector3> borderVertices;
    private List<int> borderTriangles;
    
    private float height, borderWidth, leftBorderWidth;
    /// <summary>
    /// With culling on, the zero default viewDirection fails AddFace's facing test for every wall,
    /// so InitExtra has to set a direction.
    /// </summary>
    private bool cullBackFaces = true;
    private Side side;
    
    private Edger edger;
    
    private Vector3 viewDirection;
    
    /// <summary>
    /// Top border width per edge direction, picked by GetTopBorderWidth.
    /// </summary>
    private float topBorderLeftRight = 0.02f;
    private float topBorderNearFar = 0.02f;
    private float topBorderRightLeft = 0.06f;
    private float topBorderFarNear = 0.04f;
    
    /// <summary>
    /// Wall frame widths per side. The shallow widths replace the left width of a FRONT wall after
    /// a LEFT one and the right width of a RIGHT wall before a BACK one.
    /// </summary>
    private float sideBorderLeft = 0.02f;
    private float sideBorderTop = 0.02f;
    private float sideBorderRight = 0.02f;
    private float sideBorderBottom = 0.02f;
    
    private float sideLeftShallowBorder = 0.04f;
    private float sideRightShallowBorder = 0.04f;
    
    private static Vector3 LEFT_RIGHT = new Vector3(1f, 0f, 0f);
    private static Vector3 RIGHT_LEFT = new Vector3(-1f, 0f, 0f);
    private static Vector3 NEAR_FAR = new Vector3(0f, 0f, 1f);
    private static Vector3 FAR_NEAR = new Vector3(0f, 0f, -1f);
    
    private Vector3[] inputVertices;
    
    public class MeshData
    {
        public Vector3[] vertices;
        public Vector2[] uv;
        public Vector3[] normals;
        public int[] triangles;
        public string name;
    }
    
    public class Output
    {
        public MeshData mesh;
        public MeshData border;
    }
    
    /// <summary>
    /// bounds is read in order with wraparound and needs at least three points. borderWidthBig is
    /// the offset ApplyLeftMode gives left inset points.
    /// </summary>
    public MeshGenerator Init(Vector3[] bounds, Side mode, float height, float borderWidth, float borderWidthBig)
    {
        inputVertices = bounds;
        vertices = new List<Vector3>();
        normals = new List<Vector3>();
        uvs = new List<Vector2>();
        triangles = new List<int>();
        borderVertices = new List<Vector3>();
        borderTriangles = new List<int>();
        leftBorderWidth = borderWidthBig;
        this.borderWidth = borderWidth;
        this.height = height;
        side = mode;
        
        edger = new Edger();
        
        topBorderFarNear = topBorderLeftRight = topBorderNearFar = topBorderRightLeft = borderWidth;
        sideBorderLeft = sideBorderTop = sideBorderRight = sideBorderBottom = sideLeftShallowBorder = sideRightShallowBorder = borderWidth;
        
        return this;
    }
    
    public MeshGenerator InitExtra(bool cullBackFaces, Vector3 viewDir)
    {
        this.cullBackFaces = cullBackFaces;
        viewDirection = viewDir;
        return this;
    }
    
    /// <summary>
    /// Must follow Init, which overwrites these values. The log only warns when farNear exceeds the
    /// left-mode width.
    /// </summary>
    public MeshGenerator InitExtraTopBorder(float farNear, float leftRight, float nearFar, float rightLeft)
    {
        topBorderFarNear = farNear;
        topBorderLeftRight = leftRight;
        topBorderNearFar = nearFar;
        topBorderRightLeft = rightLeft;
        
        if (farNear > leftBorderWidth)
        {
            Debug.Log("May result in Unexpected result");
        }
        
        return this;
    }
    
    public MeshGenerator InitExtraSideBorder(float left, float top, float right, float bottom, float leftShallow, float rightShallow)
    {
        sideBorderLeft = left;
        sideBorderTop = top;
        sideBorderRight = right;
        sideBorderBottom = bottom;
        sideLeftShallowBorder = leftShallow;
        sideRightShallowBorder = rightShallow;
        
        if (left > leftBorderWidth)
        {
            Debug.Log("May result in Unexpected result");
        }
        
        return this;
    }
    
    public MeshGenerator.Output Generate()
    {
        for (int i = 0; i < inputVertices.Length; i++)
        {
            Vector3 v0 = inputVertices[i];
            // Edge i runs from vertex i to vertex i+1; v4 and v5 classify the walls before and
            // after it.
            Vector3 v1 = inputVertices[(i + 1) % inputVertices.Length];
            
            // Offset height
            Vector3 v2 = v0 - Vector3.up * height;
            Vector3 v3 = v1 - Vector3.up * height;
            
            Vector3 v4 = inputVertices[(i - 1 + inputVertices.Length) % inputVertices.Length];
            Vector3 v5 = inputVertices[(i + 2) % inputVertices.Length];
            
            Face face = GetFace(v0, v1);
            Face lastFace = GetFace(v4, v0);
            Face nextFace = GetFace(v1, v5);
            
            // Corners are passed bottom-left, top-left, top-right, bottom-right; AddFace indexes
            // edges by this order.
            AddFace(v2, v0, v1, v3, face, lastFace, nextFace);
        }
        
        AddTopSurfaces();
        
        if ((side & Side.LEFT) != 0)
        {
            ApplyLeftMode();
        }
        if ((side & Side.RIGHT) != 0)
        {
            ApplyRightMode();
        }
        
        MeshGenerator.Output output = new MeshGenerator.Output();
        
        MeshData meshData = new MeshData();
        meshData.vertices = vertices.ToArray();
        meshData.normals = normals.ToArray();
        meshData.triangles = triangles.ToArray();
        meshData.uv = uvs.ToArray();
        output.mesh = meshData;
        
        meshData = new MeshData();
        meshData.vertices = borderVertices.ToArray();
        meshData.triangles = borderTriangles.ToArray();
        output.border = meshData;
        
        return output;
    }
    
    private void AddFace(Vector3 v0, Vector3 v1, Vector3 v2, Vector3 v3, Face face, Face lastFace, Face nextFace)
    {
        // Walls whose normal points less than 0.1 toward −viewDirection (about 84° away or more)
        // get neither frame nor face.
        Vector3 normal = Vector3.Cross(v1 - v0, v3 - v0).normalized;
        
        if (cullBackFaces && Vector3.Dot(normal, -viewDirection) < 0.1f)
        {
            return;
        }
        
        // Edger insets the quad by borderWidth, and its Edges rotation makes edges[i] the inset of
        // corner i.
        edger.Start(v0, v1, v2, borderWidth);
        edger.Feed(v3).Close();
        Vector3[] edges = edger.Edges;
        Coordinate p = face.Coordinate();
        
        // Each per-side width replaces borderWidth by moving corners by the difference. Example:
        // borderWidth 0.02 and sideBorderBottom 0.05 lift corners 0 and 3 by 0.03.
        edges[0] += (sideBorderBottom - borderWidth) * p.up;
        edges[3] += (sideBorderBottom - borderWidth) * p.up;
        
        edges[1] -= (sideBorderTop - borderWidth) * p.up;
        edges[2] -= (sideBorderTop - borderWidth) * p.up;
        
        // p.right runs along the wall in the edge's direction, so adding moves the left corners
        // inward and subtracting moves the right ones.
        if (face == Face.FRONT && lastFace == Face.LEFT)
        {
            edges[0] += (sideLeftShallowBorder - borderWidth) * p.right;
            edges[1] += (sideLeftShallowBorder - borderWidth) * p.right;
        }
        else
        {
            edges[0] += (sideBorderLeft - borderWidth) * p.right;
            edges[1] += (sideBorderLeft - borderWidth) * p.right;
        }
        
        if (face == Face.RIGHT && nextFace == Face.BACK)
        {
            edges[2] -= (sideRightShallowBorder - borderWidth) * p.right;
            edges[3] -= (sideRightShallowBorder - borderWidth) * p.right;
        }
        else
        {
            edges[2] -= (sideBorderRight - borderWidth) * p.right;
            edges[3] -= (sideBorderRight - borderWidth) * p.right;
        }
        
        AddBorder(new Vector3[] { v0, v1, v2, v3 }, edges, normal);
        AddInnerFace(edges[0], edges[1], edges[2], edges[3], normal, face);
    }
    
    /// <summary>
    /// Interleaves corners, outer i at vl+2i and inner at vl+2i+1. Two triangles fill the strip
    /// between each pair of neighbouring corners, with the last strip wrapping from corner 3 to
    /// corner 0.
    /// </summary>
    private void AddBorder(Vector3[] outer, Vector3[] inner, Vector3 normal)
    {
        int vl = borderVertices.Count;
        
        for (int i = 0; i < 4; i++)
        {
            borderVertices.Add(outer[i]);
            borderVertices.Add(inner[i]);
        }
        
        PushTriangle(borderTriangles, vl, vl + 2, vl + 3);
        PushTriangle(borderTriangles, vl, vl + 3, vl + 1);
        PushTriangle(borderTriangles, vl + 2, vl + 4, vl + 5);
        PushTriangle(borderTriangles, vl + 2, vl + 5, vl + 3);
        PushTriangle(borderTriangles, vl + 4, vl + 6, vl + 7);
        PushTriangle(borderTriangles, vl + 4, vl + 7, vl + 5);
        PushTriangle(borderTriangles, vl + 6, vl, vl + 1);
        PushTriangle(borderTriangles, vl + 6, vl + 1, vl + 7);
    }
    
    private void AddInnerFace(Vector3 v0, Vector3 v1, Vector3 v2, Vector3 v3, Vector3 normal, Face face)
    {
        int vl = vertices.Count;
        vertices.Add(v0);
        vertices.Add(v1);
        vertices.Add(v2);
        vertices.Add(v3);
        
        // FRONT walls map x and y, the other walls z and y, divided by height so one wall height
        // spans one UV unit.
        Vector2 a = (face == Face.FRONT) ? new Vector2(v0.x, v0.y) : new Vector2(v0.z, v0.y);
        Vector2 a2 = (face == Face.FRONT) ? new Vector2(v2.x, v2.y) : new Vector2(v2.z, v2.y);
        a /= height;
        a2 /= height;
        
        uvs.Add(a);
        uvs.Add(new Vector2(a.x, a2.y));
        uvs.Add(a2);
        uvs.Add(new Vector2(a2.x, a.y));
        
        normals.Add(normal);
        normals.Add(normal);
        normals.Add(normal);
        normals.Add(normal);
        
        PushTriangle(triangles, vl, vl + 1, vl + 2);
        PushTriangle(triangles, vl, vl + 2, vl + 3);
    }
    
    private void PushTriangle(List<int> ts, int v0, int v1, int v2)
    {
        ts.Add(v0);
        ts.Add(v1);
        ts.Add(v2);
    }
    
    /// <summary>
    /// Insets the outline, moves each inset edge to its direction's top width, adds one border quad
    /// per outline edge, and triangulates the inset polygon as the top face.
    /// </summary>
    private void AddTopSurfaces()
    {
        // Start insets vertex 1 and Close adds the last vertex and vertex 0; Edges then rotates
        // the result so edges[i] matches inputVertices[i].
        edger.Start(inputVertices[0], inputVertices[1], inputVertices[2], borderWidth);
        for (int i = 3; i < inputVertices.Length; i++)
        {
            edger.Feed(inputVertices[i]);
        }
        edger.Close();
        
        Vector3[] edges = edger.Edges;
        FixTopEdges(edges);
        
        // The negated cross product of the first three points; its sign follows the outline's
        // winding.
        Vector3 normal = -Vector3.Cross(inputVertices[1] - inputVertices[0], inputVertices[2] - inputVertices[0]).normalized;
        
        for (int i = 0; i < inputVertices.Length; i++)
        {
            Vector3 v0 = inputVertices[i];
            Vector3 v1 = edges[i];
            Vector3 v2 = edges[(i + 1) % edges.Length];
            Vector3 v3 = inputVertices[(i + 1) % inputVertices.Length];
            
            int vl = borderVertices.Count;
            
            borderVertices.Add(v0);
            borderVertices.Add(v1);
            borderVertices.Add(v2);
            borderVertices.Add(v3);
            
            borderTriangles.Add(vl);
            borderTriangles.Add(vl + 1);
            borderTriangles.Add(vl + 2);
            
            borderTriangles.Add(vl);
            borderTriangles.Add(vl + 2);
            borderTriangles.Add(vl + 3);
        }
        
        Vector2[] points = new Vector2[edges.Length];
        
        for (int i = 0; i < edges.Length; i++)
        {
            points[i] = new Vector2(edges[i].x, edges[i].z);
        }
        
        // Only x and z are passed, so triangulation works on the flat projection; ts indexes
        // edges, hence the vl2 offset.
        Screw.EarCut ec = new Screw.EarCut(points);
        ec.Triangulate();
        int[] ts = ec.Triangles;
        
        int vl2 = vertices.Count;
        vertices.AddRange(edges);
        
        // Top UVs use world x and z unscaled. u shifts by half a unit when the first inset edge
        // spans an odd whole x, e.g. 3 gives 0.5 and 2 gives 0.
        int offsetX = Mathf.RoundToInt(edges[0].x - edges[1].x);
        float uvOffset = (offsetX % 2 == 0) ? 0f : 0.5f;
        
        for (int i = 0; i < edges.Length; i++)
        {
            uvs.Add(new Vector2(edges[i].x + uvOffset, edges[i].z));
        }
        
        for (int i = 0; i < edges.Length; i++)
        {
            normals.Add(normal);
        }
        
        for (int i = 0; i < ts.Length; i++)
        {
            triangles.Add(vl2 + ts[i]);
        }
    }
    
    /// <summary>
    /// Moves both endpoints of each edge along its horizontal perpendicular by w minus borderWidth,
    /// so a corner gets the shifts of both edges that meet there. Example: dir (1,0,0), w 0.06 and
    /// borderWidth 0.02 move both ends 0.04 along +z.
    /// </summary>
    private void FixTopEdges(Vector3[] edges)
    {
        for (int i = 0; i < edges.Length; i++)
        {
            int j = (i + 1) % edges.Length;
            
            Vector3 a = edges[i];
            Vector3 b = edges[j];
            
            Vector3 dir = b - a;
            dir.y = 0f;
            dir.Normalize();
            
            Vector3 pfDir = new Vector3(-dir.z, 0f, dir.x);
            float w = GetTopBorderWidth(dir);
            
            edges[i] += pfDir * (w - borderWidth);
            edges[j] += pfDir * (w - borderWidth);
        }
    }
    
    private float GetTopBorderWidth(Vector3 edge)
    {
        // Each test accepts directions within 60° of its axis and the first match wins; anything
        // else, −z included, gets topBorderFarNear.
        if (Vector3.Dot(edge, LEFT_RIGHT) > 0.5) return topBorderLeftRight;
        if (Vector3.Dot(edge, NEAR_FAR) > 0.5) return topBorderNearFar;
        if (Vector3.Dot(edge, RIGHT_LEFT) > 0.5) return topBorderRightLeft;
        return topBorderFarNear;
    }
    
    /// <summary>
    /// Snaps every border and mesh vertex whose x lies between a+c and a+d to a + leftBorderWidth,
    /// where a is the smallest border x. Points exactly at a are left alone.
    /// </summary>
    private void ApplyLeftMode()
    {
        float a = 100f;
        float b = 99f;
        
        for (int i = 0; i < borderVertices.Count; i++)
        {
            Vector3 v = borderVertices[i];
            
            if (v.x < a)
            {
                a = v.x;
            }
            if ((v.x > a) && (v.x < b))
            {
                b = v.x;
            }
        }
        
        // Example: with all widths 0.02, c is 0.002 and d is 0.022, so an inset at a+0.02 moves
        // and the outline at a stays.
        float c = Mathf.Min(new [] 
        {
            borderWidth,
            topBorderFarNear,
            sideBorderLeft,
            sideLeftShallowBorder
        }) * 0.1f;
        
        float d = Mathf.Max(new [] 
        {
            borderWidth,
            topBorderFarNear,
            sideBorderLeft,
            sideLeftShallowBorder
        }) * 1.1f;
        
        for (int i = 0; i < borderVertices.Count; i++)
        {
            Vector3 v = borderVertices[i];
            
            if (((v.x - a) < d) && ((v.x - a) > c))
            {
                v.x = a + leftBorderWidth;
                borderVertices[i] = v;
            }
        }
        
        for (int i = 0; i < vertices.Count; i++)
        {
            Vector3 v = vertices[i];
            
            if (((v.x - a) < d) && ((v.x - a) > c))
            {
                v.x = a + leftBorderWidth;
                vertices[i] = v;
            }
        }
    }
    
    /// <summary>
    /// a is the lowest border y and c the largest border x; b is kept as the smallest y seen above
    /// the running minimum. Vertices in both meshes that lie within sideBorderBottom/4 of b and
    /// within 0.005 of x = c drop to y = a; a width of 0.02 gives a 0.005 tolerance.
    /// </summary>
    private void ApplyRightMode()
    {
        float a = 100f;
        float b = 99f;
        float c = -100f;
        
        for (int i = 0; i < borderVertices.Count; i++)
        {
            Vector3 v = borderVertices[i];
            
            if (v.y < a)
            {
                a = v.y;
            }
            
            if ((v.y > a) && (v.y < b))
            {
                b = v.y;
            }
            
            if (v.x > c)
            {
                c = v.x;
            }
        }
        
        for (int i = 0; i < borderVertices.Count; i++)
        {
            Vector3 v = borderVertices[i];
            
            if ((Mathf.Abs(v.y - b) < sideBorderBottom / 4f) && (v.x >= (c - 0.005f)))
            {
                v.y = a;
                borderVertices[i] = v;
            }
        }
        
        for (int i = 0; i < vertices.Count; i++)
        {
            Vector3 v = vertices[i];
            
            if ((Mathf.Abs(v.y - b) < sideBorderBottom / 4f) && (v.x >= (c - 0.005f)))
            {
                v.y = a;
                vertices[i] = v;
            }
        }
    }
    
    /// <summary>
    /// Maps +x to FRONT, +z to RIGHT and −x to BACK, each within 60°; anything else, −z included,
    /// is LEFT.
    /// </summary>
    private Face GetFace(Vector3 from, Vector3 to)
    {
        Vector3 r = (to - from).normalized;
        
        if (Vector3.Dot(r, LEFT_RIGHT) > 0.5) return Face.FRONT;
        if (Vector3.Dot(r, NEAR_FAR) > 0.5) return Face.RIGHT;
        if (Vector3.Dot(r, RIGHT_LEFT) > 0.5) return Face.BACK;
        return Face.LEFT;
    }
    
    public struct Coordinate
    {
        public Vector3 up, right;
        
        public Coordinate(Vector3 up, Vector3 right)
        {
            this.up = up;
            this.right = right;
        }
    }
}

internal static class FaceExtension 
{
    /// <summary>
    /// right is the edge direction GetFace matched: +x for FRONT, +z for RIGHT, −x for BACK and −z
    /// for LEFT.
    /// </summary>
    public static MeshGenerator.Coordinate Coordinate(this MeshGenerator.Face face)
    {
        switch (face) 
        {
        case MeshGenerator.Face.FRONT: return new MeshGenerator.Coordinate(Vector3.up, Vector3.right); 
        case MeshGenerator.Face.RIGHT: return new MeshGenerator.Coordinate(Vector3.up, Vector3.forward); 
        case MeshGenerator.Face.BACK: return new MeshGenerator.Coordinate(Vector3.up, -Vector3.right); 
        default: return new MeshGenerator.Coordinate(Vector3.up, -Vector3.forward); 
        }
    }
}
