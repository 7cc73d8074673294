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

		internal void Finish()
		{
			m_IsDone = true;
			m_Progress = 1f;
		}
	}
}
