// Stand-in for UnityEngine.Input: the pointer, mouse buttons, named buttons and axes the host sets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	/// <summary>One finger on the screen (the desktop player has none).</summary>
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>
	/// Input state. Presses and releases the host makes between frames show as Down/Up during the next frame.
	/// </summary>
	public static class Input
	{
		internal static Vector3 s_MousePosition = new Vector3(0f, 0f, 0f);
		internal static HashSet<string> s_PendingButtons = new HashSet<string>();
		internal static Dictionary<string, float> s_Axes = new Dictionary<string, float>();

		static HashSet<string> s_FrameButtons = new HashSet<string>();
		static bool[] s_Mouse = new bool[3];
		static bool[] s_PendingDown = new bool[3];
		static bool[] s_PendingUp = new bool[3];
		static bool[] s_Down = new bool[3];
		static bool[] s_Up = new bool[3];
		static Touch[] s_NoTouches = new Touch[0];

		////
		//// Pointer
		////

		public static Vector3 mousePosition
		{
			get { return s_MousePosition; }
		}

		public static bool mousePresent
		{
			get { return true; }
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

		public static bool GetButton(string buttonName)
		{
			return s_FrameButtons.Contains(buttonName);
		}

		public static bool GetButtonDown(string buttonName)
		{
			return s_FrameButtons.Contains(buttonName);
		}

		public static bool GetButtonUp(string buttonName)
		{
			return s_FrameButtons.Contains(buttonName);
		}

		public static float GetAxis(string axisName)
		{
			float v;
			return s_Axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		public static float GetAxisRaw(string axisName)
		{
			return GetAxis(axisName);
		}

		public static bool anyKey
		{
			get { return s_FrameButtons.Count > 0 || s_Mouse[0] || s_Mouse[1] || s_Mouse[2]; }
		}

		public static bool anyKeyDown
		{
			get { return s_FrameButtons.Count > 0 || s_Down[0] || s_Down[1] || s_Down[2]; }
		}

		////
		//// Touch (none on the desktop)
		////

		public static int touchCount
		{
			get { return 0; }
		}

		public static Touch[] touches
		{
			get { return s_NoTouches; }
		}

		public static bool touchSupported
		{
			get { return false; }
		}

		public static bool multiTouchEnabled { get; set; } = true;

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
			s_Axes.Clear();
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
