using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Puts a pooled block on every cell off the path in the rows PlayGame shows, and gives the
/// blocks the cube has left behind back to the pool.
/// </summary>
public class EnemiesGeneratorCtrl : MonoBehaviour
{
	/// <summary>
	/// How far behind the cube a block may stay before it goes back to the pool.
	/// </summary>
	public float recycleDistance = 10;

	// In row order, so the oldest blocks are always at the front.
	private Queue<GameObject> enemies = new Queue<GameObject>();

	/// <summary>
	/// Rows begin to end - 1 become blocks: each NONE cell gets one, with borders dropped where the
	/// neighbouring cell is a block too.
	/// </summary>
	public void AddEnemies(List<List<SquareFlag>> rows, int begin, int end)
	{
		while (enemies.Count > 0 && enemies.Peek().transform.position.z < PlayerScript.posZ - recycleDistance)
		{
			PoolCtrl.Instance.ReleaseObject(enemies.Dequeue());
		}
		for (int r = begin; r < end; r++)
		{
			for (int c = 0; c < 4; c++)
			{
				if (!IsBlock(rows, r, c))
				{
					continue;
				}
				GameObject enemy = PoolCtrl.Instance.GetObject(EntityType.Enemy);
				enemy.transform.position = rows[r][c].Center;
				Block block = enemy.GetComponent<Block>();
				block.side = c == 0 ? MeshGenerator.Side.LEFT : c == 3 ? MeshGenerator.Side.RIGHT : MeshGenerator.Side.NONE;
				block.leftObscured = IsBlock(rows, r, c - 1);
				block.rightObscured = IsBlock(rows, r, c + 1);
				block.frontObscured = IsBlock(rows, r - 1, c);
				block.backObscured = IsBlock(rows, r + 1, c);
				// Where two obscured sides meet beside a free diagonal cell, a corner piece closes
				// the neighbours' borders.
				block.corners = (block.leftObscured && block.frontObscured && !IsBlock(rows, r - 1, c - 1) ? 1 : 0)
					| (block.rightObscured && block.frontObscured && !IsBlock(rows, r - 1, c + 1) ? 2 : 0)
					| (block.rightObscured && block.backObscured && !IsBlock(rows, r + 1, c + 1) ? 4 : 0)
					| (block.leftObscured && block.backObscured && !IsBlock(rows, r + 1, c - 1) ? 8 : 0);
				block.Generate();
				enemies.Enqueue(enemy);
			}
		}
	}

	/// <summary>
	/// Cells outside the grid or the four lanes are no blocks.
	/// </summary>
	private bool IsBlock(List<List<SquareFlag>> rows, int r, int c)
	{
		return r >= 0 && r < rows.Count && c >= 0 && c < 4 && rows[r][c].type == SquareFlag.SquareType.NONE;
	}
}
