// Stand-in for NGUI's RealTime: time that ignores Time.timeScale, on the engine clock.
using UnityEngine;

public class RealTime : MonoBehaviour
{
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
