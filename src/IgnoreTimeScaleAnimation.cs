using UnityEngine;

/// <summary>
/// Ignore time scale animation.
/// </summary>
public class IgnoreTimeScaleAnimation : MonoBehaviour
{
	#region variables

	/// <summary>
	/// The ignore time scale.
	/// </summary>
	[SerializeField]
	private bool ignoreTimeScale = true;

	/// <summary>
	/// アニメーション
	/// </summary>
	private Animation cachedAnimation;

	/// <summary>
	/// デルタタイム
	/// </summary>
	private float deltaTime;

	/// <summary>
	/// リアルタイム
	/// </summary>
	private float realTime;

	/// <summary>
	/// アプリケーションポーズしているか
	/// </summary>
	private bool applicationPause;

	#endregion // variables

	#region mehtod

	/// <summary>
	/// Set Ignore for the timeScale.
	/// </summary>
	public void SetIgnore(bool ignore)
	{
		if (ignoreTimeScale != ignore) {
			ignoreTimeScale = ignore;

			if (ignoreTimeScale) {
				// Resyncs the reference time when switching on, so time that passed while off is
				// not applied in one jump.
				realTime = Time.realtimeSinceStartup;
			}
		}
	}
	#endregion

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		// Set animation. If no Animation, disable this component.
		cachedAnimation = GetComponent<Animation>();
		if (cachedAnimation == null) {
			// Without an Animation the component turns itself off; Update also rechecks for null.
			enabled = false;
		}
	}

	/// <summary>
	/// Called when [enable].
	/// </summary>
	void OnEnable()
	{
		realTime = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		// In application pause.
		if (applicationPause) {
			return;
		}

		// Set deltaTime
		float tmpRealTime = Time.realtimeSinceStartup;
		// Real elapsed time since the last frame, unaffected by Time.timeScale.
		deltaTime = tmpRealTime - realTime;
		realTime = tmpRealTime;

		// Only the part the engine did not already advance is added: at timeScale 0.5 with 0.02 s
		// real time, Time.deltaTime is 0.01, so 0.01 is added.
		float diffTime = deltaTime - Time.deltaTime;

		if (ignoreTimeScale && cachedAnimation != null) {
			// Wrap modes are applied by hand because the time is moved outside normal playback.
			foreach (AnimationState state in cachedAnimation) {
				if (state == null) {
					continue;
				}

				// Playing checking.
				if (!cachedAnimation.IsPlaying (state.name)) {
					continue;
				}

				// Set time.
				float moveTime = state.speed * diffTime;
				state.time += moveTime;

				// Play Checking.
				if (moveTime < 0 && state.speed < 0) {
					if (state.time < 0) {
						switch (state.wrapMode) {
						case WrapMode.ClampForever:
							state.time = 0;
							break;
						case WrapMode.Loop:
							// Loop folds the overshoot back: length 2 and time -0.3 gives 1.7.
							state.time = state.length + state.time;
							break;
						case WrapMode.PingPong:
							state.time = -state.time;
							state.speed = -state.speed;
							break;
						default:
							state.time = state.length;
							cachedAnimation.Stop (state.name);
							break;
						}
					}
				} else {
					if (state.time >= state.length) {
						switch (state.wrapMode) {
						case WrapMode.ClampForever:
							state.time = state.length;
							break;
						case WrapMode.Loop:
							state.time -= state.length;
							break;
						case WrapMode.PingPong:
							// PingPong mirrors the overshoot and reverses speed: length 2 and time
							// 2.3 gives 1.7 going backward.
							state.time = state.length - (state.time - state.length);
							state.speed = -state.speed;
							break;
						default:
							state.time = 0;
							cachedAnimation.Stop (state.name);
							break;
						}
					}
				}
			}

			// Sampling
			cachedAnimation.Sample();
		}
	}

	/// <summary>
	/// Raises the application pause event.
	/// </summary>
	/// <param name="pauseStatus">If set to <c>true</c> pause status.</param>
	private void OnApplicationPause(bool pauseStatus)
	{
		setApplicationPause(pauseStatus);
	}

	/// <summary>
	/// Raises the application focus event.
	/// </summary>
	/// <param name="focusStatus">If set to <c>true</c> focus status.</param>
	private void OnApplicationFocus(bool focusStatus)
	{
		// Losing focus counts as a pause, so background time is never added on return.
		setApplicationPause(!focusStatus);
	}

	/// <summary>
	/// Sets the application pause.
	/// </summary>
	/// <param name="pause">If set to <c>true</c> pause.</param>
	private void setApplicationPause(bool pause)
	{
		if (pause == applicationPause) {
			return;
		}

		applicationPause = pause;
		// Resets the reference time on both pause and resume, so the paused stretch is skipped.
		OnEnable (); // set Time.
	}
}
