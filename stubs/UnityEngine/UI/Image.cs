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
			Filled = 3
		}

		[SerializeField]
		Sprite m_Sprite;
		[SerializeField]
		Type m_Type = Type.Simple;
		[SerializeField]
		float m_FillAmount = 1f;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		public Type type
		{
			get { return m_Type; }
			set { m_Type = value; }
		}

		/// <summary>0..1, clamped.</summary>
		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}
	}

	/// <summary>Shows a texture (a render texture, for instance) with a uv rect.</summary>
	public class RawImage : MaskableGraphic
	{
		[SerializeField]
		Texture m_Texture;

		public Texture texture
		{
			get { return m_Texture; }
			set { m_Texture = value; }
		}
	}
}
