using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds a chain of points offset by a fixed width from an input chain, one offset point per input
/// corner.
/// </summary>
public class Edger
{
    private Vector3 v0, v1, ve0, ve1;
    private List<Vector3> edges;
    private float width;
    
    public Edger Start(Vector3 v0, Vector3 v1, Vector3 v2, float d)
    {
        edges = new List<Vector3>();
        this.v0 = v0;
        this.v1 = v1;
        width = d;
        
        Do(v0, v1, v2);
        return this;
    }
    
    public Edger Feed(Vector3 v)
    {
        Do(ve0, ve1, v);
        return this;
    }
    
    public void Close()
    {
        // Feeding v0 and then v1 computes the corners at the last point and at v0, which closes
        // the loop.
        Feed(v0).Feed(v1);
    }
    
    public Vector3[] Edges
    {
        get
        {
            // The corner at v0 is computed last, so rotating it to the front makes result[i]
            // belong to input point i.
            Vector3[] result = new Vector3[edges.Count];
            result[0] = edges[edges.Count - 1];
            
            for (int i = 1; i < edges.Count; i++)
            {
                result[i] = edges[i - 1];
            }
            
            return result;
        }
    }
    
    private void Do(Vector3 v0, Vector3 v1, Vector3 v2)
    {
        Vector3 dir0 = (v0 - v1).normalized;
        Vector3 dir2 = (v2 - v1).normalized;
        // Scaling the bisector by width / aH puts the point width away from both edges. At a right
        // angle v = (1,0,1) in edge units and aH = 1. Collinear points make v and aH zero, so the
        // point is then put square to the line, on the left of the direction of travel.
        Vector3 v = dir0 + dir2;
        Vector3 v3 = v1 + Vector3.Dot(v, dir2) * dir2;
        float aH = Vector3.Distance(v3, v1 + v);
        if (aH < 0.0001f)
        {
            v = Vector3.Cross(dir2, Vector3.up);
            aH = 1f;
        }
        
        Vector3 a = v1 + width / aH * v;
        
        if (edges.Count == 0)
        {
            edges.Add(a);
        }
        else
        {
            Vector3 b = edges[edges.Count - 1];
            // Each later point is kept on the same side of the shared edge v0-v1 as the previous
            // one, otherwise it is mirrored through v1.
            bool sameSide = Vector3.Dot(Vector3.Cross(v0 - v1, a - v1), Vector3.Cross(v0 - v1, b - v1)) > 0;
            
            if (sameSide)
            {
                edges.Add(a);
            }
            else
            {
                edges.Add(v1 - width / aH * v);
            }
        }
        
        ve0 = v1;
        ve1 = v2;
    }
}
