// Stand-in for UnityEngine.Canvas: where UI is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// The area UI is drawn in (screen-space overlay). A root canvas covers the screen: its
	/// RectTransform is kept at the screen's centre, unscaled, sized to the screen, so its children's
	/// world positions are screen pixels.
	/// </summary>
	public sealed class Canvas : Behaviour
	{
		static readonly List<Canvas> s_Canvases = new List<Canvas>();

		Camera m_WorldCamera;
		int m_SortingOrder;

		public Canvas()
		{
			s_Canvases.Add(this);
		}

		public Camera worldCamera
		{
			get { return m_WorldCamera; }
			set { m_WorldCamera = value; }
		}

		public int sortingOrder
		{
			get { return m_SortingOrder; }
		}

		public bool isRootCanvas
		{
			get { return ParentCanvas() == null; }
		}

		Canvas ParentCanvas()
		{
			Transform t = transform != null ? transform.parent : null;
			return t != null ? t.GetComponentInParent<Canvas>() : null;
		}

		////
		//// Screen rect
		////

		/// <summary>Lays the root canvases over the screen (Unity does this every frame).</summary>
		public static void ForceUpdateCanvases()
		{
			for (int i = s_Canvases.Count - 1; i >= 0; i--)
			{
				Canvas c = s_Canvases[i];
				if (c == null)
				{
					s_Canvases.RemoveAt(i);
					continue;
				}
				if (c.gameObject != null && c.isRootCanvas)
				{
					c.FitToScreen();
				}
			}
		}

		void FitToScreen()
		{
			RectTransform rt = transform as RectTransform;
			if (rt == null)
			{
				return;
			}
			rt.localScale = new Vector3(1f, 1f, 1f);
			rt.anchorMin = Vector2.zero;
			rt.anchorMax = Vector2.zero;
			rt.pivot = new Vector2(0.5f, 0.5f);
			rt.sizeDelta = new Vector2(Screen.width, Screen.height);
			rt.position = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
		}
	}
}
