/*
 * Drives a full-screen sprite fade from a singleton whose state lives in static fields, so the
 * static API works through the components found by the last OnSingletonAwake. Start enables the
 * input-blocking collider and hands off to _Start, which runs ExecFade at once or after a delay
 * coroutine. ExecFade records the start colour, end colour and per-second colour change, and
 * Update then steps the colour each frame until the fade time is reached. SetColor hides the
 * sprite and collider whenever alpha is at or below 0.01, so a fully transparent screen stops
 * blocking input.
 */
using UnityEngine;
using System.Collections;

public class Fade : SingletonBase<Fade> {
	static UISprite m_Sprite   = null;
	static BoxCollider m_Collider = null;
	static Color    m_StartColor = Color.clear;
	static Color    m_DestColor  = Color.clear;
	static Color    m_DeltaColor = Color.clear;
	static bool     m_End      = true;
	static float    m_Timer    = 0.0f;
	static float    m_FadeTime = 0.0f;
	static bool 	m_FadeStart = false;
	static bool 	m_Pause = false;
	static System.Action m_DoneDelegate;

	/// <summary>
	/// Stays false from _Start until ExecFade runs, so a delayed fade that has not begun still
	/// counts as busy.
	/// </summary>
	public static bool IsDone
	{
		get
		{
			if ( m_End && !m_FadeStart ) {
				return true;
			}
			return false;
		}
	}
	
	public static bool CanUse
	{
		get
		{
			return ( m_Sprite != null );
		}
	}
	
	void Update() {
		if ( m_End ) {
			return;
		}
		if (m_Pause)
		{
			return;
		}
		m_Timer += Time.deltaTime;
		if ( m_Timer >= m_FadeTime ) {
			SetColor( m_DestColor );
			m_End = true;
			
			if (m_DoneDelegate!=null)
			{
				m_DoneDelegate();
			}
		} else {
			// Linear interpolation: fading alpha from 0 to 1 over 0.5 s gives a delta of 2 per
			// second, so at 0.25 s alpha is 0.5.
			Color color = m_StartColor + m_DeltaColor * m_Timer;
			// Alpha is held just above the 0.01 cutoff so SetColor keeps the sprite and collider
			// enabled for the whole fade.
			if ( color.a <= 0.01f ) {
				color.a = 0.011f;
			}
			SetColor( color );
		}
	}
	
	public static void SetColor(Color color) {
		m_Sprite.color = color;
		if ( m_Sprite.color.a <= 0.01f ) {
			m_Sprite.enabled = false;
			m_Collider.enabled = false;
		} else {
			m_Sprite.enabled = true;
			m_Collider.enabled = true;
		}
	}

	/// <summary>
	/// 指定した色と秒数で、全画面フェードを開始.
	/// </summary>
	/// <param name="destColor">フェード先の色.</param>
	/// <param name="time">フェードにかける秒数.</param>
	/// <param name="delay">止まらずに指定秒数待つ</param>
	public static void Start(Color destColor) {
		Start ( destColor, 1.0f );
	}
	public static void Start(Color destColor, float time) {
		Start ( destColor, time, 0.0f );
	}
	public static void Start(Color destColor, float time, float delay)
	{
		if (SingletonBase<Fade>.Instance == null)
		{
			return;
		}

		m_Collider.enabled = true;

		SingletonBase<Fade>.Instance._Start(destColor, time, delay);
	}
	
	public static Color GetColor() {
		return m_Sprite.color;
	}
	
	public static float GetAlpha() {
		return m_Sprite.color.a;
	}
	
	public static void Pause() 
	{
		m_Pause = true;
	}
	
	public static void Restart() 
	{
		m_Pause = false;
	}
	
	public static void SetDoneDelegate( System.Action dlgt )
	{
		m_DoneDelegate += dlgt;
	}
	
	public static void RemoveDoneDelegate( System.Action dlgt )
	{
		m_DoneDelegate -= dlgt;
	}
	
	protected override void OnSingletonAwake() {
		m_Sprite = GetComponent<UISprite>();
		m_Collider = GetComponent<BoxCollider>();
	}

	protected override void OnSingletonDestroy() {
	}
	
	void _Start(Color destColor, float time, float delay)
	{
		// Cancels a pending delayed fade so that only the latest request applies.
		StopAllCoroutines();
		m_FadeStart = true;
		m_Pause = false;

		if (delay <= 0.0f) {
			ExecFade(destColor, time, delay);
		}
		else {
			StartCoroutine(__Start(destColor, time, delay));
		}
	}

	static IEnumerator __Start(Color destColor, float time, float delay)
	{
		 yield return new WaitForSeconds(delay);

		 ExecFade(destColor, time, delay);
	}

	static void ExecFade(Color destColor, float time, float delay)
	{
		m_DestColor = destColor;
		// A zero or negative time sets the colour directly; the done delegate is not invoked on
		// this path, because only Update calls it.
		if ( time <= 0.0f ) {
			SetColor( destColor );
			m_End = true;
		} else {
			m_StartColor = m_Sprite.color;
			m_DestColor  = destColor;
			m_DeltaColor = ( m_DestColor - m_StartColor ) / time;
			m_Timer      = 0.0f;
			m_FadeTime   = time;
			m_End        = false;
		}

		m_FadeStart = false;
	}
}
