// Stand-in for UnityEngine.UI.Image and RawImage: a sprite or texture on the UI (drawn nowhere).
using System;

namespace UnityEngine.UI
{
	/// <summary>Shows a sprite; a Filled image shows fillAmount of it.</summary>
	public class Image : MaskableGraphic
	{
		public enum Type
		{
			Simple = 0,
			Sliced = 1,
			Tiled = 2,
			Filled = 3
		}

		public enum FillMethod
		{
			Horizontal = 0,
			Vertical = 1,
			Radial90 = 2,
			Radial180 = 3,
			Radial360 = 4
		}

		[SerializeField]
		Sprite m_Sprite;
		[NonSerialized]
		Sprite m_OverrideSprite;
		[SerializeField]
		Type m_Type = Type.Simple;
		[SerializeField]
		bool m_PreserveAspect;
		[SerializeField]
		bool m_FillCenter = true;
		[SerializeField]
		FillMethod m_FillMethod = FillMethod.Radial360;
		[SerializeField]
		float m_FillAmount = 1f;
		[SerializeField]
		bool m_FillClockwise = true;
		[SerializeField]
		int m_FillOrigin;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		/// <summary>The sprite shown instead of sprite while set; reads back the shown sprite.</summary>
		public Sprite overrideSprite
		{
			get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; }
			set { m_OverrideSprite = value; }
		}

		public Type type
		{
			get { return m_Type; }
			set { m_Type = value; }
		}

		public bool preserveAspect
		{
			get { return m_PreserveAspect; }
			set { m_PreserveAspect = value; }
		}

		public bool fillCenter
		{
			get { return m_FillCenter; }
			set { m_FillCenter = value; }
		}

		public FillMethod fillMethod
		{
			get { return m_FillMethod; }
			set { m_FillMethod = value; }
		}

		/// <summary>0..1, clamped.</summary>
		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}

		public bool fillClockwise
		{
			get { return m_FillClockwise; }
			set { m_FillClockwise = value; }
		}

		public int fillOrigin
		{
			get { return m_FillOrigin; }
			set { m_FillOrigin = value; }
		}
	}

	/// <summary>Shows a texture (a render texture, for instance) with a uv rect.</summary>
	public class RawImage : MaskableGraphic
	{
		[SerializeField]
		Texture m_Texture;
		[SerializeField]
		Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

		public Texture texture
		{
			get { return m_Texture; }
			set { m_Texture = value; }
		}

		public Rect uvRect
		{
			get { return m_UVRect; }
			set { m_UVRect = value; }
		}
	}
}
