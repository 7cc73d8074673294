// Stand-in for UnityEngine.EventSystems.UIBehaviour: the base of the UI components.
using System;

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Base of the UI components; the messages are protected virtuals so the subclasses extend them.
	/// </summary>
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void Start() { }
		protected virtual void OnDisable() { }
		protected virtual void OnDestroy() { }

		/// <summary>Whether the component is enabled on an object active in the hierarchy.</summary>
		public virtual bool IsActive()
		{
			return isActiveAndEnabled;
		}
	}
}
