// Engine stand-in for Component: a part of a GameObject; its name and tag are its object's.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		[field: NonSerialized]
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public string tag
		{
			get { return gameObject.tag; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
	}
}
