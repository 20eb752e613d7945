// Stand-in for Unity's UnityEngine.Input: the device's keys and sensors. There is no keyboard, touch
// screen or motion sensor here (the start drives taps through NGUI instead): a key is released only
// when the host says so (ReleaseKey, the start's `back`), no key is ever reported down, the device
// lies still (acceleration zero) and its orientation is unknown.
namespace UnityEngine
{
	public static class Input
	{
		private static KeyCode s_UpKey;
		private static int s_UpFrame = -1;

		public static bool GetKeyDown(KeyCode key)
		{
			return false;
		}

		// true in the one frame after the host's ReleaseKey of that key
		public static bool GetKeyUp(KeyCode key)
		{
			return key == s_UpKey && Time.frameCount == s_UpFrame;
		}

		/// <summary>The host's key released: GetKeyUp reports it in the next frame only.</summary>
		public static void ReleaseKey(KeyCode key)
		{
			s_UpKey = key;
			s_UpFrame = Time.frameCount + 1;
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
