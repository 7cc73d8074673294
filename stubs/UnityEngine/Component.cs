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

		////
		//// Lookups
		////

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return m_GameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return m_GameObject.GetComponentInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_GameObject.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return m_GameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			return m_GameObject.GetComponentInParent<T>();
		}
	}
}
