// Stand-in for the Unity engine (input and screen); the host and the tests set the input, nothing reads a device.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> sHeld = new HashSet<KeyCode>(), sDown = new HashSet<KeyCode>(), sUp = new HashSet<KeyCode>();
		static readonly HashSet<string> sButtonsDown = new HashSet<string>();
		static readonly Dictionary<string, float> sAxes = new Dictionary<string, float>();
		static Touch[] sTouches = new Touch[0];
		static readonly bool[] sMouse = new bool[3], sMouseDown = new bool[3], sMouseUp = new bool[3];

		public static bool multiTouchEnabled = true;
		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }
		public static int touchCount { get { return sTouches.Length; } }
		public static Touch[] touches { get { return sTouches.ToArray(); } }
		public static bool anyKey { get { return sHeld.Count > 0 || sDown.Count > 0; } }
		public static bool anyKeyDown { get { return sDown.Count > 0; } }

		/// <summary>Holds or releases a key; pressing makes GetKeyDown true for the next frame, releasing GetKeyUp.</summary>
		public static void SetKey(KeyCode key, bool held)
		{
			if (held && sHeld.Add(key)) sDown.Add(key);
			if (!held && sHeld.Remove(key)) sUp.Add(key);
		}
		/// <summary>A press and release within the next frame: GetKeyDown is true for that frame.</summary>
		public static void PressKey(KeyCode key) { sDown.Add(key); sUp.Add(key); }
		public static void SetAxis(string axis, float value) { sAxes[axis] = value; }
		public static void PressButton(string button) { sButtonsDown.Add(button); }
		/// <summary>The touches of the next frame (cleared after it).</summary>
		public static void SetTouches(params Touch[] touches) { sTouches = touches ?? new Touch[0]; }
		public static void SetMouseButton(int button, bool held)
		{
			if (held && !sMouse[button]) sMouseDown[button] = true;
			if (!held && sMouse[button]) sMouseUp[button] = true;
			sMouse[button] = held;
		}

		internal static void EndFrame()
		{
			sDown.Clear(); sUp.Clear(); sButtonsDown.Clear();
			sTouches = new Touch[0];
			for (int i = 0; i < 3; i++) sMouseDown[i] = sMouseUp[i] = false;
		}
		internal static void ResetAll()
		{
			EndFrame();
			sHeld.Clear(); sAxes.Clear();
			for (int i = 0; i < 3; i++) sMouse[i] = false;
			mousePosition = Vector3.zero;
		}

		public static bool GetKey(KeyCode key) { return sHeld.Contains(key) || sDown.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return sDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return sUp.Contains(key); }
		public static float GetAxis(string axis) { float v; return sAxes.TryGetValue(axis, out v) ? v : 0f; }
		public static float GetAxisRaw(string axis) { return GetAxis(axis); }
		public static bool GetButtonDown(string button) { return sButtonsDown.Contains(button); }
		public static bool GetButton(string button) { return sButtonsDown.Contains(button); }
		public static Touch GetTouch(int index) { return sTouches[index]; }
		public static bool GetMouseButton(int button) { return sMouse[button] || sMouseDown[button]; }
		public static bool GetMouseButtonDown(int button) { return sMouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return sMouseUp[button]; }
	}

	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
		public static float dpi { get { return 160f; } }
		public static int sleepTimeout;
		public static bool showCursor = true;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
	}
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
}
