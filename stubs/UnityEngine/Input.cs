// Stand-in for the Unity engine (input and screen); the host and the tests set the input, nothing reads a device.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Menu = 319 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	// What the host or a test sets holds for the next frame (Engine.Step) and is cleared after it; mousePosition and axes stay.
	public static class Input
	{
		static readonly HashSet<KeyCode> sDown = new HashSet<KeyCode>();
		static readonly HashSet<string> sButtonsDown = new HashSet<string>();
		static readonly Dictionary<string, float> sAxes = new Dictionary<string, float>();
		static Touch[] sTouches = new Touch[0];

		public static Vector3 mousePosition { get; set; }
		public static int touchCount { get { return sTouches.Length; } }

		public static void PressKey(KeyCode key) { sDown.Add(key); }
		public static void SetTouches(params Touch[] touches) { sTouches = touches; }

		internal static void EndFrame()
		{
			sDown.Clear();
			sButtonsDown.Clear();
			sTouches = new Touch[0];
		}
		internal static void ResetAll()
		{
			EndFrame();
			sAxes.Clear();
			mousePosition = Vector3.zero;
		}

		public static bool GetKeyDown(KeyCode key) { return sDown.Contains(key); }
		public static float GetAxis(string axis) { float v; return sAxes.TryGetValue(axis, out v) ? v : 0f; }
		public static bool GetButtonDown(string button) { return sButtonsDown.Contains(button); }
		public static Touch GetTouch(int index) { return sTouches[index]; }
	}

	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}
}
