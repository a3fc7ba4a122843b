// Engine stand-in for Object: the base of everything the engine owns; a destroyed object compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;

		[NonSerialized] readonly int id = ++nextId;
		[NonSerialized] internal bool destroyed;
		string objectName = "";

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public int GetInstanceID() => id;

		public override string ToString() => name + " (" + GetType().FullName + ")";

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

		public override int GetHashCode() => id;

		/// <summary>Destroyed at the end of the frame, as the engine does.</summary>
		public static void Destroy(Object obj)
		{
			if (!IsNull(obj))
				EngineHost.QueueDestroy(obj);
		}

		public static void DestroyObject(Object obj) => Destroy(obj);

		/// <summary>Every component of type T on an active scene object.</summary>
		public static T[] FindObjectsOfType<T>() where T : Component
		{
			var found = new System.Collections.Generic.List<T>();
			foreach (GameObject go in EngineHost.SceneObjects())
			{
				foreach (Component c in go.components)
				{
					if (go.activeInHierarchy && c is T t)
						found.Add(t);
				}
			}
			return found.ToArray();
		}

		/// <summary>Only a root object survives scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (IsNull(go))
				return;
			if (go.transform.parent != null)
			{
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}
			go.dontDestroy = true;
		}

		/// <summary>
		/// Unity also has Instantiate overloads taking a parent transform; this stub has none.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, false, Vector3.zero, Quaternion.identity);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, true, position, rotation);

		/// <summary>
		/// Copies the whole hierarchy of a GameObject (or of a component's object), then its components' serialized
		/// fields; a reference to anything inside the copied hierarchy points at its copy. The copy wakes as a
		/// scene object once it is complete.
		/// </summary>
		static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			// A ScriptableObject or other non-component original throws InvalidCastException here,
			// while Unity's Instantiate copies it.
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject root = CloneTree(source, null, map);
			foreach (Component c in map.Keys.OfType<Component>().ToList())
				CopyFields(c, map[c], map);
			root.name = source.name + "(Clone)";
			root.transform.localPosition = placed ? position : source.transform.position;
			root.transform.localRotation = placed ? rotation : source.transform.rotation;
			root.Wake();
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name, true);
			go.tag = source.tag;
			go.layer = source.layer;
			go.SetActiveSilently(source.activeSelf);
			if (source.transform is RectTransform)
				go.AddComponent(typeof(RectTransform));
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null)
				go.transform.Attach(parent);
			foreach (Component c in source.components)
			{
				if (!(c is Transform))
					map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static bool IsEngine(Type t) => t.Assembly == typeof(Object).Assembly;

		/// <summary>The engine's own classes keep all their state; a game class its public and [SerializeField] fields.</summary>
		static bool Serialized(FieldInfo f)
		{
			if (f.IsDefined(typeof(NonSerializedAttribute), false))
				return false;
			if (IsEngine(f.DeclaringType))
				return true;
			return !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType);
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray)
				return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsEngine(t) || GameData(t);
		}

		static bool GameData(Type t) => t.IsDefined(typeof(SerializableAttribute), false) && !t.IsSubclassOf(typeof(Delegate))
			&& !t.IsGenericType && !(t.Namespace ?? "").StartsWith("System");

		static void CopyFields(object source, object target, Dictionary<object, object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (Serialized(f))
						f.SetValue(target, CopyValue(f.GetValue(source), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value is Delegate || value is Type)
				return value;
			if (value is Object)
				return map.TryGetValue(value, out object mapped) ? mapped : value;
			Type t = value.GetType();
			// The engine's structs (vectors, colours) hold no references: the boxed value is already a copy.
			if (t.IsPrimitive || t.IsEnum || t.IsValueType && IsEngine(t))
				return value;
			// The map gives shared or cyclic references to one plain object a single shared copy.
			// Unity's serializer, without [SerializeReference], gives each field its own copy.
			if (map.TryGetValue(value, out object done))
				return done;
			if (value is Array array)
			{
				Array a = Array.CreateInstance(t.GetElementType(), array.Length);
				map[value] = a;
				for (int i = 0; i < a.Length; i++)
					a.SetValue(CopyValue(array.GetValue(i), map), i);
				return a;
			}
			if (value is IList list && t.IsGenericType)
			{
				IList l = (IList)Activator.CreateInstance(t);
				map[value] = l;
				foreach (object item in list)
					l.Add(CopyValue(item, map));
				return l;
			}
			if (value is IDictionary dictionary)
			{
				IDictionary d = (IDictionary)Activator.CreateInstance(t);
				map[value] = d;
				foreach (DictionaryEntry e in dictionary)
					d.Add(e.Key, CopyValue(e.Value, map));
				return d;
			}
			if (!IsEngine(t) && !GameData(t))
				return value;
			bool constructible = t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null;
			object copy = constructible ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			map[value] = copy;
			CopyFields(value, copy, map);
			return copy;
		}
	}
}
