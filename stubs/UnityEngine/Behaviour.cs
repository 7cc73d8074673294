// Stand-in for UnityEngine.Behaviour: a component that can be enabled or disabled.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A component with an enabled flag. For MonoBehaviours, switching it calls OnEnable/OnDisable.
	/// </summary>
	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		// lifecycle (used by the player loop for MonoBehaviours)
		internal bool m_Awoken = false;
		internal bool m_Started = false;
		internal bool m_EnableCalled = false;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
				{
					return;
				}
				m_Enabled = value;
				Engine.EnabledChanged(this);
			}
		}

		public bool isActiveAndEnabled
		{
			get { return m_Enabled && !m_Destroyed && m_GameObject != null && m_GameObject.activeInHierarchy; }
		}
	}
}
