// Stand-in for UnityEngine.Object: names, instance ids, Unity's null test, Instantiate and Destroy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Base of everything the engine holds. A destroyed object compares equal to null and tests false.
	/// </summary>
	public class Object
	{
		static int s_NextInstanceID = 1;

		internal string m_Name = "";
		internal bool m_Destroyed = false;
		internal int m_InstanceID;

		public Object()
		{
			m_InstanceID = s_NextInstanceID++;
		}

		////
		//// Members
		////

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		public override string ToString()
		{
			return (m_Destroyed ? "null" : name) + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (ReferenceEquals(o, null) && other != null)
			{
				return false;
			}
			return this == o;
		}

		public override int GetHashCode()
		{
			return m_InstanceID;
		}

		////
		//// Unity null
		////

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.m_Destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a);
			bool bNull = IsNull(b);
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		////
		//// Instantiate
		////

		public static Object Instantiate(Object original)
		{
			return EngineClone.Instantiate(original, null, false, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return EngineClone.Instantiate(original, null, false, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation);
		}

		/// <summary>Copy of a plain (non-GameObject) object, used by Instantiate for assets.</summary>
		internal Object ShallowCopy()
		{
			Object copy = (Object)MemberwiseClone();
			copy.m_InstanceID = s_NextInstanceID++;
			copy.m_Destroyed = false;
			return copy;
		}

		////
		//// Destroy
		////

		/// <summary>Destroys the object at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		/// <summary>Destroys the object t scaled seconds from now (at the end of that frame).</summary>
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
			{
				return;
			}
			Engine.QueueDestroy(obj, t);
		}

		/// <summary>Keeps the object's root across scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (ReferenceEquals(go, null) && target is Component)
			{
				go = ((Component)target).gameObject;
			}
			if (!IsNull(go))
			{
				go.transform.root.gameObject.m_DontDestroyOnLoad = true;
			}
		}

		////
		//// Find
		////

		/// <summary>Every live component of type T on active scene objects (prefabs excluded).</summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> result = new List<T>();
			foreach (Object o in Engine.FindObjects(typeof(T)))
			{
				result.Add((T)o);
			}
			return result.ToArray();
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return Engine.FindObjects(type).ToArray();
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			List<Object> found = Engine.FindObjects(typeof(T));
			return found.Count > 0 ? (T)found[0] : null;
		}
	}
}
