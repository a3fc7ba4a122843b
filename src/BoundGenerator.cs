/*
 * Groups the solid cells of a grid of rows into connected, labelled regions and turns each region
 * into one closed outline. Generate labels rows beginIdx through count−1 in a single pass and
 * stores each cell's row and column. For every label it records the leftmost and rightmost solid
 * cell of each row. Convert turns those two lists into the region's right and left edge points,
 * which Generate joins into a loop.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoundGenerator
{
    /// <summary>
    /// Cell size along x, y and z; Convert places corners at half of each from a cell's pos.
    /// </summary>
    public static float ddx = 1f;
    public static float ddy = 0.6f;
    public static float ddz = 1f;
    
    public class Output
    {
        public List<Vector3> bounds;
        public List<Cell> cells;
        
        public Output(List<Vector3> bounds, List<Cell> cells)
        {
            this.bounds = bounds;
            this.cells = cells;
        }
        
        public Output()
        {
        }
    }
    
    public class Cell
    {
        public Vector3 pos;
        public bool isSolid;
        /// <summary>
        /// Region label, where 0 means unlabelled; Generate only labels solid cells that are still
        /// 0 and keeps any other value.
        /// </summary>
        public int mesh;
        /// <summary>
        /// Row and column index, written by Generate for every cell in range; Convert compares ic
        /// between rows.
        /// </summary>
        public int ir;
        public int ic;
    }

    /// <summary>
    /// count is an end index, not a number of rows. Neighbour checks read row i−1 at columns j to
    /// j+2, so that row must be at least as long where they run.
    /// </summary>
    public static List<Output> Generate(List<List<Cell>> rows, int beginIdx, int count)
    {
        // New labels follow the highest label already given, so a later call that links to earlier
        // rows never reuses one of their labels.
        int meshCounter = 0;
        foreach (List<Cell> row in rows)
        {
            foreach (Cell cell in row)
            {
                meshCounter = Mathf.Max(meshCounter, cell.mesh);
            }
        }
        Dictionary<int, List<Cell>> idxMapBegin = new Dictionary<int, List<Cell>>();
        Dictionary<int, List<Cell>> idxMapEnd = new Dictionary<int, List<Cell>>();
        Dictionary<int, List<Cell>> idxMapAll = new Dictionary<int, List<Cell>>();
        
        for (int i = beginIdx; i < count; i++)
        {
            Dictionary<int, List<Cell>> currentMap = new Dictionary<int, List<Cell>>();
            for (int j = 0; j < rows[i].Count; j++)
            {
                Cell c = rows[i][j];
                c.ir = i;
                c.ic = j;
                
                // Label order: take the label of the solid cell above, else of the solid cell to
                // the left, else look one or two columns right for a solid run that reaches the
                // previous row.
                if (c.isSolid && c.mesh == 0)
                {
                    if (i > 0 && rows[i - 1][j].isSolid)
                    {
                        c.mesh = rows[i - 1][j].mesh;
                    }
                    else if (j > 0 && rows[i][j - 1].isSolid)
                    {
                        c.mesh = rows[i][j - 1].mesh;
                    }
                    else if (i > 0 && j + 1 < rows[i].Count && rows[i][j + 1].isSolid)
                    {
                        // Writing the label into the cells to the right before the loop reaches
                        // them makes their own mesh == 0 test fail, so they keep it. Example: cell
                        // 4 has nothing solid above or to its left, while cell 5 and the cell
                        // above 5 are solid; cells 4 and 5 take the label of the cell above 5.
                        if (rows[i - 1][j + 1].isSolid)
                        {
                            c.mesh = rows[i][j + 1].mesh = rows[i - 1][j + 1].mesh;
                        }
                        else if (j + 2 < rows[i].Count && rows[i][j + 2].isSolid && rows[i - 1][j + 2].isSolid)
                        {
                            c.mesh = rows[i][j + 1].mesh = rows[i][j + 2].mesh = rows[i - 1][j + 2].mesh;
                        }
                    }
                    
                    if (c.mesh == 0)
                    {
                        meshCounter++;
                        c.mesh = meshCounter;
                    }
                }
                
                // Cells are added in column order, so each label's first and last entries are that
                // row's leftmost and rightmost cells.
                if (c.isSolid)
                {
                    if (!currentMap.ContainsKey(c.mesh))
                    {
                        currentMap.Add(c.mesh, new List<Cell>());
                    }
                    currentMap[c.mesh].Add(c);
                }
            }
            
            foreach (var pair in currentMap)
            {
                if (!idxMapBegin.ContainsKey(pair.Key))
                {
                    idxMapBegin.Add(pair.Key, new List<Cell>());
                    idxMapEnd.Add(pair.Key, new List<Cell>());
                }
                
                idxMapBegin[pair.Key].Add(pair.Value[0]);
                idxMapEnd[pair.Key].Add(pair.Value[pair.Value.Count - 1]);
                
                if (!idxMapAll.ContainsKey(pair.Key))
                {
                    idxMapAll.Add(pair.Key, new List<Cell>());
                }
                idxMapAll[pair.Key].AddRange(pair.Value);
            }
        }
        
        List<Output> outputs = new List<Output>();
        
        foreach (var pair in idxMapEnd)
        {
            var sideA = pair.Value;
            var sideB = idxMapBegin[pair.Key];
            
            // The right side (+ddx/2) runs in row order and the left side (−ddx/2) is appended
            // reversed, giving one loop around the region.
            List<Vector3> p1 = Convert(sideA, ddx / 2f);
            List<Vector3> p2 = Convert(sideB, -ddx / 2f);
            
            for (int i = p2.Count - 1; i > -1; i--)
            {
                p1.Add(p2[i]);
            }
            
            // Shift
            Vector3 v = p1[p1.Count - 1];
            // Moving the last point, the first row's left −z corner, to the front keeps the cyclic
            // order but starts the loop there.
            p1.RemoveAt(p1.Count - 1);
            p1.Insert(0, v);
            
            Output output = new Output(p1, idxMapAll[sideA[0].mesh]);
            outputs.Add(output);
        }
        
        return outputs;
    }
    
    /// <summary>
    /// Gives each cell two points at x offset dx and height ddy/2, at −ddz/2 and +ddz/2 in z. When
    /// a cell has the same column as the cell before it, only the previous end point moves, so a
    /// straight run becomes one segment. Example: columns 3, 3, 4 give row0 −z, row1 +z, row2 −z,
    /// row2 +z.
    /// </summary>
    private static List<Vector3> Convert(List<Cell> cells, float dx)
    {
        List<Vector3> r = new List<Vector3>();
        r.Add(cells[0].pos + new Vector3(dx, ddy / 2f, -ddz / 2f));
        r.Add(cells[0].pos + new Vector3(dx, ddy / 2f, ddz / 2f));
        
        for (int i = 1; i < cells.Count; i++)
        {
            if (cells[i].ic == cells[i - 1].ic)
            {
                r[r.Count - 1] = cells[i].pos + new Vector3(dx, ddy / 2f, ddz / 2f);
            }
            else
            {
                r.Add(cells[i].pos + new Vector3(dx, ddy / 2f, -ddz / 2f));
                r.Add(cells[i].pos + new Vector3(dx, ddy / 2f, ddz / 2f));
            }
        }
        
        return r;
    }
}
