// Stand-in for UnityEngine.UI.CanvasScaler: works out the canvas's UI scale from the screen size.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// Sets its canvas's scaleFactor each frame: a constant factor, or (ScaleWithScreenSize) the
	/// screen size against referenceResolution by screenMatchMode.
	/// </summary>
	[RequireComponent(typeof(Canvas))]
	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode
		{
			ConstantPixelSize = 0,
			ScaleWithScreenSize = 1,
			ConstantPhysicalSize = 2
		}

		public enum ScreenMatchMode
		{
			MatchWidthOrHeight = 0,
			Expand = 1,
			Shrink = 2
		}

		[SerializeField]
		ScaleMode m_UiScaleMode = ScaleMode.ConstantPixelSize;
		[SerializeField]
		float m_ScaleFactor = 1f;
		[SerializeField]
		Vector2 m_ReferenceResolution = new Vector2(800f, 600f);
		[SerializeField]
		ScreenMatchMode m_ScreenMatchMode = ScreenMatchMode.MatchWidthOrHeight;
		[SerializeField]
		float m_MatchWidthOrHeight = 0f;
		[SerializeField]
		float m_ReferencePixelsPerUnit = 100f;

		public ScaleMode uiScaleMode { get { return m_UiScaleMode; } set { m_UiScaleMode = value; } }
		public float scaleFactor { get { return m_ScaleFactor; } set { m_ScaleFactor = Mathf.Max(0.01f, value); } }
		public Vector2 referenceResolution { get { return m_ReferenceResolution; } set { m_ReferenceResolution = value; } }
		public ScreenMatchMode screenMatchMode { get { return m_ScreenMatchMode; } set { m_ScreenMatchMode = value; } }
		public float matchWidthOrHeight { get { return m_MatchWidthOrHeight; } set { m_MatchWidthOrHeight = value; } }
		public float referencePixelsPerUnit { get { return m_ReferencePixelsPerUnit; } set { m_ReferencePixelsPerUnit = value; } }

		protected override void OnEnable()
		{
			base.OnEnable();
			Handle();
		}

		protected virtual void Update()
		{
			Handle();
		}

		/// <summary>Applies the scale to the root canvas on this object.</summary>
		protected virtual void Handle()
		{
			Canvas canvas = GetComponent<Canvas>();
			if (canvas == null || !canvas.isRootCanvas || canvas.renderMode == RenderMode.WorldSpace)
			{
				return;
			}
			canvas.scaleFactor = m_UiScaleMode == ScaleMode.ScaleWithScreenSize ? ScreenSizeFactor() : m_ScaleFactor;
		}

		float ScreenSizeFactor()
		{
			float sx = Screen.width / Mathf.Max(1f, m_ReferenceResolution.x);
			float sy = Screen.height / Mathf.Max(1f, m_ReferenceResolution.y);
			switch (m_ScreenMatchMode)
			{
				case ScreenMatchMode.Expand:
					return Mathf.Min(sx, sy);
				case ScreenMatchMode.Shrink:
					return Mathf.Max(sx, sy);
				default:
					float logW = (float)Math.Log(sx, 2.0);
					float logH = (float)Math.Log(sy, 2.0);
					return Mathf.Pow(2f, Mathf.Lerp(logW, logH, m_MatchWidthOrHeight));
			}
		}
	}
}
