// Stand-in for UnityEngine.UI.GraphicRaycaster: finds the canvas's graphics under the pointer.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// Hits the active raycastTarget graphics of its canvas (not of nested canvases) whose screen rect
	/// holds the pointer, topmost (last in the hierarchy) first.
	/// </summary>
	[RequireComponent(typeof(Canvas))]
	public class GraphicRaycaster : BaseRaycaster
	{
		Canvas canvas
		{
			get { return GetComponent<Canvas>(); }
		}

		/// <summary>None: the canvases are screen-space overlays.</summary>
		public override Camera eventCamera
		{
			get { return null; }
		}

		public override int sortOrderPriority
		{
			get
			{
				Canvas c = canvas;
				return c != null ? c.sortingOrder : int.MinValue;
			}
		}

		public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
		{
			Canvas c = canvas;
			if (c == null || !c.isActiveAndEnabled)
			{
				return;
			}
			Canvas.ForceUpdateCanvases();
			Camera cam = eventCamera;
			Graphic[] graphics = c.GetComponentsInChildren<Graphic>();
			List<RaycastResult> hits = new List<RaycastResult>();
			for (int i = 0; i < graphics.Length; i++)
			{
				Graphic g = graphics[i];
				if (!g.isActiveAndEnabled || !g.raycastTarget || g.canvas != c)
				{
					continue;
				}
				if (!g.Raycast(eventData.position, cam))
				{
					continue;
				}
				RaycastResult r = new RaycastResult();
				r.gameObject = g.gameObject;
				r.depth = i;
				hits.Add(r);
			}
			hits.Sort((a, b) => b.depth.CompareTo(a.depth));
			resultAppendList.AddRange(hits);
		}
	}
}
