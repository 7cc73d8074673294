// Instantiate for the engine stand-in: deep-clones a GameObject hierarchy with its components' fields,
// remapping references inside the original hierarchy to the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Clones objects as Object.Instantiate does.
	/// </summary>
	internal static class EngineClone
	{
		class RefComparer : IEqualityComparer<object>
		{
			public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
		}

		static MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		internal static Object Instantiate(Object original, Transform parent, bool worldSpace, bool setPose, Vector3 position, Quaternion rotation)
		{
			if (ReferenceEquals(original, null) || original.m_Destroyed)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject srcGo = original as GameObject;
			if (ReferenceEquals(srcGo, null) && original is Component)
			{
				srcGo = ((Component)original).m_GameObject;
			}
			if (ReferenceEquals(srcGo, null))
			{
				// an asset (material, sprite, data): a plain copy
				Object copy = original.ShallowCopy();
				copy.m_Name = original.m_Name + "(Clone)";
				return copy;
			}

			Dictionary<object, object> map = new Dictionary<object, object>(new RefComparer());
			List<GameObject> created = new List<GameObject>();
			GameObject clone = CreateTree(srcGo, map, created);
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
					Behaviour srcBehaviour = pair.Key as Behaviour;
					if (!ReferenceEquals(srcBehaviour, null))
					{
						((Behaviour)pair.Value).m_Enabled = srcBehaviour.m_Enabled;
					}
				}
			}
			clone.m_Name = srcGo.m_Name + "(Clone)";

			Transform tr = clone.m_Transform;
			Transform srcTr = srcGo.m_Transform;
			if (setPose)
			{
				tr.SetParentSilently(parent, false);
				tr.position = position;
				tr.rotation = rotation;
			}
			else if (!ReferenceEquals(parent, null) && !worldSpace)
			{
				tr.SetParentSilently(parent, false);
			}
			else
			{
				tr.m_LocalPosition = srcTr.position;
				tr.m_LocalRotation = srcTr.rotation;
				tr.m_LocalScale = srcTr.lossyScale;
				tr.SetParentSilently(parent, true);
			}

			if (!ReferenceEquals(parent, null) && parent.m_GameObject.m_IsPrefab)
			{
				Engine.MakePrefab(clone);
			}
			else
			{
				Engine.ClonesCreated(created);
			}

			if (original is Component)
			{
				object c;
				return map.TryGetValue(original, out c) ? (Object)c : null;
			}
			return clone;
		}

		/// <summary>New GameObjects and components mirroring the source tree (fields not yet copied).</summary>
		static GameObject CreateTree(GameObject src, Dictionary<object, object> map, List<GameObject> created)
		{
			GameObject go = src.m_Transform is RectTransform ? new GameObject(src.m_Name, typeof(RectTransform)) : new GameObject(src.m_Name);
			created.Add(go);
			go.tag = src.tag;
			go.layer = src.layer;
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.m_Transform.CopyFrom(src.m_Transform);
			map[src] = go;
			map[src.m_Transform] = go.m_Transform;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed)
				{
					continue;
				}
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_GameObject = go;
				go.m_Components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.m_Transform.m_Children)
			{
				GameObject childCopy = CreateTree(child.m_GameObject, map, created);
				childCopy.m_Transform.m_Parent = go.m_Transform;
				go.m_Transform.m_Children.Add(childCopy.m_Transform);
			}
			return go;
		}

		////
		//// Fields
		////

		static FieldInfo[] GetFields(Type type)
		{
			FieldInfo[] fields;
			if (s_Fields.TryGetValue(type, out fields))
			{
				return fields;
			}
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!fi.IsInitOnly && !IsNonSerialized(fi))
					{
						list.Add(fi);
					}
				}
			}
			fields = list.ToArray();
			s_Fields[type] = fields;
			return fields;
		}

		/// <summary>A data copy does not carry [NonSerialized] state or delegates (runtime listeners) over.</summary>
		static void ClearRuntimeFields(object copy, Type type)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (IsNonSerialized(fi) || typeof(Delegate).IsAssignableFrom(fi.FieldType))
					{
						fi.SetValue(copy, fi.FieldType.IsValueType ? Activator.CreateInstance(fi.FieldType) : null);
					}
				}
			}
		}

#pragma warning disable SYSLIB0050
		static bool IsNonSerialized(FieldInfo fi)
		{
			return fi.IsNotSerialized;
		}

		static bool IsSerializableType(Type t)
		{
			return t.IsSerializable;
		}
#pragma warning restore SYSLIB0050

		static bool IsSerializedField(FieldInfo fi)
		{
			return fi.IsPublic || fi.IsDefined(typeof(SerializeField), false);
		}

		/// <summary>A [Serializable] data class of the game or the engine (deep-copied, as Unity serializes it).</summary>
		static bool IsDataClass(Type t)
		{
			if (!t.IsClass || t.IsArray || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t) || t == typeof(string))
			{
				return false;
			}
			string ns = t.Namespace ?? "";
			return IsSerializableType(t) && !ns.StartsWith("System");
		}

		static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map)
		{
			foreach (FieldInfo fi in GetFields(type))
			{
				object value = fi.GetValue(src);
				bool keep;
				object copy = CopyValue(value, IsSerializedField(fi), map, out keep);
				if (!keep)
				{
					fi.SetValue(dst, copy);
				}
			}
		}

		/// <summary>
		/// The value for the copy. keep = leave the copy's own (constructor) value: delegates, and
		/// non-serializable objects in private fields.
		/// </summary>
		static object CopyValue(object value, bool serialized, Dictionary<object, object> map, out bool keep)
		{
			keep = false;
			// Private and protected fields are copied here too, including values, strings, Object
			// references, lists, arrays and data classes. Unity's Instantiate copies only
			// serialized fields (public or [SerializeField]), so there such fields keep their
			// initial values.
			if (value == null || value is string || value.GetType().IsValueType)
			{
				return value;
			}
			if (value is Object)
			{
				object mapped;
				return map.TryGetValue(value, out mapped) ? mapped : value;
			}
			if (value is Delegate)
			{
				keep = true;
				return null;
			}
			Type t = value.GetType();
			if (t.IsArray)
			{
				Array src = (Array)value;
				if (src.Rank != 1)
				{
					// A multidimensional array is copied shallowly here, but Unity does not
					// serialize such arrays, so its clone does not copy them.
					return src.Clone();
				}
				Array arr = Array.CreateInstance(t.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++)
				{
					bool k;
					arr.SetValue(CopyValue(src.GetValue(i), serialized, map, out k), i);
				}
				return arr;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object o in (IList)value)
				{
					bool k;
					list.Add(CopyValue(o, serialized, map, out k));
				}
				return list;
			}
			if (IsDataClass(t))
			{
				object mapped;
				// The map turns a data object referenced from several fields into one shared copy;
				// Unity serializes such classes inline, so each field gets its own copy.
				if (map.TryGetValue(value, out mapped))
				{
					return mapped;
				}
				object copy = s_MemberwiseClone.Invoke(value, null);
				map[value] = copy;
				ClearRuntimeFields(copy, t);
				CopyFields(value, copy, t, map);
				return copy;
			}
			if (!serialized)
			{
				keep = true;
				return null;
			}
			return value;
		}
	}
}
