// Stand-in for UnityEngine.RectTransform: a Transform with the UI layout state (anchors, pivot, size).
using System;

namespace UnityEngine
{
	/// <summary>
	/// A Transform for UI objects. anchoredPosition moves with localPosition (same offset), the rest is plain state.
	/// </summary>
	public sealed class RectTransform : Transform
	{
		Vector2 m_AnchoredPosition = new Vector2(0f, 0f);
		Vector2 m_SizeDelta = new Vector2(100f, 100f);
		Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
		Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
		Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

		internal RectTransform()
		{
		}

		////
		//// Layout state
		////

		public Vector2 anchoredPosition
		{
			get { return m_AnchoredPosition; }
			set
			{
				Vector3 lp = m_LocalPosition;
				m_LocalPosition = new Vector3(lp.x + value.x - m_AnchoredPosition.x, lp.y + value.y - m_AnchoredPosition.y, lp.z);
				m_AnchoredPosition = value;
			}
		}

		public Vector2 sizeDelta
		{
			get { return m_SizeDelta; }
			set { m_SizeDelta = value; }
		}

		/// <summary>
		/// Anchors and pivot are plain fields here and never move the object. In Unity,
		/// localPosition follows an anchor reference point inside the parent's rect, so changing
		/// anchors or pivot while keeping anchoredPosition can move the object.
		/// </summary>
		public Vector2 anchorMin
		{
			get { return m_AnchorMin; }
			set { m_AnchorMin = value; }
		}

		public Vector2 anchorMax
		{
			get { return m_AnchorMax; }
			set { m_AnchorMax = value; }
		}

		public Vector2 pivot
		{
			get { return m_Pivot; }
			set { m_Pivot = value; }
		}

		/// <summary>Lower-left corner relative to the anchors.</summary>
		public Vector2 offsetMin
		{
			get { return new Vector2(m_AnchoredPosition.x - m_SizeDelta.x * m_Pivot.x, m_AnchoredPosition.y - m_SizeDelta.y * m_Pivot.y); }
			set
			{
				Vector2 cur = offsetMin;
				float dx = value.x - cur.x;
				float dy = value.y - cur.y;
				m_SizeDelta = new Vector2(m_SizeDelta.x - dx, m_SizeDelta.y - dy);
				anchoredPosition = new Vector2(m_AnchoredPosition.x + dx * (1f - m_Pivot.x), m_AnchoredPosition.y + dy * (1f - m_Pivot.y));
			}
		}

		/// <summary>Upper-right corner relative to the anchors.</summary>
		public Vector2 offsetMax
		{
			get { return new Vector2(m_AnchoredPosition.x + m_SizeDelta.x * (1f - m_Pivot.x), m_AnchoredPosition.y + m_SizeDelta.y * (1f - m_Pivot.y)); }
			set
			{
				Vector2 cur = offsetMax;
				float dx = value.x - cur.x;
				float dy = value.y - cur.y;
				m_SizeDelta = new Vector2(m_SizeDelta.x + dx, m_SizeDelta.y + dy);
				anchoredPosition = new Vector2(m_AnchoredPosition.x + dx * m_Pivot.x, m_AnchoredPosition.y + dy * m_Pivot.y);
			}
		}

		/// <summary>The rectangle in local space: its size from the parent's rect, the anchors and sizeDelta.</summary>
		public Rect rect
		{
			get
			{
				float w = m_SizeDelta.x;
				float h = m_SizeDelta.y;
				RectTransform p = m_Parent as RectTransform;
				if (!ReferenceEquals(p, null))
				{
					Rect pr = p.rect;
					w += pr.width * (m_AnchorMax.x - m_AnchorMin.x);
					h += pr.height * (m_AnchorMax.y - m_AnchorMin.y);
				}
				return new Rect(-m_Pivot.x * w, -m_Pivot.y * h, w, h);
			}
		}

		////
		//// Transform hooks
		////

		internal override void SetLocalPosition(Vector3 value)
		{
			m_AnchoredPosition = new Vector2(m_AnchoredPosition.x + value.x - m_LocalPosition.x, m_AnchoredPosition.y + value.y - m_LocalPosition.y);
			m_LocalPosition = value;
		}

		internal override void CopyFrom(Transform other)
		{
			base.CopyFrom(other);
			RectTransform rt = other as RectTransform;
			if (!ReferenceEquals(rt, null))
			{
				m_AnchoredPosition = rt.m_AnchoredPosition;
				m_SizeDelta = rt.m_SizeDelta;
				m_AnchorMin = rt.m_AnchorMin;
				m_AnchorMax = rt.m_AnchorMax;
				m_Pivot = rt.m_Pivot;
			}
			else
			{
				m_AnchoredPosition = new Vector2(m_LocalPosition.x, m_LocalPosition.y);
			}
		}
	}
}
