// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvents with runtime and persistent
// (inspector-wired) listeners.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>
	/// Base of all UnityEvents. Persistent calls (the inspector's wiring: a target, the name of its
	/// public method and an optional fixed argument) run first, then the runtime listeners.
	/// </summary>
	[Serializable]
	public abstract class UnityEventBase
	{
		/// <summary>One inspector-wired call.</summary>
		[Serializable]
		internal class PersistentCall
		{
			public Object m_Target;
			public string m_MethodName;
			public object m_Argument;
		}

		internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

		// The runtime listeners as one (immutable) multicast delegate: a copy of the event never
		// shares a list with the original.
		[NonSerialized]
		internal Delegate m_Listeners;

		////
		//// Persistent calls
		////

		/// <summary>
		/// Wires the named public method of target as the inspector would: with the given fixed
		/// argument, or with none (then a one-parameter method gets the event's own argument).
		/// </summary>
		public void AddPersistentListener(Object target, string methodName, object argument = null)
		{
			PersistentCall call = new PersistentCall();
			call.m_Target = target;
			call.m_MethodName = methodName;
			call.m_Argument = argument;
			m_PersistentCalls.Add(call);
		}

		public int GetPersistentEventCount()
		{
			return m_PersistentCalls.Count;
		}

		public Object GetPersistentTarget(int index)
		{
			return m_PersistentCalls[index].m_Target;
		}

		public string GetPersistentMethodName(int index)
		{
			return m_PersistentCalls[index].m_MethodName;
		}

		/// <summary>The wired call's fixed argument, or null when it has none.</summary>
		public object GetPersistentArgument(int index)
		{
			return m_PersistentCalls[index].m_Argument;
		}

		////
		//// Runtime listeners
		////

		protected void AddDelegate(Delegate d)
		{
			m_Listeners = Delegate.Combine(m_Listeners, d);
		}

		////
		//// Invoke
		////

		/// <summary>Runs the persistent calls, then a snapshot of the runtime listeners.</summary>
		protected void InvokeAll(object[] args)
		{
			for (int i = 0; i < m_PersistentCalls.Count; i++)
			{
				InvokePersistent(m_PersistentCalls[i], args);
			}
			if (m_Listeners == null)
			{
				return;
			}
			Delegate[] listeners = m_Listeners.GetInvocationList();
			for (int i = 0; i < listeners.Length; i++)
			{
				try
				{
					listeners[i].DynamicInvoke(args);
				}
				catch (TargetInvocationException e)
				{
					throw Unwrap(e);
				}
			}
		}

		static void InvokePersistent(PersistentCall call, object[] args)
		{
			// A destroyed or missing target is skipped, as Unity does.
			if (call.m_Target == null || string.IsNullOrEmpty(call.m_MethodName))
			{
				return;
			}
			MethodInfo method = null;
			object[] values = null;
			foreach (MethodInfo m in call.m_Target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
			{
				if (m.Name != call.m_MethodName)
				{
					continue;
				}
				ParameterInfo[] ps = m.GetParameters();
				if (call.m_Argument != null)
				{
					if (ps.Length == 1 && CanConvert(call.m_Argument, ps[0].ParameterType))
					{
						method = m;
						values = new object[] { Convert(call.m_Argument, ps[0].ParameterType) };
						break;
					}
				}
				else if (ps.Length == 0)
				{
					method = m;
					values = new object[0];
					break;
				}
				else if (ps.Length == args.Length && args.Length > 0 && ArgsFit(ps, args))
				{
					method = m;
					values = args;
				}
			}
			if (method == null)
			{
				Debug.LogError("UnityEvent: no public method " + call.m_Target.GetType().Name + "." + call.m_MethodName + " fits the wiring");
				return;
			}
			try
			{
				method.Invoke(call.m_Target, values);
			}
			catch (TargetInvocationException e)
			{
				throw Unwrap(e);
			}
		}

		static bool ArgsFit(ParameterInfo[] ps, object[] args)
		{
			for (int i = 0; i < ps.Length; i++)
			{
				if (args[i] != null && !ps[i].ParameterType.IsInstanceOfType(args[i]))
				{
					return false;
				}
			}
			return true;
		}

		static bool CanConvert(object value, Type type)
		{
			if (type.IsInstanceOfType(value))
			{
				return true;
			}
			if (value is GameObject && typeof(Component).IsAssignableFrom(type))
			{
				return true;
			}
			return value is IConvertible && (type.IsPrimitive || type == typeof(string) || type.IsEnum);
		}

		static object Convert(object value, Type type)
		{
			if (type.IsInstanceOfType(value))
			{
				return value;
			}
			if (value is GameObject && typeof(Component).IsAssignableFrom(type))
			{
				return ((GameObject)value).GetComponent(type);
			}
			if (type.IsEnum)
			{
				return value is string ? Enum.Parse(type, (string)value) : Enum.ToObject(type, value);
			}
			return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		static Exception Unwrap(TargetInvocationException e)
		{
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
			return e;
		}
	}

	/// <summary>An event without arguments.</summary>
	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void Invoke() { InvokeAll(new object[0]); }
	}

	/// <summary>An event with one argument.</summary>
	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { AddDelegate(call); }
		public void Invoke(T0 arg0) { InvokeAll(new object[] { arg0 }); }
	}
}
