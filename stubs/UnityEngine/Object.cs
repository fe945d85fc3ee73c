// Engine stand-in (not Unity): Object, the base of every engine object - name, the engine's null rules, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool m_Destroyed;
		[NonSerialized] string m_Name = "";

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		// a destroyed object equals null and is false, as in the engine
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && m_Destroyed); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original, false, Vector3.zero, Quaternion.identity);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, true, position, rotation);
		}

		// every component of this type on the active objects of the scene
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> l = new List<Object>();
			// Only components are collected, so asking for GameObject or an asset type such as
			// Material gives an empty array, unlike Unity, which returns those objects too.
			foreach (GameObject go in Engine.SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) l.Add(c);
			return l.ToArray();
		}

		// removed at the end of the frame (or after t seconds)
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Engine.QueueDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			Engine.DestroyNow(obj);
		}

		// a copy of a plain asset (Material, Mesh ...): its own collections are copied too
		internal virtual Object CloneAsset()
		{
			Object o = (Object)MemberwiseClone();
			o.m_Destroyed = false;
			return o;
		}
		internal virtual void OnDestroyNow() { m_Destroyed = true; }
	}

	// the copy made by Instantiate: the GameObject tree with its components and their serialized field values
	static class Cloner
	{
		public static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (ReferenceEquals(original, null) || original.m_Destroyed)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null) return original.CloneAsset();
			if (go == null) go = comp.gameObject;

			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CopyTree(go, null, map, pairs);
			copy.name = go.name + "(Clone)";
			Transform t = copy.transform;
			if (place) { t.localPosition = position; t.localRotation = rotation; }
			else { t.localPosition = go.transform.position; t.localRotation = go.transform.rotation; }
			Dictionary<object, object> seen = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			foreach (KeyValuePair<Component, Component> p in pairs)
			{
				CopyFields(p.Key, p.Value, map, seen);
				Behaviour b = p.Key as Behaviour;
				if (b != null) ((Behaviour)p.Value).m_Enabled = b.m_Enabled;
				p.Value.AfterCopy(p.Key);
			}
			Engine.RefreshTree(copy);
			if (comp != null) return map[comp];
			return copy;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject dst = new GameObject(src.name);
			map[src] = dst;
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.m_ActiveSelf = src.m_ActiveSelf;
			Transform st = src.transform, dt = dst.transform;
			map[st] = dt;
			dt.m_LocalPosition = st.m_LocalPosition;
			dt.m_LocalRotation = st.m_LocalRotation;
			dt.m_LocalScale = st.m_LocalScale;
			if (parent != null) dt.SetParentRaw(parent);
			foreach (Component c in src.m_Components)
			{
				if (c is Transform) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				dst.AttachRaw(nc);
				map[c] = nc;
				pairs.Add(new KeyValuePair<Component, Component>(c, nc));
			}
			foreach (Transform ch in st.m_Children.ToArray())
				CopyTree(ch.gameObject, dt, map, pairs);
			return dst;
		}

		static readonly Assembly EngineAssembly = typeof(Object).Assembly;
		// the engine's own parts copy all their state; scripts (NGUI's too) by the serialization rule
		static bool IsEngineType(Type t) { return t.Assembly == EngineAssembly && t.Namespace == "UnityEngine"; }

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, Dictionary<object, object> seen)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				if (t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) continue;
				bool engine = IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					if (!engine && !IsSerializedField(f)) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map, seen));
				}
			}
		}

		// the engine's serialization rule: public, or [SerializeField]; of a type it can serialize
		static bool IsSerializedField(FieldInfo f)
		{
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) return false;
			return IsSerializableType(f.FieldType);
		}

		static bool IsSerializableType(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (IsEngineType(t) && t.IsValueType) return true;
			if (typeof(Delegate).IsAssignableFrom(t)) return false;
			if (t.IsGenericType || t.IsAbstract || t.IsInterface) return false;
			return t.IsSerializable;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, Dictionary<object, object> seen)
		{
			// A null array, list or [Serializable] class field stays null in the copy, while
			// Unity's serializer fills such a field with an empty or new value.
			if (v == null) return null;
			Object uo = v as Object;
			if (!ReferenceEquals(uo, null))
			{
				Object m;
				return map.TryGetValue(uo, out m) ? m : uo;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string) return v;
			object done;
			// Shared and cyclic references among plain objects stay shared through seen, unlike
			// Unity, which serializes each field inline, so every field gets its own copy.
			if (!t.IsValueType && seen.TryGetValue(v, out done)) return done;
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				seen[v] = na;
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, seen), i);
				return na;
			}
			if (v is IList && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)v;
				IList nl = (IList)Activator.CreateInstance(t);
				seen[v] = nl;
				foreach (object e in l) nl.Add(CopyValue(e, map, seen));
				return nl;
			}
			if (IsEngineType(t) && t.IsValueType) return v;
			if (!IsSerializableType(t)) return v;
			// a [Serializable] plain class or struct: copied deeply
			object n = t.IsValueType ? Activator.CreateInstance(t) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			if (!t.IsValueType)
			{
				ConstructorInfo ci = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (ci != null) n = ci.Invoke(null);
				seen[v] = n;
			}
			for (Type b = t; b != null && b != typeof(object) && b != typeof(ValueType); b = b.BaseType)
				foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					if (!IsSerializedField(f)) continue;
					f.SetValue(n, CopyValue(f.GetValue(v), map, seen));
				}
			return n;
		}
	}
}
