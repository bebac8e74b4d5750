// Stand-in for the Unity engine: Instantiate's deep copy (hierarchy, components, serialized field values, references remapped)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> s_serialized = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<Type, FieldInfo[]> s_engineFields = new Dictionary<Type, FieldInfo[]>();

		/// <summary>The fields Unity serializes: public or [SerializeField], not static/readonly/[NonSerialized], declared below the engine's base classes.</summary>
		internal static FieldInfo[] SerializedFields(Type type)
		{
			if (s_serialized.TryGetValue(type, out FieldInfo[] r)) return r;
			List<FieldInfo> l = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					l.Add(f);
				}
			r = l.ToArray();
			s_serialized[type] = r;
			return r;
		}
		/// <summary>State fields of the engine's own components (all instance fields below Component), copied as they are.</summary>
		static FieldInfo[] EngineFields(Type type)
		{
			if (s_engineFields.TryGetValue(type, out FieldInfo[] r)) return r;
			List<FieldInfo> l = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				if (t.Assembly == typeof(Cloner).Assembly)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)) l.Add(f);
			r = l.ToArray();
			s_engineFields[type] = r;
			return r;
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsDead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.m_gameObject;
			if (srcGo == null) return CloneAsset(original);

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CopyTree(srcGo, null, map, pairs);
			root.name = srcGo.name + "(Clone)";
			Transform rt = root.m_transform, st = srcGo.m_transform;
			rt.m_localPosition = position ?? st.position;
			rt.m_localRotation = rotation ?? st.rotation;
			rt.m_localScale = st.lossyScale;
			foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
			// now the copies join the scene: Awake and OnEnable where active
			foreach (KeyValuePair<Component, Component> p in pairs) EngineHost.ComponentAdded(p.Value);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(src.name);
			map[src] = go;
			map[src.m_transform] = go.m_transform;
			go.m_activeSelf = src.m_activeSelf;
			go.tag = src.tag;
			go.layer = src.layer;
			go.m_placeholder = src.m_placeholder;
			go.m_placeholderDepth = src.m_placeholderDepth;
			Transform t = go.m_transform, s = src.m_transform;
			t.m_localPosition = s.m_localPosition; t.m_localRotation = s.m_localRotation; t.m_localScale = s.m_localScale;
			if (parent != null) { t.m_parent = parent; parent.m_children.Add(t); }
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_gameObject = go;
				go.m_components.Add(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in s.m_children)
				if (!child.m_destroyed) CopyTree(child.m_gameObject, t, map, pairs);
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour sb) ((Behaviour)dst).m_enabled = sb.m_enabled;
			foreach (FieldInfo f in EngineFields(src.GetType())) f.SetValue(dst, f.GetValue(src));
			if (src.GetType().Assembly == typeof(Cloner).Assembly) return;
			foreach (FieldInfo f in SerializedFields(src.GetType()))
			{
				if (TryCopy(f.GetValue(src), f.FieldType, map, 0, out object v)) f.SetValue(dst, v);
			}
		}

		/// <summary>Copies a serializable value; false for what Unity does not serialize (the copy keeps its initializer).</summary>
		static bool TryCopy(object v, Type declared, Dictionary<Object, Object> map, int depth, out object result)
		{
			result = null;
			// Values nested more than seven levels below the field are not copied, while Unity's
			// serializer stops at a depth of ten.
			if (depth > 7) return false;
			if (typeof(Object).IsAssignableFrom(declared))
			{
				Object o = v as Object;
				result = o != null && map.TryGetValue(o, out Object m) ? m : v;
				return true;
			}
			if (declared.IsValueType || declared == typeof(string)) { result = v; return true; }
			// A null array, list or [Serializable] class field stays null in the copy, unlike
			// Unity, which serializes such a field as an empty or default-constructed value.
			if (v == null) return declared.IsArray || IsList(declared) || declared.IsDefined(typeof(SerializableAttribute), false);
			if (declared.IsArray)
			{
				if (declared.GetArrayRank() != 1) return false;
				Type et = declared.GetElementType();
				Array a = (Array)v, b = Array.CreateInstance(et, a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					if (!TryCopy(a.GetValue(i), et, map, depth + 1, out object e)) return false;
					b.SetValue(e, i);
				}
				result = b; return true;
			}
			if (IsList(declared))
			{
				Type et = declared.GetGenericArguments()[0];
				IList a = (IList)v, b = (IList)Activator.CreateInstance(declared);
				foreach (object x in a)
				{
					if (!TryCopy(x, et, map, depth + 1, out object e)) return false;
					b.Add(e);
				}
				result = b; return true;
			}
			// The copy takes the value's runtime type, unlike Unity's plain serialization, which
			// uses the field's declared type and drops the data of a subclass.
			Type vt = v.GetType();
			if (!vt.IsDefined(typeof(SerializableAttribute), false) || typeof(Delegate).IsAssignableFrom(vt) || IsDictionary(vt)) return false;
			object copy = RuntimeHelpers.GetUninitializedObject(vt);
			ConstructorInfo ctor = vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (ctor != null) { try { copy = ctor.Invoke(null); } catch { } }
			foreach (FieldInfo f in SerializedFields(vt))
				if (TryCopy(f.GetValue(v), f.FieldType, map, depth + 1, out object fv)) f.SetValue(copy, fv);
			result = copy;
			return true;
		}
		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
		static bool IsDictionary(Type t) { return typeof(IDictionary).IsAssignableFrom(t); }

		static Object CloneAsset(Object original)
		{
			MethodInfo mc = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
			// An asset is copied shallowly, so reference fields such as a Material's property
			// table are shared with the original, unlike Unity, whose copy is independent.
			Object copy = (Object)mc.Invoke(original, null);
			copy.NewIdentity();
			copy.name = original.name + "(Clone)";
			return copy;
		}
	}
}
