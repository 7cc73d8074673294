// Stand-in for UnityEngine.UI's layout components: they hold their settings (no automatic layout here).
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>Base of the layout groups: padding.</summary>
	public abstract class LayoutGroup : UIBehaviour
	{
		[SerializeField]
		protected RectOffset m_Padding = new RectOffset();

		public RectOffset padding
		{
			get { return m_Padding; }
		}
	}

	/// <summary>A row or column of children.</summary>
	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}
}
