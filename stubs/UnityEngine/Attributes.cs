// Stand-ins for Unity's script attributes (inspector hints; RequireComponent is honoured by AddComponent).
using System;

namespace UnityEngine
{
	/// <summary>Serializes a private field (Instantiate copies it as a serialized field).</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class TooltipAttribute : Attribute
	{
		public readonly string tooltip;

		public TooltipAttribute(string tooltip)
		{
			this.tooltip = tooltip;
		}
	}

	/// <summary>AddComponent adds the named component first when it is missing.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}
}
