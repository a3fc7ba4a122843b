// The start: registers the scenes, runs the engine's frame loop and turns typed commands into input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Driver
{
	const float FrameTime = 1f / 60f;
	const float ScreenWidth = 1080;
	const float ScreenHeight = 1920;

	TextWriter output;
	bool quit;

	Driver(TextWriter output)
	{
		this.output = output;
	}

	/// <summary>A fresh engine with the scenes registered, scene 0 loaded and one frame run.</summary>
	public static Driver Start(TextWriter output)
	{
		Driver driver = new Driver(output);
		EngineHost.Reset();
		EngineHost.RegisterScene("HomeScene", HomeSceneBuilder.Build);
		EngineHost.RegisterScene("GameScene", GameSceneBuilder.Build);
		EngineHost.RegisterScene("OldHomeScene", OldScenesBuilder.BuildHome);
		EngineHost.RegisterScene("OldGameOverScene", OldScenesBuilder.BuildGameOver);
		EngineHost.LoadScene(0);
		driver.Frame();
		return driver;
	}

	/// <summary>Set by the quit command or by the game's Application.Quit.</summary>
	public bool Quit
	{
		get { return quit || EngineHost.QuitRequested; }
	}

	public void Execute(string commandLine)
	{
		string[] words = commandLine.Trim().Split(new char[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		string arg = words.Length > 1 ? words[1].Trim() : "";
		output.WriteLine("> " + commandLine.Trim());
		try
		{
			switch (words[0])
			{
				case "wait": Wait(Number(arg)); break;
				case "tap": Tap(); break;
				case "drag": Drag(Number(arg)); break;
				case "key": Key(arg); break;
				case "click": Click(arg); break;
				case "pause": EngineHost.ApplicationPause(true); break;
				case "resume": EngineHost.ApplicationPause(false); break;
				case "message": Message(arg); break;
				case "scene": EngineHost.LoadScene(arg); Frame(); break;
				case "show": output.Write(Show()); break;
				case "quit": quit = true; break;
				default: output.WriteLine("error: unknown command " + words[0]); break;
			}
		}
		catch (Exception e)
		{
			output.WriteLine("error: " + e.Message);
		}
	}

	/// <summary>Frames of 1/60 s until the time has passed or the game quits.</summary>
	public void Wait(float seconds)
	{
		for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !Quit; i--)
			Frame();
	}

	void Frame()
	{
		EngineHost.Frame(FrameTime);
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>A touch at the centre of the screen, not over the UI: down for one frame, then up.</summary>
	void Tap()
	{
		Vector2 centre = new Vector2(ScreenWidth / 2, ScreenHeight / 2);
		EngineHost.PointerOverUI = false;
		EngineHost.SetTouches(NewTouch(TouchPhase.Began, centre, Vector2.zero));
		Frame();
		Release(centre);
	}

	/// <summary>A touch held at the centre and moved dx pixels over a few frames, then lifted.</summary>
	void Drag(float dx)
	{
		const int steps = 6;
		Vector2 position = new Vector2(ScreenWidth / 2, ScreenHeight / 2);
		Vector2 step = new Vector2(dx / steps, 0);
		EngineHost.PointerOverUI = false;
		EngineHost.SetTouches(NewTouch(TouchPhase.Began, position, Vector2.zero));
		Frame();
		for (int i = 0; i < steps; i++)
		{
			position += step;
			EngineHost.SetTouches(NewTouch(TouchPhase.Moved, position, step));
			Frame();
		}
		Release(position);
	}

	void Release(Vector2 position)
	{
		EngineHost.SetTouches(NewTouch(TouchPhase.Ended, position, Vector2.zero));
		EngineHost.ReleaseMouseButton(0);
		Frame();
	}

	static Touch NewTouch(TouchPhase phase, Vector2 position, Vector2 delta)
	{
		Touch touch = new Touch();
		touch.phase = phase;
		touch.position = position;
		touch.deltaPosition = delta;
		return touch;
	}

	void Key(string name)
	{
		KeyCode key;
		if (!Enum.TryParse(name, true, out key))
		{
			output.WriteLine("error: no key named " + name);
			return;
		}
		EngineHost.PressKey(key);
		Frame();
	}

	/// <summary>Clicks the first active object of that name that takes clicks, as the UI event system would.</summary>
	void Click(string name)
	{
		foreach (GameObject go in ActiveObjects())
		{
			if (go.name == name && IsClickable(go))
			{
				go.GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData(EventSystem.current));
				Frame();
				return;
			}
		}
		output.WriteLine("error: nothing to click named " + name);
	}

	/// <summary>An object with an enabled click handler (a Button, a PointerEventsController).</summary>
	static bool IsClickable(GameObject go)
	{
		Behaviour handler = go.GetComponent<IPointerClickHandler>() as Behaviour;
		return handler != null && handler.enabled;
	}

	/// <summary>The native side's message to the object named Bootstrap.</summary>
	void Message(string text)
	{
		GameObject boot = GameObject.Find("Bootstrap");
		if (boot == null)
			output.WriteLine("error: no Bootstrap object");
		else
			boot.GetComponent<Bootstrap>().OnNativeMessage(text);
	}

	/// <summary>The screen as text: the scene, each active Text, the active clickable names; (hidden) marks
	/// what is transparent, flattened or off the screen.</summary>
	public string Show()
	{
		StringBuilder text = new StringBuilder();
		StringBuilder clickable = new StringBuilder();
		text.AppendLine("scene " + Application.loadedLevelName);
		foreach (GameObject go in ActiveObjects())
		{
			Text label = go.GetComponent<Text>();
			if (label != null && label.enabled)
				text.AppendLine("  text " + go.name + ": " + label.text + (Hidden(go) ? " (hidden)" : ""));
			if (IsClickable(go))
				clickable.Append(" " + go.name + (Hidden(go) ? "(hidden)" : ""));
		}
		text.AppendLine("  clickable:" + clickable);
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player != null)
			Track(text, player.transform.position);
		return text.ToString();
	}

	/// <summary>The board ahead of the cube, farthest row first: C the cube, # a block, o a coin, . free.</summary>
	static void Track(StringBuilder text, Vector3 cube)
	{
		Dictionary<Vector2, char> cells = new Dictionary<Vector2, char>();
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Enemy"))
			cells[Cell(go.transform.position)] = '#';
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Coin"))
			cells[Cell(go.transform.position)] = 'o';
		Vector2 at = Cell(cube);
		cells[at] = 'C';
		for (int z = (int)at.y + 6; z >= (int)at.y - 1; z--)
		{
			text.Append("  track ");
			for (int x = 0; x < 4; x++)
			{
				char c;
				text.Append(cells.TryGetValue(new Vector2(x, z), out c) ? c : '.');
			}
			text.AppendLine();
		}
	}

	static Vector2 Cell(Vector3 position)
	{
		return new Vector2(Mathf.Floor(position.x - Global.wallLeft), Mathf.Floor(position.z));
	}

	static bool Hidden(GameObject go)
	{
		Graphic graphic = go.GetComponent<Graphic>();
		if (graphic != null && graphic.color.a < 0.01f)
			return true;
		Vector2 position = Vector2.zero;
		Vector2 size = Vector2.zero;
		for (Transform t = go.transform; t != null && t.GetComponent<Canvas>() == null; t = t.parent)
		{
			if (t.localScale.x == 0 || t.localScale.y == 0)
				return true;
			RectTransform rect = t as RectTransform;
			if (rect == null)
				continue;
			if (t == go.transform)
				size = rect.rect.size;
			position += rect.anchoredPosition;
		}
		return Mathf.Abs(position.x) - size.x / 2 >= ScreenWidth / 2 || Mathf.Abs(position.y) - size.y / 2 >= ScreenHeight / 2;
	}

	/// <summary>Every object active in the hierarchy, depth first in hierarchy order.</summary>
	static List<GameObject> ActiveObjects()
	{
		List<GameObject> list = new List<GameObject>();
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			if (t.parent == null)
				AddActive(t, list);
		}
		return list;
	}

	static void AddActive(Transform t, List<GameObject> list)
	{
		if (!t.gameObject.activeSelf)
			return;
		list.Add(t.gameObject);
		foreach (Transform child in t)
			AddActive(child, list);
	}
}
