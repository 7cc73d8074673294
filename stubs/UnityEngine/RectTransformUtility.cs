// Stand-in for UnityEngine.RectTransformUtility: conversions between screen points and UI rects.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Screen/UI conversions. Under a (screen-space) canvas a RectTransform's world position is its
	/// screen position in pixels (the root canvas covers the screen), so the camera only matters for
	/// world points.
	/// </summary>
	public static class RectTransformUtility
	{
		/// <summary>The screen point of a world point: through the camera, or (no camera) the point's x, y.</summary>
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			if (cam == null)
			{
				return new Vector2(worldPoint.x, worldPoint.y);
			}
			Vector3 p = cam.WorldToScreenPoint(worldPoint);
			return new Vector2(p.x, p.y);
		}

		/// <summary>The screen point in the rect's local space (relative to its pivot); false if it cannot be converted.</summary>
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = Vector2.zero;
			if (rect == null)
			{
				return false;
			}
			Canvas.ForceUpdateCanvases();
			Vector3 pos = rect.position;
			Vector3 scale = rect.lossyScale;
			localPoint = new Vector2((screenPoint.x - pos.x) / NonZero(scale.x), (screenPoint.y - pos.y) / NonZero(scale.y));
			return true;
		}

		/// <summary>Whether the screen point falls inside the rect as it shows on screen.</summary>
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			Vector2 local;
			if (!ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out local))
			{
				return false;
			}
			return rect.rect.Contains(local);
		}

		static float NonZero(float f)
		{
			return f == 0f ? 1f : f;
		}
	}
}
