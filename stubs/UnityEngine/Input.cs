// Stand-in for Unity's engine API (not Unity's code): input, keyboard, screen, time, log and data path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		LeftArrow,
		RightArrow
	}

	public struct Touch
	{
		public Vector2 position;
	}

	// Set by the start (or a test) through SetMouseButton, SetKey and the settable members.
	public static class Input
	{
		static bool mouseHeld;
		static bool mouseUp;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }
		/// <summary>
		/// Fixed at no touches here, where Unity reports the fingers on the screen.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static bool anyKey { get { return mouseHeld || keys.Count > 0; } }

		public static bool GetMouseButton(int button)
		{
			return button == 0 && mouseHeld;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && mouseUp;
		}

		public static bool GetKey(KeyCode key)
		{
			return keys.Contains(key);
		}

		public static void SetMouseButton(bool down)
		{
			if (mouseHeld && !down) mouseUp = true;
			mouseHeld = down;
		}

		public static void SetKey(KeyCode key, bool down)
		{
			if (down) keys.Add(key);
			else keys.Remove(key);
		}

		internal static void EndFrame()
		{
			mouseUp = false;
		}

		internal static void Reset()
		{
			mouseHeld = false;
			mouseUp = false;
			keys.Clear();
			mousePosition = Vector3.zero;
			acceleration = Vector3.zero;
		}
	}

	public class TouchScreenKeyboard
	{
		static TouchScreenKeyboard open;
		public string text;
		public bool active;

		public static TouchScreenKeyboard Open(string text)
		{
			open = new TouchScreenKeyboard { text = text, active = true };
			return open;
		}

		// The start's `type`: the open keyboard gets the text and closes.
		public static void Type(string text)
		{
			if (open == null) return;
			open.text = text;
			open.active = false;
			open = null;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Plain fields fixed at 1280 by 750 here; Unity's Screen reports the real window size.
		/// </summary>
		public static int width = 1280;
		public static int height = 750;
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message == null ? "Null" : message.ToString());
		}
	}

	public static class Application
	{
		public static string persistentDataPath = ".";
	}
}
