/*
 * Keeps an NGUI slider in step with the stored battle-move sound volume in OptionContext. Start
 * loads the stored volume onto the slider, registers for slider changes and global finger-up
 * events, and gives the thumb and background trigger colliders so they accept touches. A drag only
 * flags the change. When the finger lifts, the rounded volume is written to OptionContext, applied
 * through CriAtomWrapper and previewed with a sound.
 */
using UnityEngine;

/// <summary>
/// バトルドラムロール時音量スライダー
/// </summary>
public class BattleMoveVolumeSlider : MonoBehaviour {

	/// <summary>
	/// Inspector-assigned; Start dereferences it unchecked, while LoadParam and SaveParam check it
	/// for null.
	/// </summary>
	public UISlider m_slider;

	/// <summary>
	/// SEをを有効にするか現在の設定
	/// </summary>
	protected bool m_enable_sound;
	
	/// <summary>
	/// 値が変更された
	/// </summary>
	protected bool m_is_value_changed;
	
	/// <summary>
	/// 現在のスライダー値
	/// </summary>
	protected float slider_value;
	
	/// <summary>
	/// 以前のスライダー値
	/// </summary>
	protected float slider_value_prev;

	/// <summary>
	/// 音量-1=音量既定値 0-10=音量
	/// </summary>
	protected int m_volume = -1;
	
	
	protected virtual void Awake()
	{

	}
	
	/// <summary>
	/// Use this for initialization
	/// </summary>
	protected virtual void Start()
	{
		// 設定ファイルからの読み込む
		LoadParam();

		// スワイプ終了イベント追加
		FingerGestures.OnFingerUp += OnFingerUp;
		
		// スライダーが変更された
		EventDelegate.Add(m_slider.onChange, OnBtnSliderValueChange);
		
		// 白い大きなつまみをタッチ出来るようにする
		if(m_slider.thumb != null)
		{
			UISprite  sp  = m_slider.thumb.GetComponent<UISprite>();
			
			if(m_slider.thumb.GetComponent<BoxCollider>() == null && sp != null)
			{
				BoxCollider   col  = m_slider.thumb.gameObject.AddComponent<BoxCollider>();
				col.isTrigger = true;
				// Sized to the sprite plus 2 units per axis with zero depth; skipped if a
				// BoxCollider already exists or there is no UISprite.
				col.size = new Vector3(sp.width + 2, sp.height + 2, 0);
			}
		}
		
		// 背景をタッチ出来るようにする
		if(m_slider.backgroundWidget != null)
		{
			UISprite  sp  = m_slider.backgroundWidget.GetComponent<UISprite>();
			
			if(m_slider.backgroundWidget.GetComponent<BoxCollider>() == null && sp != null)
			{
				BoxCollider   col  = m_slider.backgroundWidget.gameObject.AddComponent<BoxCollider>();
				col.isTrigger = true;
				col.size = new Vector3(sp.width + 2, sp.height + 2, 0);
			}
		}
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	protected virtual void Update()
	{
	}
	
	protected virtual void OnDestroy()
	{
		// Removes the static event handler so a destroyed slider is not called on later
		// finger-ups.
		FingerGestures.OnFingerUp -= OnFingerUp;
	}
	
	// ボタンが押された(ボタンEvent+スライダー値が変化している)
	public void OnBtnSliderValueChange()
	{
		// スライダー値が変更された
		if(m_is_value_changed == false) {
			m_is_value_changed = true;
		}
		
		// スライダー値が変わった
		if(slider_value != m_slider.value && slider_value_prev != m_slider.value) {
			// Only a value unlike both the tracked one and the one loaded at Start is taken.
			slider_value = m_slider.value;
		}
	}
	

	// タップを離す
	public void OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		// 値が変わっていれば保存して音を鳴らす
		if(m_is_value_changed == true && slider_value != slider_value_prev) {
			// The finger-up event is global, so the flag and the check against the loaded value
			// stop taps elsewhere from saving.
			SaveParam();
			PlaySound();
		}
		
		// 変更フラグを戻す
		m_is_value_changed = false;
	}

	
	/// <summary>
	/// スライダーを音量に設定する
	/// </summary>
	protected void LoadParam()
	{
		// 音量
		m_volume = OptionContext.volumeBTL_MOVE;
		
		// サウンドを有効にするか
		m_enable_sound = OptionContext.enableBTL_MOVE;

		// スライダー初期化
		if(m_slider != null) 
		{
			// スライダー初期値設定
			float	value  = ((m_volume < 0) ? 0f : (float)m_volume);
			// Stored volume becomes a 0–1 slider value, -1 counting as 0; with VOLUME_MAX at 10,
			// volume 3 becomes 0.3.
			value /= (float)OptionContext.VOLUME_MAX;
			m_slider.value = value;
			// Equal copies mean a finger-up saves nothing until the slider is moved.
			slider_value = slider_value_prev = m_slider.value;			// 現在の値を保存
		}
	}
	
	/// <summary>
	/// 音量を保存する
	/// </summary>
	protected bool SaveParam()
	{
		// スライダー情報取得
		if(m_slider != null) 
		{
			// スライダー値から音量の取得
			m_volume = (int)(m_slider.value * 10.0f + 0.5f);
		}
		
		// m_volume is value*10 rounded half up, so 0.74 gives 7.4+0.5=7.9, truncated to 7;
		// out-of-range volumes store nothing and return false.
		if(m_volume > -1 && m_volume <= OptionContext.VOLUME_MAX)
		{
			OptionContext.volumeBTL_MOVE = m_volume;
			// Volume 0 turns the sound off and any positive volume turns it on.
			OptionContext.enableBTL_MOVE = (m_volume > 0);
			CriAtomWrapper.SetCurrentVolume_BTL_MOVE();
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	///  音を鳴らす
	/// </summary>
	protected void PlaySound()
	{
		// All SE are stopped so the BUTTON_OK preview plays alone.
		SeManager.StopAllSE(string.Empty);
		SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
	}
}
