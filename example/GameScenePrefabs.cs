// The game scene's pools and the prefabs they copy, as the engine's prefab files would hold them.
using UnityEngine;

public static class GameScenePrefabs
{
	/// <summary>PoolCtrl with one pool for each EntityType the game asks for.</summary>
	public static void NewPools(Transform parent, Material blockSide, Material blockBorder)
	{
		Material coin = new Material(Shader.Find("Custom/Coin"));
		PoolCtrl pools = SceneKit.Node("poolCtrl", parent, typeof(PoolCtrl)).GetComponent<PoolCtrl>();
		pools.poolDataArray = new PoolData[]
		{
			Pool(EntityType.GiftCoin, Drawn("giftCoin", coin), 12),
			Pool(EntityType.BrokenHeroCube, Drawn("brokenHeroCube", null), 8),
			Pool(EntityType.Enemy, Enemy(blockSide, blockBorder), 120),
			Pool(EntityType.BattleCoin, Trigger(Drawn("coin", coin), "Coin", new Vector3(0.5f, 0.5f, 0.5f)), 20),
			Pool(EntityType.PointFlag, PointFlag(), 10),
		};
	}

	static PoolData Pool(EntityType type, GameObject prefab, int count)
	{
		PoolData data = new PoolData();
		data.entityType = type;
		data.prefObject = prefab;
		data.initCount = count;
		return data;
	}

	static GameObject Drawn(string name, Material material)
	{
		GameObject prefab = SceneKit.Prefab(name, typeof(MeshFilter), typeof(MeshRenderer));
		prefab.GetComponent<MeshRenderer>().sharedMaterial = material;
		return prefab;
	}

	/// <summary>A tag and a trigger box, which the cube's OnTriggerEnter tells apart.</summary>
	static GameObject Trigger(GameObject prefab, string tag, Vector3 size)
	{
		prefab.tag = tag;
		BoxCollider box = prefab.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
		return prefab;
	}

	/// <summary>A block of the board: its top and side mesh, the border mesh and four corner pieces.</summary>
	static GameObject Enemy(Material side, Material border)
	{
		GameObject prefab = Drawn("enemy", side);
		Block block = prefab.AddComponent<Block>();
		block.border = GameSceneBuilder.Solid("border", prefab.transform, border);
		block.corner0 = GameSceneBuilder.Solid("corner0", prefab.transform, border).transform;
		block.corner1 = GameSceneBuilder.Solid("corner1", prefab.transform, border).transform;
		block.corner2 = GameSceneBuilder.Solid("corner2", prefab.transform, border).transform;
		block.corner3 = GameSceneBuilder.Solid("corner3", prefab.transform, border).transform;
		return Trigger(prefab, "Enemy", new Vector3(1, 0.6f, 1));
	}

	static GameObject PointFlag()
	{
		GameObject prefab = Drawn("pointFlag", null);
		PointFlag flag = prefab.AddComponent<PointFlag>();
		flag.holeMat = new Material(Shader.Find("Custom/Flag"));
		flag.arrowMat = new Material(Shader.Find("Custom/Flag"));
		flag.springMat = new Material(Shader.Find("Custom/Flag"));
		flag.maskMat = new Material(Shader.Find("Custom/Flag"));
		return Trigger(prefab, "FlagPoint", new Vector3(0.9f, 0.5f, 0.9f));
	}
}
