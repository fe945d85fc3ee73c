// Engine stand-in (not Unity): GameObject - a named node with components, tag, layer and active state; scene look-ups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only three of Unity's primitive shapes are offered here, with the same numeric values Unity
	/// gives them.
	/// </summary>
	public enum PrimitiveType { Cylinder = 2, Cube = 3, Plane = 4 }

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> m_Components = new List<Component>();
		[NonSerialized] internal bool m_ActiveSelf = true;
		[NonSerialized] internal bool m_IsAsset;
		[NonSerialized] string m_Tag = "Untagged";
		[NonSerialized] int m_Layer;
		[NonSerialized] Transform m_Transform;

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			AttachRaw(m_Transform);
			Engine.Register(this);
		}

		internal void AttachRaw(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
			Camera cam = c as Camera;
			if (cam != null) Camera.s_All.Add(cam);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_Transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		/// <summary>
		/// Any tag string is accepted here, and null becomes Untagged, whereas Unity refuses a tag
		/// not defined in the project and logs an error.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
		/// <summary>
		/// Any int is stored here, while Unity only accepts layers 0 to 31.
		/// </summary>
		public int layer { get { return m_Layer; } set { m_Layer = value; } }

		// not an asset (prefab) and not destroyed: part of the running scene
		internal bool InScene
		{
			get
			{
				if (m_Destroyed) return false;
				Transform t = m_Transform;
				while (t.m_Parent != null) t = t.m_Parent;
				return !t.m_GameObject.m_IsAsset;
			}
		}

		/// <summary>
		/// activeInHierarchy, and SetActive below, are internal in this stub, while Unity makes
		/// both public; outside the engine they are reached only through the active property.
		/// </summary>
		internal bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_ActiveSelf) return false;
				return true;
			}
		}
		// the old property: set = SetActive, get = active in the hierarchy
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		internal void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			Engine.RefreshTree(this);
		}
		public void SetActiveRecursively(bool state)
		{
			SetActiveFlags(m_Transform, state);
			Engine.RefreshTree(this);
		}
		static void SetActiveFlags(Transform t, bool state)
		{
			t.m_GameObject.m_ActiveSelf = state;
			foreach (Transform c in t.m_Children) SetActiveFlags(c, state);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform)) return m_Transform;
			Component c = (Component)Activator.CreateInstance(componentType, true);
			AttachRaw(c);
			Behaviour b = c as Behaviour;
			if (b != null) Engine.Refresh(b);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> l = new List<T>();
			Collect(m_Transform, includeInactive, l);
			return l.ToArray();
		}
		static void Collect<T>(Transform t, bool includeInactive, List<T> l) where T : Component
		{
			GameObject go = t.m_GameObject;
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.m_Components)
				if (!c.m_Destroyed && c is T) l.Add((T)c);
			foreach (Transform ch in t.m_Children) Collect(ch, includeInactive, l);
		}

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool any = Engine.Send(this, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			bool any = Broadcast(m_Transform, methodName, null);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		static bool Broadcast(Transform t, string methodName, object parameter)
		{
			if (!t.m_GameObject.activeInHierarchy) return false;
			bool any = Engine.Send(t.m_GameObject, methodName, parameter);
			foreach (Transform c in t.m_Children.ToArray()) any |= Broadcast(c, methodName, parameter);
			return any;
		}

		// the first active object in the scene with this name (or path "a/b")
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			string first = name.TrimStart('/');
			int slash = first.IndexOf('/');
			string rootName = slash < 0 ? first : first.Substring(0, slash);
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.name != rootName || !go.activeInHierarchy) continue;
				if (name.StartsWith("/") && go.m_Transform.m_Parent != null) continue;
				if (slash < 0) return go;
				Transform t = go.m_Transform.Find(first.Substring(slash + 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An unknown tag just gives an empty array here, whereas Unity throws for a tag that
			// is not defined in the project.
			List<GameObject> l = new List<GameObject>();
			foreach (GameObject go in Engine.SceneObjects())
				if (go.m_Tag == tag && go.activeInHierarchy) l.Add(go);
			return l.ToArray();
		}

		// a unit primitive: mesh, renderer with the default material, collider
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			Mesh mesh = new Mesh();
			mesh.name = type.ToString();
			Vector3 size = type == PrimitiveType.Plane ? new Vector3(10f, 0f, 10f)
				: type == PrimitiveType.Cylinder ? new Vector3(1f, 2f, 1f) : Vector3.one;
			mesh.m_Bounds = new Bounds(Vector3.zero, size);
			go.AddComponent<MeshFilter>().m_Mesh = mesh;
			go.AddComponent<MeshRenderer>().sharedMaterial = new Material("Default-Diffuse");
			// The cylinder gets a MeshCollider here, whereas Unity gives its cylinder primitive a
			// CapsuleCollider.
			if (type == PrimitiveType.Cube) go.AddComponent<BoxCollider>();
			else go.AddComponent<MeshCollider>();
			return go;
		}
	}
}
