// Scene 0 "HomeScene" as the engine would load it: the boot object, the FPS label, then the home screen.
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

public static class HomeSceneBuilder
{
	public static void Build()
	{
		// Bootstrap first, so the services are set up before any other script wakes.
		SceneKit.Node("Bootstrap", null, typeof(Bootstrap));

		GameObject fps = SceneKit.Node("FPS", null);
		fps.SetActive(false);
		fps.AddComponent<Canvas>();
		fps.AddComponent<KeepAlive>();
		SceneKit.Label("fpsLb", fps.transform, "").gameObject.AddComponent<FPS>();
		fps.SetActive(true);

		// HomeCtrl destroys its own object when the game scene comes in, so the whole screen is under it.
		GameObject home = SceneKit.Node("Home", null);
		home.SetActive(false);
		HomeCtrl ctrl = home.AddComponent<HomeCtrl>();

		SceneKit.Node("EventSystem", home.transform, typeof(EventSystem));
		GameObject cam = SceneKit.Node("Main Camera", home.transform, typeof(Camera), typeof(ColorBackground));
		cam.tag = "MainCamera";
		cam.GetComponent<ColorBackground>().mat = new Material(Shader.Find("Unlit/Color"));
		cam.GetComponent<ColorBackground>().layer.value = 1 << LayerMask.NameToLayer("Building");
		ctrl.buildings = NewBuildings(home.transform);

		GameObject canvas = SceneKit.UI("Canvas", home.transform, 1080, 1920, typeof(Canvas));
		ctrl.canvas = canvas.GetComponent<Canvas>();
		ctrl.RLb = SceneKit.Place(SceneKit.Label("RLb", canvas.transform, "TITLE-L").gameObject, -250, 500);
		ctrl.OLb = SceneKit.Place(SceneKit.Label("OLb", canvas.transform, "TITLE-O", 100).gameObject, -50, 500);
		ctrl.LLingLb = SceneKit.Place(SceneKit.Label("LLingLb", canvas.transform, "TITLE-R").gameObject, 200, 500);
		ctrl.copyrightLb = SceneKit.Place(SceneKit.Label("copyrightLb", canvas.transform, "(c) copyright").gameObject, 10, -880);
		ctrl.playBtn = SceneKit.Place(SceneKit.Button("playBtn", canvas.transform, ctrl.OnTouchPlayBtn, 300, 300), 0, -100);
		UIScaler pulse = ctrl.playBtn.AddComponent<UIScaler>();
		pulse.fromScale = 1;
		pulse.toScale = 1.1f;
		pulse.duration = 0.5f;

		ctrl.bottomMenu = SceneKit.Place(SceneKit.UI("bottomMenu", canvas.transform, 1080, 200), 0, -700);
		Transform menu = ctrl.bottomMenu.transform;
		ctrl.soundOnBtn = SceneKit.Place(SceneKit.Button("soundOnBtn", menu, ctrl.OnTouchSoundBtn), -450, 0);
		ctrl.soundOffBtn = SceneKit.Place(SceneKit.Button("soundOffBtn", menu, ctrl.OnTouchSoundBtn), -450, 0);
		ctrl.soundOnTransform = ctrl.soundOnBtn.GetComponent<RectTransform>();
		ctrl.soundOffTransform = ctrl.soundOffBtn.GetComponent<RectTransform>();
		ctrl.rateTransform = SceneKit.Place(SceneKit.Button("rate", menu, ctrl.OnTouchRateBtn), -150, 0).GetComponent<RectTransform>();
		ctrl.helpTransform = SceneKit.Place(SceneKit.Button("help", menu, ctrl.OnTouchHowPlay), 150, 0).GetComponent<RectTransform>();
		ctrl.removeAdsTransform = SceneKit.Place(SceneKit.Button("removeAds", menu, ctrl.OnTouchAdsBtn), 450, 0).GetComponent<RectTransform>();

		ctrl.prefFader = FaderPrefab();
		ctrl.prefAudio = AudioPrefab();
		home.SetActive(true);
	}

	/// <summary>The screen fader; MenuCtrl destroys the fader's parent, so the script sits on a child.</summary>
	public static GameObject FaderPrefab()
	{
		GameObject fader = SceneKit.Prefab("Fader", typeof(Canvas));
		SceneKit.UI("ScreenFade", fader.transform, 1080, 1920, typeof(ScreenFadeCtrl));
		return fader;
	}

	/// <summary>The sound prefab: AudioCtrl with one child AudioSource per field, named after it.</summary>
	public static GameObject AudioPrefab()
	{
		GameObject audio = SceneKit.Prefab("Audio");
		AudioCtrl ctrl = audio.AddComponent<AudioCtrl>();
		foreach (FieldInfo field in typeof(AudioCtrl).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.FieldType != typeof(AudioSource))
				continue;
			// Each sound is a blank one-second placeholder clip; the music loops.
			AudioSource source = SceneKit.Node(field.Name, audio.transform, typeof(AudioSource)).GetComponent<AudioSource>();
			source.clip = AudioClip.Create(field.Name, 44100, 1, 44100, false);
			source.loop = field.Name == "backgroundMusic";
			field.SetValue(ctrl, source);
		}
		return audio;
	}

	/// <summary>The row of buildings beside the board, with its building prefab (a box outline for Obstacle).</summary>
	public static Buildings NewBuildings(Transform parent)
	{
		GameObject building = SceneKit.Prefab("building", typeof(MeshFilter), typeof(MeshRenderer), typeof(Obstacle));
		Obstacle obstacle = building.GetComponent<Obstacle>();
		obstacle.height = 20;
		obstacle.border = SceneKit.Node("border", building.transform, typeof(MeshFilter), typeof(MeshRenderer));
		Vector3[] corners = { new Vector3(-1.5f, 0, -1), new Vector3(1.5f, 0, -1), new Vector3(1.5f, 0, 1), new Vector3(-1.5f, 0, 1) };
		obstacle.topBounds = new Transform[corners.Length];
		for (int i = 0; i < corners.Length; i++)
		{
			obstacle.topBounds[i] = SceneKit.Node("corner" + i, building.transform).transform;
			obstacle.topBounds[i].localPosition = corners[i];
		}

		Buildings buildings = SceneKit.Node("Buildings", parent, typeof(Buildings)).GetComponent<Buildings>();
		buildings.building = building;
		buildings.material = new Material(Shader.Find("Standard"));
		building.GetComponent<MeshRenderer>().sharedMaterial = buildings.material;
		return buildings;
	}
}
