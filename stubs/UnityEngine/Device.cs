// Stand-in for the game engine's view of the device: screen, app folders and input. No device is on
// this machine, so the host sets the screen size, the data folder, and what is held or pressed each frame.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode
	{
		S,
		W
	}

	public static class Screen
	{
		public static int width = 1136;
		public static int height = 640;
	}

	public static class Application
	{
		static string dataPath = Path.Combine(Path.GetTempPath(), "GamePersistentData");

		// A folder on this machine, made when first asked for.
		public static string persistentDataPath
		{
			get { return Directory.CreateDirectory(dataPath).FullName; }
			set { dataPath = value; }
		}

		public static bool isEditor
		{
			get { return false; }
		}
	}

	public static class Input
	{
		public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		public static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();
		public static readonly HashSet<string> buttonsDown = new HashSet<string>();
		public static string[] joystickNames = new string[0];
		public static int touchCount;

		public static bool GetKey(KeyCode key)
		{
			return keysHeld.Contains(key);
		}

		public static string[] GetJoystickNames()
		{
			return joystickNames;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return mouseButtonsDown.Contains(button);
		}

		public static bool GetButtonDown(string buttonName)
		{
			return buttonsDown.Contains(buttonName);
		}

		internal static void Clear()
		{
			keysHeld.Clear();
			mouseButtonsDown.Clear();
			buttonsDown.Clear();
			joystickNames = new string[0];
			touchCount = 0;
		}
	}
}
