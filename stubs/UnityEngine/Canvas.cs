// Stand-in for UnityEngine.Canvas and CanvasGroup: where UI is drawn, and group alpha/interaction.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RenderMode
	{
		ScreenSpaceOverlay = 0,
		ScreenSpaceCamera = 1,
		WorldSpace = 2
	}

	/// <summary>
	/// The area UI is drawn in. A root canvas that is not in world space covers the screen: its
	/// RectTransform is kept at the screen's centre, scaled by scaleFactor, sized screen / scaleFactor,
	/// so its children's world positions are screen pixels.
	/// </summary>
	public sealed class Canvas : Behaviour
	{
		static readonly List<Canvas> s_Canvases = new List<Canvas>();

		RenderMode m_RenderMode = RenderMode.ScreenSpaceOverlay;
		Camera m_WorldCamera;
		int m_SortingOrder;
		bool m_OverrideSorting;
		bool m_PixelPerfect;
		float m_ScaleFactor = 1f;
		float m_PlaneDistance = 100f;
		string m_SortingLayerName = "Default";

		public Canvas()
		{
			s_Canvases.Add(this);
		}

		public RenderMode renderMode
		{
			get { return m_RenderMode; }
			set { m_RenderMode = value; }
		}

		public Camera worldCamera
		{
			get { return m_WorldCamera; }
			set { m_WorldCamera = value; }
		}

		public int sortingOrder
		{
			get { return m_SortingOrder; }
			set { m_SortingOrder = value; }
		}

		public bool overrideSorting
		{
			get { return m_OverrideSorting; }
			set { m_OverrideSorting = value; }
		}

		public bool pixelPerfect
		{
			get { return m_PixelPerfect; }
			set { m_PixelPerfect = value; }
		}

		public float planeDistance
		{
			get { return m_PlaneDistance; }
			set { m_PlaneDistance = value; }
		}

		public string sortingLayerName
		{
			get { return m_SortingLayerName; }
			set { m_SortingLayerName = value; }
		}

		/// <summary>The UI scale (set by a CanvasScaler); 1 by default.</summary>
		public float scaleFactor
		{
			get { return m_ScaleFactor; }
			set { m_ScaleFactor = value > 0f ? value : 1f; }
		}

		public bool isRootCanvas
		{
			get { return ParentCanvas() == null; }
		}

		/// <summary>The topmost canvas above (or this one).</summary>
		public Canvas rootCanvas
		{
			get
			{
				Canvas c = this;
				Canvas p = ParentCanvas();
				while (p != null)
				{
					c = p;
					p = p.ParentCanvas();
				}
				return c;
			}
		}

		Canvas ParentCanvas()
		{
			Transform t = transform != null ? transform.parent : null;
			return t != null ? t.GetComponentInParent<Canvas>() : null;
		}

		////
		//// Screen rect
		////

		/// <summary>Lays the root screen-space canvases over the screen (Unity does this every frame).</summary>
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
				if (c.m_RenderMode != RenderMode.WorldSpace && c.gameObject != null && c.isRootCanvas)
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
			float s = m_ScaleFactor;
			rt.localScale = new Vector3(s, s, s);
			rt.anchorMin = Vector2.zero;
			rt.anchorMax = Vector2.zero;
			rt.pivot = new Vector2(0.5f, 0.5f);
			rt.sizeDelta = new Vector2(Screen.width / s, Screen.height / s);
			rt.position = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
		}
	}

	/// <summary>Alpha, interaction and raycast blocking for a UI subtree.</summary>
	public sealed class CanvasGroup : Behaviour
	{
		float m_Alpha = 1f;
		bool m_Interactable = true;
		bool m_BlocksRaycasts = true;
		bool m_IgnoreParentGroups;

		public float alpha
		{
			get { return m_Alpha; }
			set { m_Alpha = Mathf.Clamp01(value); }
		}

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		public bool blocksRaycasts
		{
			get { return m_BlocksRaycasts; }
			set { m_BlocksRaycasts = value; }
		}

		public bool ignoreParentGroups
		{
			get { return m_IgnoreParentGroups; }
			set { m_IgnoreParentGroups = value; }
		}

		/// <summary>
		/// Whether the enabled groups from t up (until one that ignores its parents) all allow
		/// interaction (interactable) or raycasts (blocksRaycasts).
		/// </summary>
		internal static bool Allows(Transform t, bool raycasts)
		{
			for (; t != null; t = t.parent)
			{
				foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
				{
					if (!g.enabled)
					{
						continue;
					}
					if (raycasts ? !g.m_BlocksRaycasts : !g.m_Interactable)
					{
						return false;
					}
					if (g.m_IgnoreParentGroups)
					{
						return true;
					}
				}
			}
			return true;
		}
	}
}
