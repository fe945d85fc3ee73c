// Engine stand-in (not Unity): Input - the mouse, buttons, keys and axes that the host sets (EngineHost.SetMouse ...).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Tab = 9, Return = 13, Escape = 27, Space = 32,
		A = 97, D = 100, H = 104, S = 115, W = 119,
		F2 = 283, RightShift = 303, LeftShift = 304,
		Mouse0 = 323
	}

	public struct Touch { }

	public static class Input
	{
		internal static Vector3 s_MousePosition;
		static Vector3 s_PrevMousePosition;
		internal static readonly bool[] s_Buttons = new bool[3];
		static readonly bool[] s_PrevButtons = new bool[3];
		internal static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_PrevKeys = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get { return s_MousePosition; } }

		// Down / Up: the state the host set differs from the one the last frame ended with
		public static bool GetMouseButton(int button) { return s_Buttons[button]; }
		public static bool GetMouseButtonDown(int button) { return s_Buttons[button] && !s_PrevButtons[button]; }
		public static bool GetMouseButtonUp(int button) { return !s_Buttons[button] && s_PrevButtons[button]; }

		public static bool GetKey(KeyCode key) { return IsDown(key, s_Keys, s_Buttons); }
		public static bool GetKeyUp(KeyCode key) { return !IsDown(key, s_Keys, s_Buttons) && IsDown(key, s_PrevKeys, s_PrevButtons); }
		static bool IsDown(KeyCode key, HashSet<KeyCode> keys, bool[] buttons)
		{
			if (key == KeyCode.Mouse0) return buttons[0];
			return keys.Contains(key);
		}

		// "Mouse X" / "Mouse Y": the mouse's movement since the last frame in pixels, times the Input
		// Manager's default sensitivity of these axes (0.1); others as the host set them
		public static float GetAxis(string axisName)
		{
			if (axisName == "Mouse X") return (s_MousePosition.x - s_PrevMousePosition.x) * 0.1f;
			if (axisName == "Mouse Y") return (s_MousePosition.y - s_PrevMousePosition.y) * 0.1f;
			float v; return s_Axes.TryGetValue(axisName, out v) ? v : 0f;
		}
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }

		internal static void EndFrame()
		{
			for (int i = 0; i < 3; i++) s_PrevButtons[i] = s_Buttons[i];
			s_PrevMousePosition = s_MousePosition;
			s_PrevKeys.Clear();
			s_PrevKeys.UnionWith(s_Keys);
		}
		internal static void Reset()
		{
			s_MousePosition = s_PrevMousePosition = Vector3.zero;
			for (int i = 0; i < 3; i++) { s_Buttons[i] = false; s_PrevButtons[i] = false; }
			s_Keys.Clear(); s_PrevKeys.Clear();
			s_Axes.Clear();
		}
	}
}
