// Engine stand-in for Camera: view settings and the screen/world maths; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		static readonly List<Camera> cameras = new List<Camera>();

		public Color backgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public RenderTexture targetTexture;

		public Camera()
		{
			cameras.Add(this);
		}

		/// <summary>The first enabled camera tagged "MainCamera" on an active object.</summary>
		public static Camera main
		{
			get
			{
				cameras.RemoveAll(c => c == null);
				foreach (Camera c in cameras)
					if (c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera")
						return c;
				return null;
			}
		}

		public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
		public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;
		public float aspect => (float)pixelWidth / pixelHeight;

		/// <summary>Clears the target texture to the background colour, the only thing a draw leaves here.</summary>
		public void Render()
		{
			if (targetTexture != null)
				targetTexture.clearColor = backgroundColor;
		}

		/// <summary>Screen point (pixels) at distance position.z in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) => ToWorld(ViewPoint(position, position.z));

		/// <summary>Ray from the near plane through the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 p = ViewPoint(position, 1f);
			if (orthographic)
				return new Ray(ToWorld(new Vector3(p.x, p.y, nearClipPlane)), transform.rotation * Vector3.forward);
			return new Ray(ToWorld(p * nearClipPlane), transform.rotation * p);
		}

		// Camera-space point at depth z under the screen point.
		Vector3 ViewPoint(Vector3 screen, float z)
		{
			float nx = 2f * screen.x / pixelWidth - 1f, ny = 2f * screen.y / pixelHeight - 1f;
			float half = orthographic ? orthographicSize : z * System.MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(nx * half * aspect, ny * half, z);
		}

		Vector3 ToWorld(Vector3 local) => transform.position + transform.rotation * local;
	}
}
