// Engine stand-in (not Unity): the drawing, sound and animation parts (Renderer, Material, Mesh, ParticleSystem, Animation, AudioSource, TextMesh...): they hold their state, nothing is drawn or played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class Mesh : Object
	{
		internal Bounds m_Bounds = new Bounds(Vector3.zero, Vector3.one);
	}

	public class Material : Object
	{
		[NonSerialized] Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		[NonSerialized] Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

		public Material() { }
		public Material(string name) { this.name = name; }
		public Material(Material source)
		{
			name = source.name;
			CopyFrom(source);
		}
		void CopyFrom(Material s)
		{
			m_Colors = new Dictionary<string, Color>(s.m_Colors);
			m_Textures = new Dictionary<string, Texture>(s.m_Textures);
		}
		internal override Object CloneAsset()
		{
			Material m = (Material)base.CloneAsset();
			m.CopyFrom(this);
			return m;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { Texture t; return m_Textures.TryGetValue("_MainTex", out t) ? t : null; } set { m_Textures["_MainTex"] = value; } }
		public Color GetColor(string propertyName) { Color c; return m_Colors.TryGetValue(propertyName, out c) ? c : Color.white; }
		public void SetColor(string propertyName, Color color) { m_Colors[propertyName] = color; }
		// shader values that nothing here reads back: not kept
		public void SetFloat(string propertyName, float value) { }
		public void SetTextureOffset(string propertyName, Vector2 offset) { }
		public void SetTextureScale(string propertyName, Vector2 scale) { }
	}

	public class Renderer : Component
	{
		internal bool m_Enabled = true;
		internal Material[] m_Materials = new Material[0];
		[NonSerialized] bool m_Instanced;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		// visible while enabled on an active object (no view test)
		public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy; } }
		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; m_Instanced = false; }
		}
		// the renderer's own copy, made on first access
		public Material material
		{
			get { Instance(); return m_Materials[0]; }
			set { sharedMaterial = value; m_Instanced = true; }
		}
		void Instance()
		{
			if (m_Instanced && m_Materials.Length > 0) return;
			if (m_Materials.Length == 0) m_Materials = new Material[] { null };
			Material[] copy = new Material[m_Materials.Length];
			for (int i = 0; i < copy.Length; i++)
			{
				Material s = m_Materials[i];
				copy[i] = s != null ? new Material(s) : new Material("Default");
				copy[i].name = (s != null ? s.name : "Default") + " (Instance)";
			}
			m_Materials = copy;
			m_Instanced = true;
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		internal Mesh m_Mesh;
		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
	}

	public class MeshFilter : Component
	{
		internal Mesh m_Mesh;
		[NonSerialized] bool m_Instanced;
		// the filter's own copy, made on first access
		public Mesh mesh
		{
			get
			{
				if (!m_Instanced)
				{
					m_Mesh = m_Mesh != null ? (Mesh)m_Mesh.CloneAsset() : new Mesh();
					m_Instanced = true;
				}
				return m_Mesh;
			}
			set { m_Mesh = value; m_Instanced = true; }
		}
	}

	public class ParticleSystem : Component
	{
		internal bool m_Playing, m_Loop = true, m_Emission = true;
		internal float m_EmissionRate = 10f;

		public bool isPlaying { get { return m_Playing; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool enableEmission { get { return m_Emission; } set { m_Emission = value; } }
		public float emissionRate { get { return m_EmissionRate; } set { m_EmissionRate = value; } }
		/// <summary>
		/// isPlaying stays true until Stop, even when loop is false, unlike Unity, where a
		/// non-looping system stops by itself once its particles are gone.
		/// </summary>
		public void Play() { Play(true); }
		public void Play(bool withChildren) { ForAll(withChildren, p => p.m_Playing = true); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { ForAll(withChildren, p => p.m_Playing = false); }
		void ForAll(bool withChildren, Action<ParticleSystem> a)
		{
			if (!withChildren) { a(this); return; }
			foreach (ParticleSystem p in gameObject.GetComponentsInChildren<ParticleSystem>(true)) a(p);
		}
	}

	public class AnimationState
	{
		public float speed = 1f;
	}

	public class Animation : Behaviour
	{
		[NonSerialized] Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		internal bool m_Playing;

		public bool isPlaying { get { return m_Playing; } }
		// a state for every clip name asked for
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				// Unity gives null for a name with no clip; here any name gets a new state with
				// speed 1.
				if (!m_States.TryGetValue(name, out s)) { s = new AnimationState(); m_States[name] = s; }
				return s;
			}
		}
		// the default clip plays until stopped
		public bool Play() { m_Playing = true; return true; }
		public void Stop() { m_Playing = false; }
		internal override void AfterCopy(Component source)
		{
			foreach (KeyValuePair<string, AnimationState> p in ((Animation)source).m_States)
				this[p.Key].speed = p.Value.speed;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		internal AudioClip m_Clip;
		internal bool m_Loop, m_Mute;
		internal float m_Volume = 1f;
		[NonSerialized] bool m_Playing;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool mute { get { return m_Mute; } set { m_Mute = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = value; } }
		public bool isPlaying { get { return m_Playing; } }
		public void Play() { m_Playing = true; }
		/// <summary>
		/// The delay is ignored, and the source counts as playing even with no clip and never stops
		/// at the end of a non-looping clip, unlike Unity.
		/// </summary>
		public void Play(ulong delay) { m_Playing = true; }
		public void Stop() { m_Playing = false; }
	}

	public class TextMesh : Component
	{
		internal string m_Text = "";
		public string text { get { return m_Text; } set { m_Text = value; } }
	}
}
