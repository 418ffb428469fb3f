// Stand-in for the gamepad input library (InControl). No gamepad is on this machine: the host sets the
// active device's axes and buttons for each frame.
namespace InControl
{
	public static class InputManager
	{
		public static InputDevice ActiveDevice = new InputDevice();
	}

	public class InputDevice
	{
		public float DPadX;
		public float DPadY;
		public float LeftStickX;
		public float LeftStickY;
		public float RightStickX;
		public float RightStickY;
		public readonly InputControl Action1 = new InputControl();
		public readonly InputControl Action2 = new InputControl();
		public readonly InputControl Action3 = new InputControl();
		public readonly InputControl Action4 = new InputControl();
	}

	public class InputControl
	{
		public bool WasPressed;
		public bool WasReleased;
	}
}
