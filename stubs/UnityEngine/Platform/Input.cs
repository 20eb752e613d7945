// Stand-in for Unity's UnityEngine.Input: the device's keys and sensors. There is no keyboard, touch
// screen or motion sensor here (the start drives taps through NGUI instead), so no key is ever down
// or released, the device lies still (acceleration zero) and its orientation is unknown.
namespace UnityEngine
{
	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return false;
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return false;
		}

		public static Vector3 acceleration
		{
			get { return Vector3.zero; }
		}

		public static DeviceOrientation deviceOrientation
		{
			get { return DeviceOrientation.Unknown; }
		}
	}

	// Stand-in for Unity's UnityEngine.KeyCode: the keys the game asks about (values as key codes).
	public enum KeyCode
	{
		Escape = 27,
		C = 99
	}

	// Stand-in for Unity's UnityEngine.DeviceOrientation: how the device is held.
	public enum DeviceOrientation
	{
		Unknown = 0,
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		LandscapeRight = 4
	}
}
