// Engine stand-in (not Unity): Camera (screen <-> world for perspective and orthographic views) and Screen.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Screen
	{
		/// <summary>
		/// Width and height are plain settable fields starting at 1024 by 768 in this stub, while
		/// Unity's Screen.width and Screen.height are read-only and report the real window size.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
		public static bool fullScreen;
	}

	public class Camera : Behaviour
	{
		internal static readonly List<Camera> s_All = new List<Camera>();

		internal bool m_Orthographic;
		internal float m_OrthographicSize = 5f, m_FieldOfView = 60f, m_Near = 0.3f, m_Depth;
		internal Rect m_Rect = new Rect(0f, 0f, 1f, 1f);

		// the enabled camera tagged MainCamera, else the first enabled one
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera c in s_All)
				{
					if (c.m_Destroyed || !c.m_Enabled || !c.gameObject.InScene || !c.gameObject.activeInHierarchy) continue;
					if (c.gameObject.tag == "MainCamera") return c;
					if (first == null) first = c;
				}
				// If no enabled camera is tagged MainCamera, this stub falls back to the first
				// enabled camera, while Unity's Camera.main returns null in that case.
				return first;
			}
		}

		public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
		public float depth { get { return m_Depth; } set { m_Depth = value; } }
		public Rect rect { get { return m_Rect; } set { m_Rect = value; } }
		Rect pixelRect
		{
			get { return new Rect(m_Rect.x * Screen.width, m_Rect.y * Screen.height, m_Rect.width * Screen.width, m_Rect.height * Screen.height); }
		}
		float aspect { get { Rect r = pixelRect; return r.height > 0f ? r.width / r.height : 1f; } }

		// half extents of the view at distance z (camera space)
		Vector2 HalfExtents(float z)
		{
			float h = m_Orthographic ? m_OrthographicSize : Mathf.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad) * z;
			return new Vector2(h * aspect, h);
		}
		Vector3 ScreenToViewport(Vector3 p)
		{
			Rect r = pixelRect;
			return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z);
		}

		Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector2 e = HalfExtents(v.z);
			Vector3 local = new Vector3((v.x * 2f - 1f) * e.x, (v.y * 2f - 1f) * e.y, v.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewport(position)); }

		Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 e = HalfExtents(local.z);
			if (e.x == 0f || e.y == 0f) return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3((local.x / e.x + 1f) * 0.5f, (local.y / e.y + 1f) * 0.5f, local.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}

		// from the near plane through the screen point
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 v = ScreenToViewport(position);
			Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, m_Near));
			Vector3 far = ViewportToWorldPoint(new Vector3(v.x, v.y, m_Near + 1f));
			return new Ray(near, far - near);
		}
	}
}
