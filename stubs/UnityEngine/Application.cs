// Engine stand-in (not Unity): Application, Debug (log to the error stream) and the few GUI calls (no drawing).
using System;

namespace UnityEngine
{
	public static class Application
	{
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static bool isPlaying { get { return true; } }
		public static void Quit() { }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	// immediate-mode GUI: nothing is drawn; a button is clicked by releasing the left button over it
	public static class GUI
	{
		public static Color color = Color.white;
		public static bool Button(Rect position, string text)
		{
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;	// GUI y runs down from the top
			return Input.GetMouseButtonUp(0) && x >= position.x && x < position.x + position.width && y >= position.y && y < position.y + position.height;
		}
		public static void Label(Rect position, string text) { }
		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue) { return value; }
	}
}
