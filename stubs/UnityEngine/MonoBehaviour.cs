// Stand-in for UnityEngine.MonoBehaviour: the game's scripts; coroutines and Invoke timers.
using System;
using System.Collections;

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
			return Engine.StartCoroutine(this, routine);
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
			Engine.StopCoroutines(this, routine);
		}

		////
		//// Invoke
		////

		/// <summary>Calls the named method (private ones too) after time scaled seconds.</summary>
		public void Invoke(string methodName, float time)
		{
			Engine.AddInvoke(this, methodName, time);
		}
	}
}
