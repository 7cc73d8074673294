// Stand-in for UnityEngine.Input: the pointer, mouse buttons and named buttons the host sets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0
	}

	/// <summary>One finger on the screen (the desktop player has none).</summary>
	public struct Touch
	{
		public Vector2 position { get; }
		public TouchPhase phase { get; }
	}

	/// <summary>
	/// Input state. Presses and releases the host makes between frames show as Down/Up during the next frame.
	/// </summary>
	public static class Input
	{
		internal static Vector3 s_MousePosition = new Vector3(0f, 0f, 0f);
		internal static HashSet<string> s_PendingButtons = new HashSet<string>();

		static HashSet<string> s_FrameButtons = new HashSet<string>();
		static bool[] s_Mouse = new bool[3];
		static bool[] s_PendingDown = new bool[3];
		static bool[] s_PendingUp = new bool[3];
		static bool[] s_Down = new bool[3];
		static bool[] s_Up = new bool[3];

		////
		//// Pointer
		////

		public static Vector3 mousePosition
		{
			get { return s_MousePosition; }
		}

		public static bool GetMouseButton(int button)
		{
			return button >= 0 && button < 3 && (s_Mouse[button] || s_Down[button]);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button >= 0 && button < 3 && s_Down[button];
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button >= 0 && button < 3 && s_Up[button];
		}

		////
		//// Buttons and axes
		////

		public static bool GetButtonUp(string buttonName)
		{
			return s_FrameButtons.Contains(buttonName);
		}

		/// <summary>No axis moves here (the host sets none).</summary>
		public static float GetAxis(string axisName)
		{
			return 0f;
		}

		////
		//// Touch (none on the desktop)
		////

		public static int touchCount
		{
			get { return 0; }
		}

		public static Touch GetTouch(int index)
		{
			throw new ArgumentException("Index out of bounds.");
		}

		////
		//// Host side
		////

		internal static void SetMouseButton(int button, bool down)
		{
			if (button < 0 || button >= 3 || s_Mouse[button] == down)
			{
				return;
			}
			s_Mouse[button] = down;
			if (down)
			{
				s_PendingDown[button] = true;
			}
			else
			{
				s_PendingUp[button] = true;
			}
		}

		internal static void BeginFrame()
		{
			for (int i = 0; i < 3; i++)
			{
				s_Down[i] = s_PendingDown[i];
				s_Up[i] = s_PendingUp[i];
				s_PendingDown[i] = false;
				s_PendingUp[i] = false;
			}
			s_FrameButtons = new HashSet<string>(s_PendingButtons);
			s_PendingButtons.Clear();
		}

		internal static void Reset()
		{
			s_MousePosition = new Vector3(0f, 0f, 0f);
			s_PendingButtons.Clear();
			s_FrameButtons.Clear();
			for (int i = 0; i < 3; i++)
			{
				s_Mouse[i] = false;
				s_PendingDown[i] = false;
				s_PendingUp[i] = false;
				s_Down[i] = false;
				s_Up[i] = false;
			}
		}
	}
}
