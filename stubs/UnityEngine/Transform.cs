// Stand-in for UnityEngine.Transform: the hierarchy and full TRS (position, rotation, scale compose).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Space for Rotate.</summary>
	public enum Space
	{
		World = 0,
		Self = 1
	}

	/// <summary>
	/// Position, rotation and scale of an object, its parent and its children (in order).
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();
		internal Vector3 m_LocalPosition = new Vector3(0f, 0f, 0f);
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = new Vector3(1f, 1f, 1f);

		internal Transform()
		{
		}

		////
		//// Hierarchy
		////

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (!ReferenceEquals(t.m_Parent, null))
				{
					t = t.m_Parent;
				}
				return t;
			}
		}

		public int childCount
		{
			get { return m_Children.Count; }
		}

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= m_Children.Count)
			{
				throw new UnityException("Transform child out of bounds");
			}
			return m_Children[index];
		}

		public void SetParent(Transform p)
		{
			SetParent(p, true);
		}

		/// <summary>Moves under a new parent; worldPositionStays keeps the world position, rotation and scale.</summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, null) && ReferenceEquals(m_Parent, null))
			{
				return;
			}
			if (!ReferenceEquals(p, null) && p.IsChildOf(this))
			{
				Debug.LogError("SetParent: cannot make " + name + " a child of its own descendant " + p.name);
				return;
			}
			bool wasActive = m_GameObject.activeInHierarchy;
			SetParentSilently(p, worldPositionStays);

			if (!ReferenceEquals(p, null) && p.m_GameObject.m_IsPrefab && !m_GameObject.m_IsPrefab)
			{
				Engine.MakePrefab(m_GameObject);
				return;
			}
			bool nowActive = m_GameObject.activeInHierarchy;
			if (!wasActive && nowActive)
			{
				Engine.ActivateTree(m_GameObject);
			}
			else if (wasActive && !nowActive)
			{
				Engine.DeactivateTree(m_GameObject);
			}
		}

		/// <summary>Moves in the hierarchy without lifecycle callbacks.</summary>
		internal void SetParentSilently(Transform p, bool worldPositionStays)
		{
			Vector3 wp = position;
			Quaternion wr = rotation;
			Vector3 ws = lossyScale;
			if (!ReferenceEquals(m_Parent, null))
			{
				m_Parent.m_Children.Remove(this);
			}
			m_Parent = p;
			if (!ReferenceEquals(p, null))
			{
				p.m_Children.Add(this);
			}
			if (worldPositionStays)
			{
				rotation = wr;
				Vector3 ps = ReferenceEquals(p, null) ? new Vector3(1f, 1f, 1f) : p.lossyScale;
				m_LocalScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
				position = wp;
			}
		}

		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; !ReferenceEquals(t, null); t = t.m_Parent)
			{
				if (ReferenceEquals(t, p))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>A descendant by path "a/b/c" (inactive ones too).</summary>
		public Transform Find(string n)
		{
			// A null path gives null in this stub, unlike Unity, which throws
			// ArgumentNullException.
			if (n == null)
			{
				return null;
			}
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				if (part.Length == 0)
				{
					continue;
				}
				Transform next = null;
				foreach (Transform child in t.m_Children)
				{
					if (child.m_GameObject.m_Name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				t = next;
			}
			return t;
		}

		/// <summary>The children, in order (a copy, so the loop body may reparent or destroy).</summary>
		public IEnumerator GetEnumerator()
		{
			// This loop walks a snapshot. Unity's enumerator reads the live child list by index,
			// so reparenting or destroying inside the loop can skip children there but not here.
			return m_Children.ToArray().GetEnumerator();
		}

		////
		//// Local TRS
		////

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { SetLocalPosition(value); }
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		/// <summary>The one place that writes m_LocalPosition (RectTransform follows it).</summary>
		internal virtual void SetLocalPosition(Vector3 value)
		{
			m_LocalPosition = value;
		}

		////
		//// World TRS
		////

		public Vector3 position
		{
			get { return ReferenceEquals(m_Parent, null) ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { SetLocalPosition(ReferenceEquals(m_Parent, null) ? value : m_Parent.InverseTransformPoint(value)); }
		}

		public Quaternion rotation
		{
			get { return ReferenceEquals(m_Parent, null) ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = ReferenceEquals(m_Parent, null) ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			// Scales multiply axis by axis and ignore rotation. Unity derives lossyScale from the
			// world matrix, so the two differ when a rotated parent has non-uniform scale.
			get { return ReferenceEquals(m_Parent, null) ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		/// <summary>Local point to world point.</summary>
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
			return ReferenceEquals(m_Parent, null) ? v : m_Parent.TransformPoint(v);
		}

		/// <summary>World point to local point.</summary>
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = ReferenceEquals(m_Parent, null) ? p : m_Parent.InverseTransformPoint(p);
			v = Quaternion.Inverse(m_LocalRotation) * (v - m_LocalPosition);
			return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
		}

		////
		//// Moves
		////

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self);
		}

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self)
			{
				m_LocalRotation = m_LocalRotation * q;
			}
			else
			{
				rotation = q * rotation;
			}
		}

		////
		//// Helpers
		////

		static float Div(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		/// <summary>Copies the local TRS (and the RectTransform state) from another transform.</summary>
		internal virtual void CopyFrom(Transform other)
		{
			m_LocalPosition = other.m_LocalPosition;
			m_LocalRotation = other.m_LocalRotation;
			m_LocalScale = other.m_LocalScale;
		}

		/// <summary>Swaps a GameObject's Transform for a RectTransform, keeping its place in the hierarchy.</summary>
		internal static void ReplaceWithRectTransform(GameObject go)
		{
			Transform old = go.m_Transform;
			RectTransform rt = new RectTransform();
			rt.m_GameObject = go;
			rt.CopyFrom(old);
			rt.m_Parent = old.m_Parent;
			if (!ReferenceEquals(old.m_Parent, null))
			{
				int index = old.m_Parent.m_Children.IndexOf(old);
				old.m_Parent.m_Children[index] = rt;
			}
			rt.m_Children = old.m_Children;
			foreach (Transform child in rt.m_Children)
			{
				child.m_Parent = rt;
			}
			old.m_Children = new List<Transform>();
			old.m_Parent = null;
			int ci = go.m_Components.IndexOf(old);
			go.m_Components[ci] = rt;
			go.m_Transform = rt;
			old.m_Destroyed = true;
		}
	}

	/// <summary>Unity's exception type.</summary>
	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
	}
}
