// Stand-in for UnityEngine.UI.CanvasScaler: holds the canvas's scaling settings.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// Holds the scaling settings the code sets. Its mode stays Constant Pixel Size (scale 1), so the
	/// canvases are not rescaled.
	/// </summary>
	[RequireComponent(typeof(Canvas))]
	public class CanvasScaler : UIBehaviour
	{
		public enum ScreenMatchMode
		{
			MatchWidthOrHeight = 0,
			Shrink = 2
		}

		[SerializeField]
		Vector2 m_ReferenceResolution = new Vector2(800f, 600f);
		[SerializeField]
		ScreenMatchMode m_ScreenMatchMode = ScreenMatchMode.MatchWidthOrHeight;

		public Vector2 referenceResolution { get { return m_ReferenceResolution; } set { m_ReferenceResolution = value; } }
		public ScreenMatchMode screenMatchMode { get { return m_ScreenMatchMode; } set { m_ScreenMatchMode = value; } }
	}
}
