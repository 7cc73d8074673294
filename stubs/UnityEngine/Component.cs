// Stand-in for UnityEngine.Component: a part attached to a GameObject.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Base of everything attached to a GameObject; forwards the lookups to its GameObject.
	/// </summary>
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject != null ? m_GameObject.m_Transform : null; }
		}

		public override string name
		{
			get { return m_GameObject != null ? m_GameObject.m_Name : m_Name; }
			set
			{
				if (m_GameObject != null)
				{
					m_GameObject.m_Name = value;
				}
			}
		}

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		public bool CompareTag(string tag)
		{
			return m_GameObject.CompareTag(tag);
		}

		////
		//// Lookups
		////

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return m_GameObject.GetComponent(type);
		}

		public Component GetComponent(string type)
		{
			return m_GameObject.GetComponent(type);
		}

		public T[] GetComponents<T>()
		{
			return m_GameObject.GetComponents<T>();
		}

		public Component[] GetComponents(Type type)
		{
			return m_GameObject.GetComponents(type);
		}

		public T GetComponentInChildren<T>()
		{
			return m_GameObject.GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return m_GameObject.GetComponentInChildren<T>(includeInactive);
		}

		public Component GetComponentInChildren(Type type, bool includeInactive = false)
		{
			return m_GameObject.GetComponentInChildren(type, includeInactive);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_GameObject.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return m_GameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			return m_GameObject.GetComponentsInChildren(type, includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			return m_GameObject.GetComponentInParent<T>();
		}

		public T[] GetComponentsInParent<T>(bool includeInactive = false)
		{
			return m_GameObject.GetComponentsInParent<T>(includeInactive);
		}
	}
}
