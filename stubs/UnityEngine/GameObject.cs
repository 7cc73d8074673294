// Stand-in for UnityEngine.GameObject: components, active flags, name, tag, layer, lookups.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// An object in the scene (or a prefab held outside it) with its Transform and components.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_IsPrefab = false;
		internal bool m_DontDestroyOnLoad = false;

		string m_Tag = "Untagged";
		int m_Layer = 0;

		////
		//// Construction
		////

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, null)
		{
		}

		public GameObject(string name, params Type[] components)
		{
			m_Name = name;
			bool rect = false;
			if (components != null)
			{
				foreach (Type t in components)
				{
					if (t == typeof(RectTransform))
					{
						rect = true;
					}
				}
			}
			Transform tr = rect ? new RectTransform() : new Transform();
			tr.m_GameObject = this;
			m_Transform = tr;
			m_Components.Add(tr);
			Engine.RegisterObject(this);
			if (components != null)
			{
				foreach (Type t in components)
				{
					if (!typeof(Transform).IsAssignableFrom(t))
					{
						AddComponent(t);
					}
				}
			}
		}

		////
		//// Properties
		////

		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!m_ActiveSelf)
				{
					return false;
				}
				Transform parent = m_Transform.m_Parent;
				return parent == null || parent.m_GameObject.activeInHierarchy;
			}
		}

		public string tag
		{
			get { return m_Tag; }
			// Any string is stored here, and null becomes Untagged; Unity reports an error for a
			// tag that is not defined in the tag manager instead of accepting it.
			set { m_Tag = value ?? "Untagged"; }
		}

		public int layer
		{
			get { return m_Layer; }
			// Any int is accepted in this stub; Unity allows only layers 0 to 31 and reports an
			// error for other values.
			set { m_Layer = value; }
		}

		/// <summary>Activates or deactivates the object: Awake (first time), OnEnable or OnDisable down the hierarchy.</summary>
		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
			{
				return;
			}
			bool wasActive = activeInHierarchy;
			m_ActiveSelf = value;
			bool nowActive = activeInHierarchy;
			if (!wasActive && nowActive)
			{
				Engine.ActivateTree(this);
			}
			else if (wasActive && !nowActive)
			{
				Engine.DeactivateTree(this);
			}
		}

		////
		//// Components
		////

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Adds a component (and those it requires); Awake/OnEnable at once on an active scene object.</summary>
		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
			{
				Debug.LogError("AddComponent: cannot add " + (componentType == null ? "null" : componentType.Name) + " to " + m_Name);
				return null;
			}
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform))
				{
					Transform.ReplaceWithRectTransform(this);
				}
				return m_Transform;
			}
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (req.m_Type0 != null && GetComponent(req.m_Type0) == null)
				{
					AddComponent(req.m_Type0);
				}
			}
			Component comp = (Component)Activator.CreateInstance(componentType, true);
			comp.m_GameObject = this;
			m_Components.Add(comp);
			Engine.ComponentAdded(comp);
			return comp;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
			{
				if (c is T && !c.m_Destroyed)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c) && !c.m_Destroyed)
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> result = new List<T>();
			foreach (Component c in m_Components)
			{
				if (c is T && !c.m_Destroyed)
				{
					result.Add((T)(object)c);
				}
			}
			return result.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		/// <summary>Self first, then the children depth first; inactive objects skipped unless asked.</summary>
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			Component c = GetComponentInChildren(typeof(T), includeInactive);
			return c != null ? (T)(object)c : default(T);
		}

		public Component GetComponentInChildren(Type type, bool includeInactive = false)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(type, includeInactive, found, true);
			return found.Count > 0 ? found[0] : null;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(typeof(T), includeInactive, found, false);
			T[] result = new T[found.Count];
			for (int i = 0; i < found.Count; i++)
			{
				result[i] = (T)(object)found[i];
			}
			return result;
		}

		bool CollectInChildren(Type type, bool includeInactive, List<Component> found, bool firstOnly)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return false;
			}
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c) && !c.m_Destroyed)
				{
					found.Add(c);
					if (firstOnly)
					{
						return true;
					}
				}
			}
			foreach (Transform child in m_Transform.m_Children)
			{
				if (child.m_GameObject.CollectInChildren(type, includeInactive, found, firstOnly) && firstOnly)
				{
					return true;
				}
			}
			return false;
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				if (t.m_GameObject.activeInHierarchy)
				{
					T c = t.m_GameObject.GetComponent<T>();
					if (c != null)
					{
						return c;
					}
				}
			}
			return default(T);
		}

		////
		//// Find
		////

		/// <summary>An active scene object by name, or by path "a/b/c" (a leading '/' means from a root).</summary>
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			bool fromRoot = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Engine.s_Objects)
			{
				if (go.m_Destroyed || go.m_IsPrefab || go.m_Name != parts[parts.Length - 1] || !go.activeInHierarchy)
				{
					continue;
				}
				Transform t = go.m_Transform;
				bool match = true;
				for (int i = parts.Length - 2; i >= 0; i--)
				{
					t = t.m_Parent;
					if (t == null || t.m_GameObject.m_Name != parts[i])
					{
						match = false;
						break;
					}
				}
				if (match && (!fromRoot || t.m_Parent == null))
				{
					return go;
				}
			}
			return null;
		}

		/// <summary>Every active scene object with that tag.</summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An undefined tag just yields an empty array in this stub, unlike Unity, which throws
			// for a tag that is not defined.
			List<GameObject> result = new List<GameObject>();
			foreach (GameObject go in Engine.s_Objects)
			{
				if (!go.m_Destroyed && !go.m_IsPrefab && go.m_Tag == tag && go.activeInHierarchy)
				{
					result.Add(go);
				}
			}
			return result.ToArray();
		}
	}
}
