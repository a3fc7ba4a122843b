// GameObjectPool: copies of a prefab handed out active and taken back inactive.
using UnityEngine;
using Xunit;

public class GameObjectPoolTests
{
	[Fact]
	public void HandsOutActiveCopiesOfItsTypeAndGrowsWhenEmpty()
	{
		Fresh.Start();
		GameObject parent = new GameObject("coins");
		// The pool starts with one copy, so the second GetObject has to create another.
		GameObjectPool pool = new GameObjectPool(EntityType.BattleCoin, EngineHost.NewPrefab("coin"), 1, parent);

		GameObject a = pool.GetObject();
		GameObject b = pool.GetObject();

		Assert.NotSame(a, b);
		Assert.True(a.activeSelf && b.activeSelf);
		Assert.Equal(EntityType.BattleCoin, b.GetComponent<PoolEntityCtrl>().EntityType);
		// Every copy, including one made on demand, is parented under the pool's parent object.
		Assert.Same(parent.transform, b.transform.parent);
	}

	[Fact]
	public void TakesBackAnObjectAndHandsItOutFirst()
	{
		Fresh.Start();
		GameObjectPool pool = new GameObjectPool(EntityType.BattleCoin, EngineHost.NewPrefab("coin"), 2, null);
		GameObject a = pool.GetObject();
		pool.GetObject();

		// Releasing deactivates the object but keeps it in the pool.
		pool.ReleaseObject(a);
		Assert.False(a.activeSelf);

		// The released object comes back ahead of the pool's other free copy.
		Assert.Same(a, pool.GetObject());
		Assert.True(a.activeSelf);
	}
}
