/*
 * Triangulates a simple 2D polygon by ear clipping. The constructor tags each point with its input
 * index and reverses the order when the signed area is not negative. Triangulate then keeps
 * clipping the first convex vertex whose triangle holds no other remaining point, writing input
 * indices into Triangles.
 */
using UnityEngine;

namespace Screw
{
	public class EarCut
	{
		private IndexedVector[] vertices;
		private int[] triangles;
		private int tindex;
		private int count;

		public EarCut(Vector2[] vs)
		{
			vertices = new IndexedVector[vs.Length];
			for (int i = 0; i < vs.Length; ++i)
			{
				vertices[i] = new IndexedVector(vs[i].x, vs[i].y, i);
			}

			EnsureClockwise();

			// n points give n-2 triangles, so 5 points fill 9 ints; if no ear is found, the
			// unfilled tail stays 0.
			triangles = new int[(vertices.Length - 2) * 3];
			count = vertices.Length;
		}

		public void Triangulate()
		{
			while (count >= 3)
			{
				if (!CutEar())
					break;
			}
		}

		private bool CutEar()
		{
			for (int i = 0; i < count; ++i)
			{
				int prev = (i - 1 + count) % count;
				int next = (i + 1) % count;

				if (Utils.IsConvex(vertices[prev], vertices[i], vertices[next]) && Utils.IsEar(vertices, i, count))
				{
					triangles[tindex++] = vertices[prev].index;
					triangles[tindex++] = vertices[i].index;
					triangles[tindex++] = vertices[next].index;

					// Shifting left removes vertex i while keeping the order, so its neighbours
					// become adjacent.
					for (int j = i; j < count - 1; ++j)
					{
						vertices[j] = vertices[j + 1];
					}

					count--;
					return true;
				}
			}

			Debug.Log("Cannot find an ear. You must provide something wrong");
			return false;
		}

		public int[] Triangles
		{
			get { return triangles; }
		}

		public void EnsureClockwise()
		{
			if (!Utils.IsPolygonClockwise(vertices))
			{
				for (int i = 0; i < vertices.Length / 2; ++i)
				{
					IndexedVector temp = vertices[i];
					vertices[i] = vertices[vertices.Length - 1 - i];
					vertices[vertices.Length - 1 - i] = temp;
				}
			}
		}
	}
}
