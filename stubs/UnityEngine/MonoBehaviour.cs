// Stand-in for UnityEngine.MonoBehaviour: the game's scripts; coroutines and Invoke timers.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Base of the game's scripts. Message methods (Awake, Start, Update ...) are found by name, any access level.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		////
		//// Coroutines
		////

		/// <summary>Runs the routine up to its first yield now, then on in the player loop.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: the routine is null");
				return null;
			}
			if (!m_GameObject.activeInHierarchy || m_GameObject.m_IsPrefab)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo mi = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1);
			if (mi == null && value == null)
			{
				mi = Engine.FindMethod(GetType(), methodName, 1);
			}
			if (mi == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = mi.GetParameters().Length == 1 ? new object[] { value } : null;
			IEnumerator routine = mi.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null) as IEnumerator;
			Coroutine c = StartCoroutine(routine);
			if (c != null)
			{
				c.m_MethodName = methodName;
			}
			return c;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
			{
				routine.m_Done = true;
			}
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Engine.StopCoroutines(this, routine, null);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.StopCoroutines(this, null, methodName);
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this, null, null);
		}

		////
		//// Invoke
		////

		/// <summary>Calls the named method (private ones too) after time scaled seconds.</summary>
		public void Invoke(string methodName, float time)
		{
			Engine.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			Engine.CancelInvokes(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.CancelInvokes(this, methodName);
		}

		public bool IsInvoking()
		{
			return Engine.IsInvoking(this, null);
		}

		public bool IsInvoking(string methodName)
		{
			return Engine.IsInvoking(this, methodName);
		}

		////
		//// Misc
		////

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
