// Stand-ins for Unity's coroutine types: what a coroutine may yield, and the Coroutine handle.
using System;
using System.Collections;

namespace UnityEngine
{
	/// <summary>Base of the engine's yield values.</summary>
	public class YieldInstruction
	{
	}

	/// <summary>A running coroutine; yielding it waits until it has finished.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_MethodName;
		internal bool m_Done = false;
		internal object m_Current;
		internal int m_YieldFrame;
		internal double m_WaitUntil;

		internal Coroutine()
		{
		}
	}

	/// <summary>Waits that many scaled seconds.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	/// <summary>Waits until the end of the frame (after LateUpdate and OnGUI).</summary>
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	/// <summary>Waits until the next FixedUpdate (the next frame here).</summary>
	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	/// <summary>A yield value that waits while keepWaiting is true.</summary>
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public void Reset()
		{
		}
	}

	/// <summary>Waits that many unscaled seconds.</summary>
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		double m_Until;

		public WaitForSecondsRealtime(float time)
		{
			m_Until = Time.s_RealTime + time;
		}

		public override bool keepWaiting
		{
			get { return Time.s_RealTime < m_Until; }
		}
	}

	/// <summary>Waits until the predicate is true.</summary>
	public sealed class WaitUntil : CustomYieldInstruction
	{
		Func<bool> m_Predicate;

		public WaitUntil(Func<bool> predicate)
		{
			m_Predicate = predicate;
		}

		public override bool keepWaiting
		{
			get { return !m_Predicate(); }
		}
	}

	/// <summary>Waits while the predicate is true.</summary>
	public sealed class WaitWhile : CustomYieldInstruction
	{
		Func<bool> m_Predicate;

		public WaitWhile(Func<bool> predicate)
		{
			m_Predicate = predicate;
		}

		public override bool keepWaiting
		{
			get { return m_Predicate(); }
		}
	}

	/// <summary>An operation that finishes later (a scene loading); yielding it waits until isDone.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_IsDone = false;
		internal float m_Progress = 0f;
		internal string m_SceneName;
		internal int m_RequestFrame;

		public bool isDone
		{
			get { return m_IsDone; }
		}

		public float progress
		{
			get { return m_Progress; }
		}

		public bool allowSceneActivation { get; set; } = true;

		public int priority { get; set; }

		/// <summary>Called when the operation finishes.</summary>
		public event Action<AsyncOperation> completed;

		internal void Finish()
		{
			m_IsDone = true;
			m_Progress = 1f;
			if (completed != null)
			{
				completed(this);
			}
		}
	}
}
