// Engine stand-in for GameObject: a named node of components, in the scene or in a prefab asset.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		/// <summary>A prefab asset (or a copy being built): it gets no messages and Find does not see it.</summary>
		internal bool isAsset;
		internal bool dontDestroy;
		internal bool destroying;
		bool active = true;
		Transform tf;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, false)
		{
		}

		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			tf = new Transform();
			Attach(tf);
			if (!asset)
				EngineHost.Register(this);
		}

		public Transform transform => tf;

		public string tag { get; set; } = "Untagged";

		public int layer { get; set; }

		public bool activeSelf => active;

		/// <summary>False for a prefab asset, which is in no scene.</summary>
		public bool activeInHierarchy => active && Live && (tf.parent == null || tf.parent.gameObject.activeInHierarchy);

		internal bool Live => !isAsset && !destroying;

		/// <summary>Wakes (Awake, OnEnable) or puts to sleep (OnDisable) the scripts of the whole subtree.</summary>
		public void SetActive(bool value)
		{
			if (active == value)
				return;
			active = value;
			EngineHost.Refresh(this);
		}

		internal void SetActiveSilently(bool value) => active = value;

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(r.m_Type0) == null)
					AddComponent(r.m_Type0);
			}
			if (componentType == typeof(RectTransform))
			{
				if (!(tf is RectTransform))
				{
					RectTransform rt = new RectTransform();
					rt.gameObject = this;
					rt.TakePlaceOf(tf);
					components[0] = rt;
					tf = rt;
				}
				return tf;
			}
			return Attach((Component)Activator.CreateInstance(componentType, true));
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		/// <summary>On a live object the component is woken at once when the object is active.</summary>
		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (!isAsset)
			{
				EngineHost.Register(c);
				(c as MonoBehaviour)?.Sync();
			}
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c))
					return c;
			}
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T found)
					return found;
			}
			return default(T);
		}

		/// <summary>This object first, then its children depth-first; inactive objects are skipped unless asked.</summary>
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			if (!includeInactive && !activeInHierarchy)
				return default(T);
			T found = GetComponent<T>();
			if (found != null)
				return found;
			foreach (Transform child in tf.children)
			{
				found = child.gameObject.GetComponentInChildren<T>(includeInactive);
				if (found != null)
					return found;
			}
			return default(T);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineHost.SceneObjects())
			{
				if (go.name == name && go.activeInHierarchy)
					return go;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var found = new List<GameObject>();
			foreach (GameObject go in EngineHost.SceneObjects())
			{
				if (go.tag == tag && go.activeInHierarchy)
					found.Add(go);
			}
			return found.ToArray();
		}

		/// <summary>A finished copy becomes a scene object, and wakes if it is active.</summary>
		internal void Wake()
		{
			MakeLive(this);
			EngineHost.Refresh(this);
		}

		static void MakeLive(GameObject go)
		{
			go.isAsset = false;
			EngineHost.Register(go);
			foreach (Component c in go.components)
				EngineHost.Register(c);
			foreach (Transform child in go.tf.children)
				MakeLive(child.gameObject);
		}

		internal void MarkAsset()
		{
			isAsset = true;
			foreach (Transform child in tf.children)
				child.gameObject.MarkAsset();
		}

		/// <summary>OnDisable for the subtree, then OnDestroy for every script that woke, parent first.</summary>
		internal void DestroyNow()
		{
			if (destroyed || destroying)
				return;
			destroying = true;
			EngineHost.Refresh(this);
			DestroyTree(this);
			tf.Attach(null);
		}

		static void DestroyTree(GameObject go)
		{
			go.destroying = true;
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour mb && mb.awoken)
					EngineHost.Send(mb, "OnDestroy");
			}
			foreach (Transform child in go.tf.children.ToArray())
				DestroyTree(child.gameObject);
			foreach (Component c in go.components)
				c.destroyed = true;
			go.destroyed = true;
		}

		internal void DestroyComponent(Component c)
		{
			if (c is Transform)
			{
				Debug.LogError("Can't destroy Transform component of '" + name + "'.");
				return;
			}
			if (c is MonoBehaviour mb)
			{
				if (mb.isOn)
				{
					mb.isOn = false;
					EngineHost.Send(mb, "OnDisable");
				}
				mb.StopAllCoroutines();
				if (mb.awoken)
					EngineHost.Send(mb, "OnDestroy");
			}
			components.Remove(c);
			c.destroyed = true;
		}
	}
}
