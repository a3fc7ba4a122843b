// Engine stand-in for Transform: position, rotation and scale of an object relative to its parent, and its children.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;
		[NonSerialized] Transform parentTf;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition
		{
			get { return localPos; }
			set { localPos = value; }
		}

		public Quaternion localRotation
		{
			set { localRot = value; }
		}

		public Vector3 localScale
		{
			get { return localScl; }
			set { localScl = value; }
		}

		public Vector3 position
		{
			get { return parentTf == null ? localPos : parentTf.TransformPoint(localPos); }
			set { localPos = parentTf == null ? value : parentTf.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTf == null ? localRot : parentTf.rotation * localRot; }
			set { localRot = parentTf == null ? value : Quaternion.Inverse(parentTf.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRot.eulerAngles; }
			set { localRot = Quaternion.Euler(value); }
		}

		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 right => rotation * Vector3.right;

		public Vector3 up => rotation * Vector3.up;

		public Vector3 lossyScale => parentTf == null ? localScl : Vector3.Scale(parentTf.lossyScale, localScl);

		/// <summary>The children at the time the loop starts.</summary>
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public Transform parent
		{
			get { return parentTf; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform parent) => SetParent(parent, true);

		/// <summary>
		/// With worldPositionStays the object keeps its place, turn and (approximately) size in the world. The
		/// object's scripts wake or sleep as the new parent is active or not; under a prefab it becomes an asset.
		/// </summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (ReferenceEquals(parent, parentTf))
				return;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			Attach(parent);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				localScl = Divide(scale, parent == null ? Vector3.one : parent.lossyScale);
			}
			if (parent != null && parent.gameObject.isAsset)
				gameObject.MarkAsset();
			EngineHost.Refresh(gameObject);
		}

		internal void Attach(Transform parent)
		{
			if (parentTf != null)
				parentTf.children.RemoveAt(parentTf.children.FindIndex(c => ReferenceEquals(c, this)));
			parentTf = parent;
			if (parent != null)
				parent.children.Add(this);
		}

		/// <summary>Takes over the place, values and children of the transform it replaces (a RectTransform being added).</summary>
		internal void TakePlaceOf(Transform old)
		{
			localPos = old.localPos;
			localRot = old.localRot;
			localScl = old.localScl;
			parentTf = old.parentTf;
			if (parentTf != null)
				parentTf.children[parentTf.children.FindIndex(c => ReferenceEquals(c, old))] = this;
			foreach (Transform child in old.children)
			{
				child.parentTf = this;
				children.Add(child);
			}
			old.destroyed = true;
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = localPos + localRot * Vector3.Scale(localScl, point);
			return parentTf == null ? p : parentTf.TransformPoint(p);
		}

		public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			if (parentTf != null)
				point = parentTf.InverseTransformPoint(point);
			return Divide(Quaternion.Inverse(localRot) * (point - localPos), localScl);
		}

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		/// <summary>Turns the object by angle degrees about the world axis through point.</summary>
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			Quaternion r = q * rotation;
			// Renormalised, so that many small turns do not let the rotation drift off unit length.
			float length = MathF.Sqrt(r.x * r.x + r.y * r.y + r.z * r.z + r.w * r.w);
			rotation = new Quaternion(r.x / length, r.y / length, r.z / length, r.w / length);
		}

		/// <summary>A zero scale gives zero rather than infinity.</summary>
		static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
	}
}
