// The start's helpers for building scenes in code, as the engine's scene and prefab files would.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class SceneKit
{
	/// <summary>A child object (parented first, so nothing wakes before it is in place) with the given components.</summary>
	public static GameObject Node(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent, false);
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	/// <summary>A UI object with a RectTransform of the given size.</summary>
	public static GameObject UI(string name, Transform parent, float width = 100, float height = 100, params Type[] components)
	{
		GameObject go = Node(name, parent, typeof(RectTransform));
		go.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	/// <summary>A button whose click calls the handler, as a button wired in the editor would.</summary>
	public static GameObject Button(string name, Transform parent, UnityAction onClick, float width = 200, float height = 100)
	{
		GameObject go = UI(name, parent, width, height, typeof(Image), typeof(Button));
		if (onClick != null)
			go.GetComponent<Button>().onClick.AddListener(onClick);
		return go;
	}

	public static Text Label(string name, Transform parent, string text, float width = 300, float height = 80)
	{
		Text label = UI(name, parent, width, height, typeof(Text)).GetComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>Puts a UI object at the given anchored position.</summary>
	public static GameObject Place(GameObject go, float x, float y)
	{
		go.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
		return go;
	}

	/// <summary>A prefab asset: never woken, copied to the scene by Instantiate.</summary>
	public static GameObject Prefab(string name, params Type[] components)
	{
		GameObject go = EngineHost.NewPrefab(name);
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}
}
