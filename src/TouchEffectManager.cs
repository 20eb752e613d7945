/*
 * Shows a pooled touch effect under each finger. Start creates six effects under this object on
 * the ui_system layer. A finger-down takes the first inactive effect, places it at the touch point
 * and maps the finger index to it; drags then move it and finger-up stops it. When an effect
 * reports it is done, it is deactivated and unmapped, which frees it for reuse. Update stops every
 * effect after one second without a touch, and Hidden stops them and blocks new ones.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// タッチエフェクト管理
/// </summary>
public class TouchEffectManager : SingletonBase<TouchEffectManager> {

	const int TOUCH_EFFECT_MAX = 6;
	const float TOUCH_EFFECT_TIMER = 1.0f;
	static Camera m_SystemCamera;
	static bool s_Hidden = false;
	/// <summary>
	/// Counts the seconds without a touch while effects remain, and is reset by any touch.
	/// </summary>
	static float m_Timer = 0;

	static TouchEffect[] m_TouchEffects = new TouchEffect[TOUCH_EFFECT_MAX];
	static Dictionary<int, TouchEffect> m_TouchEffectDictionary = new Dictionary<int, TouchEffect>();
	public static bool Hidden {
		get { return s_Hidden;}
		set {
			if (value != s_Hidden) {
				s_Hidden = value;
				// Turning hidden on drops every finger mapping and stops the playing effects.
				// Turning it off only lets new touches through again.
				if (s_Hidden) {
					m_TouchEffectDictionary.Clear();
				StopAll ();
				}
			}
		}
	}

	void Start()
	{
		m_SystemCamera = UIManager.MainCamera;
		for (int i = 0; i < TOUCH_EFFECT_MAX; i++) {
			m_TouchEffects[i] = SystemFunction.Instantiate("Assets/Resources/Prefabs/Common/Effects/eff_touch.prefab", this.transform).GetComponent<TouchEffect>();
			NGUITools.SetLayer(m_TouchEffects[i].gameObject, LayerMask.NameToLayer ("ui_system"));
			m_TouchEffects[i].DoneDelegate = FinishedTouchEffect;
		}
	}

	void Update()
	{
		if (SystemFunction.IsTouch ()) {
			m_Timer = 0;
		} else {
			if (m_TouchEffectDictionary.Count > 0 || IsTouchEffectActive()) {
				m_Timer += Time.deltaTime;
				// At 60 fps the timer passes 1.0 after about 60 untouched frames. Every mapping is
				// then dropped and the active effects are stopped.
				if (m_Timer >= TOUCH_EFFECT_TIMER) {
					m_Timer = 0;
					m_TouchEffectDictionary.Clear();
					StopAll ();
				}
			}
		}
	}

	void OnEnable()
	{
		FingerGestures.OnFingerDown += HandlerFingerDown;
		FingerGestures.OnFingerUp += HandlerFingerUp;
		FingerGestures.OnFingerDragMove += HandlerFingerDragMove;

		// The camera is read again whenever the UI manager reports initialization, because the
		// touch handlers return early while it is null.
		UIManager.InitializedDelegate += SetCamera;
	}

	void OnDisable()
	{
		FingerGestures.OnFingerDown -= HandlerFingerDown;
		FingerGestures.OnFingerUp -= HandlerFingerUp;
		FingerGestures.OnFingerDragMove -= HandlerFingerDragMove;

		UIManager.InitializedDelegate -= SetCamera;
	}

	public static void SetCamera()
	{
		m_SystemCamera = UIManager.MainCamera;
	}

	protected override void OnSingletonAwake() { }
	protected override void OnSingletonDestroy() { }

	static bool IsTouchEffectActive()
	{
		for (int i = 0; i < TOUCH_EFFECT_MAX; i++) {
			if (m_TouchEffects[i].gameObject.activeSelf) {
				return true;
			}
		}
		return false;
	}

	static TouchEffect GetTouchEffect()
	{
		for (int i = 0; i < TOUCH_EFFECT_MAX; i++) {
			if (!m_TouchEffects[i].gameObject.activeSelf) {
				return m_TouchEffects[i];
			}
		}
		return null;
	}

	static void StopAll()
	{
		for (int i = 0; i < TOUCH_EFFECT_MAX; i++) {
			if (m_TouchEffects[i].gameObject.activeSelf) {
				m_TouchEffects[i].Stop();
			}
		}
	}

	public void HandlerFingerDown(int fingerIndex, Vector2 fingerPos)
	{
		if (s_Hidden) {
			return;
		}
		if (m_SystemCamera == null) {
			return;
		}
		TouchEffect effect = GetTouchEffect();
		// When all six effects are active, a further finger gets no effect and no mapping.
		if (effect != null) {
			Vector3 pos = m_SystemCamera.ScreenToWorldPoint((Vector3)fingerPos);
			// Depth is forced to zero, so only x and y follow the touch.
			pos.z = 0;
			effect.transform.position = pos;
			effect.gameObject.SetActive(true);
			effect.Play();
			m_TouchEffectDictionary[fingerIndex] = effect;
		}
	}

	void HandlerFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		if (s_Hidden) {
			return;
		}
		if (m_SystemCamera == null) {
			return;
		}
		if (!m_TouchEffectDictionary.ContainsKey(fingerIndex)) {
			return;
		}
		m_TouchEffectDictionary[fingerIndex].Stop();
	}

	void HandlerFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{
		if (s_Hidden) {
			return;
		}
		if (m_SystemCamera == null) {
			return;
		}
		if (!m_TouchEffectDictionary.ContainsKey(fingerIndex)) {
			return;
		}
		Vector3 pos = m_SystemCamera.ScreenToWorldPoint((Vector3)fingerPos);
		pos.z = 0;
		m_TouchEffectDictionary[fingerIndex].transform.position = pos;
	}

	void FinishedTouchEffect(TouchEffect anim)
	{
		// Keys are collected first because removing entries from the dictionary while enumerating
		// it would throw.
		List<int> targetFingerList = new List<int>();
		foreach (KeyValuePair<int, TouchEffect> p in m_TouchEffectDictionary) {
			if (p.Value != anim) {
				continue;
			}
			targetFingerList.Add(p.Key);
		}
		foreach (int fingerIndex in targetFingerList) {
			m_TouchEffectDictionary.Remove(fingerIndex);
		}
		targetFingerList.Clear();
		anim.gameObject.SetActive(false);
	}
}
