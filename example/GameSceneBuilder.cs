// Scene 1 "GameScene" as the engine would load it: the boot object, then the game world and its menus.
using UnityEngine;
using UnityEngine.EventSystems;

public static class GameSceneBuilder
{
	public static void Build()
	{
		SceneKit.Node("Bootstrap", null, typeof(Bootstrap));

		// Everything wakes depth first in this order: the pools and the block meshes, the camera, the menus
		// (MenuCtrl sets up the tutorial flag), the player, and PlayGame last, which reads all of them.
		GameObject game = SceneKit.Node("Game", null);
		game.SetActive(false);
		Transform root = game.transform;
		SceneKit.Node("EventSystem", root, typeof(EventSystem));
		Material blockSide = new Material(Shader.Find("Custom/BlockSide"));
		Material blockBorder = new Material(Shader.Find("Unlit/Color"));
		GameScenePrefabs.NewPools(root, blockSide, blockBorder);
		SceneKit.Node("blockMeshGenerator", root, typeof(BlockMeshGenerator));

		GameObject cam = SceneKit.Node("Main Camera", root, typeof(Camera), typeof(ColorBackground));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(6, 10, -4);
		cam.transform.rotation = Quaternion.Euler(45, -35, 0);
		cam.GetComponent<Camera>().orthographic = true;
		cam.GetComponent<ColorBackground>().mat = new Material(Shader.Find("Unlit/Color"));
		cam.GetComponent<ColorBackground>().layer.value = 1 << LayerMask.NameToLayer("Building");

		Buildings buildings = HomeSceneBuilder.NewBuildings(root);
		Material landMaterial = new Material(Shader.Find("Custom/Land"));
		GameObject land1 = NewLand("land1", root, landMaterial, 16);
		GameObject land2 = NewLand("land2", root, landMaterial, 56);

		MenuCtrl menuCtrl = GameSceneMenus.NewMenuCanvas(root);
		PlayerScript player = NewPlayer(root, menuCtrl.menuBattleCtrl);
		menuCtrl.menuCharacterCtrl.characterSelector = NewCharacterSelector(root);
		menuCtrl.menuSlotMachineCtrl.slotMachineCtrl = NewSlotMachine(root);
		menuCtrl.menuGiftCtrl.giftCtrl = NewGift(root, menuCtrl.menuGiftCtrl);
		GameObject enemies = SceneKit.Node("enemiesGeneratorCtrl", root, typeof(EnemiesGeneratorCtrl));

		PlayGame playGame = SceneKit.Node("playGame", root, typeof(PlayGame)).GetComponent<PlayGame>();
		playGame.menuCtrl = menuCtrl;
		playGame.landMaterial = landMaterial;
		playGame.land1 = land1;
		playGame.land2 = land2;
		playGame.blockSideMaterial = blockSide;
		playGame.blockBorderMaterial = blockBorder;
		playGame.buildings = buildings;
		playGame.enemiesGeneratorCtrl = enemies.GetComponent<EnemiesGeneratorCtrl>();
		player.playGame = playGame;
		game.SetActive(true);
	}

	/// <summary>One ground slab, 4 lanes wide and 40 long. PlayGame measures it before it makes its mesh, so the
	/// mesh is made here, as the scene file would hold it.</summary>
	static GameObject NewLand(string name, Transform parent, Material material, float z)
	{
		GameObject land = SceneKit.Node(name, parent, typeof(MeshFilter), typeof(MeshRenderer), typeof(Obstacle));
		land.transform.position = new Vector3(0, -0.5f, z);
		land.GetComponent<MeshRenderer>().sharedMaterial = material;
		Obstacle obstacle = land.GetComponent<Obstacle>();
		obstacle.border = SceneKit.Node("border", land.transform, typeof(MeshFilter), typeof(MeshRenderer));
		obstacle.topBounds = Corners(land.transform, 2, 20);
		obstacle.Generate(4);
		return land;
	}

