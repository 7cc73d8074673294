// Stand-in for UnityEngine.UI.Text: a label; holds its text and style and measures it plainly.
using System;
using System.Text;

namespace UnityEngine.UI
{
	/// <summary>
	/// A text label. Its preferred size is plain: half the font size per visible character (rich-text
	/// tags not counted), one font size per line.
	/// </summary>
	public class Text : MaskableGraphic
	{
		[SerializeField]
		int m_FontSize = 14;
		[SerializeField]
		FontStyle m_FontStyle = FontStyle.Normal;
		[SerializeField]
		protected string m_Text = "";

		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}

		public int fontSize
		{
			get { return m_FontSize; }
			set { m_FontSize = value; }
		}

		public FontStyle fontStyle
		{
			get { return m_FontStyle; }
			set { m_FontStyle = value; }
		}

		////
		//// Measuring
		////

		/// <summary>The widest line's visible characters times half the font size.</summary>
		public virtual float preferredWidth
		{
			get
			{
				int widest = 0;
				foreach (string line in VisibleText().Split('\n'))
				{
					widest = Math.Max(widest, line.Length);
				}
				return widest * m_FontSize * 0.5f;
			}
		}

		/// <summary>The text without its rich-text tags.</summary>
		string VisibleText()
		{
			if (m_Text.IndexOf('<') < 0)
			{
				return m_Text;
			}
			StringBuilder sb = new StringBuilder();
			int i = 0;
			while (i < m_Text.Length)
			{
				int close = m_Text[i] == '<' ? m_Text.IndexOf('>', i) : -1;
				if (close > i && IsTag(m_Text.Substring(i + 1, close - i - 1)))
				{
					i = close + 1;
					continue;
				}
				sb.Append(m_Text[i]);
				i++;
			}
			return sb.ToString();
		}

		static bool IsTag(string inner)
		{
			string t = inner.StartsWith("/") ? inner.Substring(1) : inner;
			int eq = t.IndexOf('=');
			if (eq >= 0)
			{
				t = t.Substring(0, eq);
			}
			return t == "b" || t == "i" || t == "size" || t == "color" || t == "material" || t == "quad";
		}
	}
}
