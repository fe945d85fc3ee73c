// Engine stand-in (not Unity): Physics.Raycast against the colliders' boxes, the colliders, Bounds and RaycastHit.
using System;

namespace UnityEngine
{
	public struct Bounds
	{
		Vector3 m_Center, m_Extents;
		public Bounds(Vector3 center, Vector3 size) { m_Center = center; m_Extents = size * 0.5f; }
		public Vector3 min { get { return m_Center - m_Extents; } }
		public Vector3 max { get { return m_Center + m_Extents; } }
	}

	public struct RaycastHit
	{
		internal Vector3 m_Point;
		internal float m_Distance;
		internal Collider m_Collider;
		public Vector3 point { get { return m_Point; } }
		public Collider collider { get { return m_Collider; } }
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
	}

	public class Collider : Component
	{
		internal bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		// the collider's box in its own (local) space
		internal virtual Bounds LocalBox { get { return new Bounds(Vector3.zero, Vector3.one); } }

		// the ray against the collider's box in local space; hit distance in world units
		internal bool Intersect(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Transform t = transform;
			Vector3 o = t.InverseTransformPoint(ray.origin);
			Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
			Bounds lb = LocalBox;
			Vector3 mn = lb.min, mx = lb.max;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-12f)
				{
					if (o[i] < mn[i] - 1e-6f || o[i] > mx[i] + 1e-6f) return false;
					continue;
				}
				float t1 = (mn[i] - o[i]) / d[i], t2 = (mx[i] - o[i]) / d[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) tmin = t1;
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax + 1e-6f) return false;
			}
			if (tmax < 0f) return false;
			float tt = tmin >= 0f ? tmin : 0f;
			// d spans one world unit along the ray, so tt is already a world distance
			hit.m_Point = ray.origin + ray.direction * tt;
			hit.m_Distance = tt;
			hit.m_Collider = this;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		internal Vector3 m_Size = Vector3.one;
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }
		internal override Bounds LocalBox { get { return new Bounds(Vector3.zero, m_Size); } }
	}

	// the box of the mesh on the same object
	public class MeshCollider : Collider
	{
		internal override Bounds LocalBox
		{
			get
			{
				MeshFilter f = GetComponent<MeshFilter>();
				return f != null && f.m_Mesh != null ? f.m_Mesh.m_Bounds : base.LocalBox;
			}
		}
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 4;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, float distance, int layerMask) { RaycastHit h; return Raycast(ray, out h, distance, layerMask); }

		// the nearest active, enabled collider on a layer in the mask
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			float best = distance;
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy || ((1 << go.layer) & layerMask) == 0) continue;
				foreach (Component c in go.m_Components)
				{
					Collider col = c as Collider;
					if (col == null || !col.m_Enabled || col.m_Destroyed) continue;
					RaycastHit h;
					if (col.Intersect(ray, out h) && h.m_Distance <= best)
					{
						best = h.m_Distance; hitInfo = h; found = true;
					}
				}
			}
			return found;
		}
	}
}