	/// <summary>Four corner markers of a box outline, the topBounds of an Obstacle.</summary>
	static Transform[] Corners(Transform parent, float halfWidth, float halfDepth)
	{
		Transform[] corners = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			corners[i] = SceneKit.Node("corner" + i, parent).transform;
			corners[i].localPosition = new Vector3(i == 0 || i == 3 ? -halfWidth : halfWidth, 0, i < 2 ? -halfDepth : halfDepth);
		}
		return corners;
	}

	/// <summary>The cube: its model comes from the hero roster (HeroModelCtrl); HeroModelCtrl is added before
	/// PlayerScript, whose Start reads the model's material.</summary>
	static PlayerScript NewPlayer(Transform parent, MenuBattleCtrl menuBattleCtrl)
	{
		GameObject player = SceneKit.Node("player", parent, typeof(BoxCollider), typeof(HeroModelCtrl), typeof(PlayerScript), typeof(BorkenHeroCtrl));
		player.tag = "Player";
		BoxCollider box = player.GetComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(0.6f, 0.6f, 0.6f);
		HeroModelCtrl model = player.GetComponent<HeroModelCtrl>();
		model.prefDefaultTexture1 = HeroTexture(1);
		model.prefDefaultTexture2 = HeroTexture(2);
		model.prefDefaultTexture3 = HeroTexture(3);
		model.prefDefaultTexture4 = HeroTexture(4);
		model.prefDefaultTexture5 = HeroTexture(5);
		PlayerScript script = player.GetComponent<PlayerScript>();
		script.menuBattleCtrl = menuBattleCtrl;
		return script;
	}

	static Texture HeroTexture(int theme)
	{
		Texture2D texture = new Texture2D(64, 64);
		texture.name = "DefaultHero_" + theme;
		return texture;
	}

	/// <summary>The hero carousel, off to the side of the board with its own camera; shown by MenuCharacterCtrl.</summary>
	static GameObject NewCharacterSelector(Transform parent)
	{
		GameObject go = SceneKit.Node("characterSelector", parent);
		go.SetActive(false);
		go.transform.position = new Vector3(100, 0, 0);
		CharacterSelector selector = go.AddComponent<CharacterSelector>();
		Camera camera = SceneKit.Node("camera", go.transform, typeof(Camera)).GetComponent<Camera>();
		camera.orthographic = true;
		camera.transform.localPosition = new Vector3(0, 0, -10);
		selector.containers = SceneKit.Node("containers", go.transform).transform;
		selector.hippoSource = HippoSource.Instance;
		selector.characterGrayscaleShader = Shader.Find("Custom/CharacterGrayscale");
		return go;
	}

	/// <summary>The prize machine: the machine with its press animation, the turning slot, the gift box it drops
	/// and the place the won hero dances.</summary>
	static SlotMachineCtrl NewSlotMachine(Transform parent)
	{
		GameObject go = SceneKit.Node("slotMachine", parent);
		go.SetActive(false);
		go.transform.position = new Vector3(-100, 0, 0);
		SlotMachineCtrl ctrl = go.AddComponent<SlotMachineCtrl>();
		ctrl.machineMat1 = new Material(Shader.Find("Custom/Machine"));
		ctrl.machineMat2 = new Material(Shader.Find("Custom/Machine"));
		ctrl.machineMat3 = new Material(Shader.Find("Custom/Machine"));
		ctrl.machineObj = Solid("machineObj", go.transform, ctrl.machineMat1);
		Animation animation = ctrl.machineObj.AddComponent<Animation>();
		animation.AddClip(Clip("Press", 1.625f), "Press");
		ctrl.slotObj = Solid("slotObj", ctrl.machineObj.transform, ctrl.machineMat2);
		Solid("lever", ctrl.machineObj.transform, ctrl.machineMat3);
		ctrl.giftBox = Solid("giftBox", go.transform, new Material(Shader.Find("Custom/Machine")));
		ctrl.particles = SceneKit.Node("particles", go.transform);
		ctrl.particles.SetActive(false);
		ctrl.spinedCharacterContainer = SceneKit.Node("spinedCharacterContainer", go.transform);
		ctrl.spinedCharacterContainer.transform.localPosition = new Vector3(9.15f, 8.83f, -7.46f);
		ctrl.nonGrayscaleShader = Shader.Find("Custom/NonGrayscale");
		ctrl.hippoSource = HippoSource.Instance;
		ctrl.heroDanceClip = Clip("HeroDance", 1.2f);
		return ctrl;
	}

	static AnimationClip Clip(string name, float length)
	{
		AnimationClip clip = new AnimationClip();
		clip.name = name;
		clip.length = length;
		return clip;
	}

	/// <summary>The free gift box in front of the camera; its coins come from the GiftCoin pool.</summary>
	static GiftCtrl NewGift(Transform parent, MenuGiftCtrl menuGiftCtrl)
	{
		GameObject go = SceneKit.Node("giftCtrl", parent);
		go.SetActive(false);
		go.transform.position = new Vector3(3, 6, -1);
		GiftCtrl gift = go.AddComponent<GiftCtrl>();
		gift.menuGiftCtrl = menuGiftCtrl;
		gift.giftBox = Solid("giftBox", go.transform, new Material(Shader.Find("Custom/Machine")));
		return gift;
	}

	/// <summary>A drawn object: a mesh filter and a renderer with the given material.</summary>
	public static GameObject Solid(string name, Transform parent, Material material)
	{
		GameObject go = SceneKit.Node(name, parent, typeof(MeshFilter), typeof(MeshRenderer));
		go.GetComponent<MeshRenderer>().sharedMaterial = material;
		return go;
	}
}
