// Stand-in for UnityEngine.UI.Graphic and MaskableGraphic: a drawn UI element (draws nothing here).
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>A UI element with a colour that can take pointer raycasts.</summary>
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField]
		Color m_Color = Color.white;
		[SerializeField]
		bool m_RaycastTarget = true;

		public virtual Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public virtual bool raycastTarget
		{
			get { return m_RaycastTarget; }
			set { m_RaycastTarget = value; }
		}

		public RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}

		/// <summary>The nearest canvas above (or on) this object.</summary>
		public Canvas canvas
		{
			get { return GetComponentInParent<Canvas>(); }
		}

		/// <summary>Whether the screen point hits this graphic (its rect on screen).</summary>
		public virtual bool Raycast(Vector2 sp, Camera eventCamera)
		{
			RectTransform rt = rectTransform;
			return rt != null && RectTransformUtility.RectangleContainsScreenPoint(rt, sp, eventCamera);
		}
	}

	/// <summary>A Graphic that a Mask can clip.</summary>
	public abstract class MaskableGraphic : Graphic
	{
	}
}
