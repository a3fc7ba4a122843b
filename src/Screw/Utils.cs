using UnityEngine;

namespace Screw
{
	public struct IndexedVector
	{
		public float x, y;
		public int index;
		
		public IndexedVector(float x, float y, int index)
		{
			this.x = x;
			this.y = y;
			this.index = index;
		}

		public IndexedVector(float x, float y)
		{
			this.x = x;
			this.y = y;
			this.index = 0;
		}

		public static IndexedVector operator - (IndexedVector v1, IndexedVector v2)
		{
			return new IndexedVector(v1.x - v2.x, v1.y - v2.y);
		}
	}
	
	public class Utils {
		
		#if UNITY_EDITOR
        public static void PrintIndexedVectors(IndexedVector[] list)
        {
            string log = "IndexedVectors- ";
            foreach (IndexedVector i in list)
            {
                log += i.ToString() + " , ";
            }
            Debug.Log(log);
        }
		#endif

		public static bool IsPolygonClockwise(IndexedVector[] vertices)
		{
			return Area(vertices, vertices.Length) < 0;
		}

		public static bool IsConvex(IndexedVector v0, IndexedVector v1, IndexedVector v2)
		{
			return Area(new IndexedVector[] { v0, v1, v2 }, 3) < 0;
		}

		public static bool TriangleContainsPoint(IndexedVector v0, IndexedVector v1, IndexedVector v2, IndexedVector v)
		{
			IndexedVector e0 = v1 - v0;
			IndexedVector r0 = v - v0;
			IndexedVector e1 = v2 - v1;
			IndexedVector r1 = v - v1;
			IndexedVector e2 = v0 - v2;
			IndexedVector r2 = v - v2;
			
			float s0 =e0.x * r0.y - e0.y * r0.x;
			float s1 = e1.x * r1.y - e1.y * r1.x;
			float s2 =e2.x * r2.y - e2.y * r2.x;
			
			return (s0 * s1 >= 0 && s1 * s2 >= 0 && s0 * s2 >= 0);
		}

		public static bool IsEar(IndexedVector[] vertices, int idx1, int length)
		{
			int idx0 = (idx1 - 1 + length) % length;
			int idx2 = (idx1 + 1) % length;

			IndexedVector v0 = vertices[idx0];
			IndexedVector v1 = vertices[idx1];
			IndexedVector v2 = vertices[idx2];

			for (int i = 0; i < length; ++i)
			{
				if (i != idx0 && i != idx1 && i != idx2 && TriangleContainsPoint(v0, v1, v2, vertices[i]))
					return false;
			}
			
			return true;
		}

		// Voodoo magic to compute the area of a polygon
		public static float Area(IndexedVector[] vertices, int length)
		{
			float area = 0;
			for (int i = 0; i < length - 1; ++i)
			{
				area += vertices[i].x * vertices[i + 1].y - vertices[i + 1].x * vertices[i].y;
			}
			area += vertices[length - 1].x * vertices[0].y - vertices[0].x * vertices[length - 1].y;
			return area / 2.0f;
		}
	}
}
