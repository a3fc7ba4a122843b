// Stand-in only (no engine counterpart): the engine's player loop, which the host program drives frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Collider> colliders = new List<Collider>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
		static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static int pendingLoad = -1;
		static bool inFrame;

		public static bool QuitRequested { get; internal set; }

		/// <summary>What EventSystem.current.IsPointerOverGameObject answers.</summary>
		public static bool PointerOverUI { get; set; }

		/// <summary>The scene's index is the order of registration.</summary>
		public static void RegisterScene(string name, Action build) => scenes.Add((name, build));

		public static void LoadScene(string name)
		{
			int index = scenes.FindIndex(s => s.name == name);
			if (index < 0)
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			LoadScene(index);
		}

		/// <summary>At the end of the current frame, or at once outside a frame.</summary>
		public static void LoadScene(int index)
		{
			if (index < 0 || index >= scenes.Count)
			{
				Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLoad = index;
			if (!inFrame)
				LoadPendingScene();
		}

		/// <summary>Loaded by the end of the next frame (progress 0.9); built when allowSceneActivation is set.</summary>
		internal static AsyncOperation LoadSceneAdditiveAsync(int index)
		{
			if (index < 0 || index >= scenes.Count)
			{
				Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			AsyncOperation op = new AsyncOperation(index);
			loading.Add(op);
			return op;
		}

		/// <summary>
		/// One frame: Start for scripts not yet started, Update, OnTriggerEnter, coroutines, LateUpdate, then the
		/// objects destroyed this frame go, scene loads happen and the frame's input is cleared.
		/// </summary>
		public static void Frame(float dt)
		{
			inFrame = true;
			Time.Advance(dt);
			objects.RemoveAll(o => o.destroyed || o.isAsset);
			behaviours.RemoveAll(b => b.destroyed || b.gameObject.isAsset);
			colliders.RemoveAll(c => c.destroyed || c.gameObject.isAsset);
			List<MonoBehaviour> starting;
			do
			{
				starting = behaviours.FindAll(b => b.isOn && !b.started);
				foreach (MonoBehaviour b in starting)
				{
					if (b.isOn && !b.started)
					{
						b.started = true;
						Send(b, "Start");
					}
				}
			} while (starting.Count > 0);
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.isOn && b.started)
					Send(b, "Update");
			}
			CheckTriggers();
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.done && c.steppedFrame != Time.frameCount && c.Ready)
					c.Step();
			}
			coroutines.RemoveAll(c => c.done);
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.isOn && b.started)
					Send(b, "LateUpdate");
			}
			FlushDestroyed();
			inFrame = false;
			foreach (AsyncOperation op in loading.ToArray())
			{
				op.progress = Math.Max(op.progress, 0.9f);
				if (op.allowSceneActivation)
				{
					loading.Remove(op);
					Build(op.sceneIndex);
					op.progress = 1f;
					op.isDone = true;
				}
			}
			LoadPendingScene();
			Input.Clear();
		}

		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.isOn)
					Send(b, "OnApplicationPause", paused);
			}
		}

		/// <summary>
		/// A fresh start: every scene object is destroyed (with OnDisable and OnDestroy), scenes, time and input are
		/// cleared, PlayerPrefs are read again and Random is seeded from GAME_SEED when it is set.
		/// </summary>
		public static void Reset()
		{
			inFrame = false;
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && !go.isAsset && go.transform.parent == null)
					go.DestroyNow();
			}
			objects.Clear();
			behaviours.Clear();
			colliders.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			loading.Clear();
			touching.Clear();
			scenes.Clear();
			pendingLoad = -1;
			Time.Reset();
			Input.Clear();
			PointerOverUI = false;
			QuitRequested = false;
			Application.loadedLevelName = "";
			PlayerPrefs.Load();
			if (int.TryParse(Environment.GetEnvironmentVariable("GAME_SEED"), out int seed))
				Random.InitState(seed);
		}

		public static void SetTouches(params Touch[] touches) => Input.touchList = (Touch[])touches.Clone();

		public static void PressKey(KeyCode key) => Input.keysDown.Add(key);

		public static void ReleaseMouseButton(int button) => Input.mouseUps.Add(button);

		/// <summary>A prefab asset: no messages, not found by Find; objects parented under it are assets too.</summary>
		public static GameObject NewPrefab(string name) => new GameObject(name, true);

		internal static void Register(GameObject go) => objects.Add(go);

		internal static void Register(Component c)
		{
			if (c is MonoBehaviour b)
				behaviours.Add(b);
			else if (c is Collider collider)
				colliders.Add(collider);
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && go.Live)
					yield return go;
			}
		}

		/// <summary>Brings every script of the subtree in step with whether its object is active.</summary>
		internal static void Refresh(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				(c as MonoBehaviour)?.Sync();
			foreach (Transform child in go.transform.children.ToArray())
				Refresh(child.gameObject);
		}

		/// <summary>A message method by name on the script's class or its bases, private or public.</summary>
		internal static MethodInfo FindMessage(Type type, string name, int argCount)
		{
			var key = (type, name, argCount);
			if (!messages.TryGetValue(key, out MethodInfo found))
			{
				for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != null; t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name && m.GetParameters().Length == argCount)
						{
							found = m;
							break;
						}
					}
				}
				messages[key] = found;
			}
			return found;
		}

		/// <summary>Calls the message if the target has it; what it throws is logged. A returned IEnumerator runs as a coroutine.</summary>
		internal static void Send(Object target, string message, params object[] args)
		{
			MethodInfo method = FindMessage(target.GetType(), message, args.Length);
			if (method == null)
				return;
			try
			{
				object result = method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
				if (result is IEnumerator routine && target is MonoBehaviour b)
					b.StartCoroutine(routine);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine(owner, routine, methodName);
			coroutines.Add(c);
			c.Step();
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines)
			{
				if (ReferenceEquals(c.owner, owner) && (which == null || which(c)))
					c.done = true;
			}
		}

		/// <summary>
		/// OnTriggerEnter goes to the scripts of both objects when two active colliders, one of them a trigger, start
		/// to overlap (their world boxes). Only pairs where a script has OnTriggerEnter are looked at.
		/// </summary>
		static void CheckTriggers()
		{
			List<Collider> active = colliders.FindAll(c => !c.destroyed && c.gameObject.activeInHierarchy);
			List<Bounds> boxes = active.ConvertAll(c => c.bounds);
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < active.Count; i++)
			{
				if (!HearsTriggers(active[i].gameObject))
					continue;
				for (int j = 0; j < active.Count; j++)
				{
					Collider a = active[i], b = active[j];
					if (ReferenceEquals(a.gameObject, b.gameObject) || !(a.isTrigger || b.isTrigger) || !boxes[i].Intersects(boxes[j]))
						continue;
					now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
				}
			}
			var entered = new List<(Collider, Collider)>();
			foreach (var pair in now)
			{
				if (!touching.Contains(pair))
					entered.Add(pair);
			}
			touching = now;
			foreach ((Collider a, Collider b) in entered)
			{
				SendTrigger(a, b);
				SendTrigger(b, a);
			}
		}

		static bool HearsTriggers(GameObject go)
		{
			foreach (Component c in go.components)
			{
				if (c is MonoBehaviour && FindMessage(c.GetType(), "OnTriggerEnter", 1) != null)
					return true;
			}
			return false;
		}

		static void SendTrigger(Collider self, Collider other)
		{
			if (!self.gameObject.activeInHierarchy)
				return;
			foreach (Component c in self.gameObject.components.ToArray())
			{
				if (c is MonoBehaviour b && b.awoken)
					Send(b, "OnTriggerEnter", other);
			}
		}

		internal static void QueueDestroy(Object obj)
		{
			if (!destroyQueue.Contains(obj))
				destroyQueue.Add(obj);
		}

		static void FlushDestroyed()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in batch)
				{
					if (o.destroyed)
						continue;
					if (o is GameObject go)
						go.DestroyNow();
					else if (o is Component c)
						c.gameObject.DestroyComponent(c);
					else
						o.destroyed = true;
				}
			}
		}

		/// <summary>Every root object not kept by DontDestroyOnLoad is destroyed, then the scene is built.</summary>
		static void LoadPendingScene()
		{
			if (pendingLoad < 0)
				return;
			int index = pendingLoad;
			pendingLoad = -1;
			FlushDestroyed();
			foreach (GameObject go in SceneObjects())
			{
				if (go.transform.parent == null && !go.dontDestroy)
					go.DestroyNow();
			}
			Build(index);
		}

		static void Build(int index)
		{
			Application.loadedLevelName = scenes[index].name;
			try
			{
				scenes[index].build();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}
	}
}
