/*
 * Connects an NGUI slider to the BGM volume option. Start loads the stored volume into the slider
 * and subscribes to slider changes and to finger releases. A slider change only records the new
 * value. On release, the volume is saved, BGM volume is reapplied and a confirmation sound plays,
 * but only if the slider moved and the value differs from the last committed one. OnDestroy
 * removes the finger-up handler that Start added.
 */
using UnityEngine;
//-------------------------------------------------------------------
/// <summary>
/// BGMのスライダーを動かす処理
/// Andoid、UniversalWindows用
/// </summary>
public class BGMVolumeSlider : MonoBehaviour {

	//----------------------------------------
	// 変数定義
	//----------------------------------------
	public UISlider m_slider;
	protected bool m_enable_sound;
	/// <summary>
	/// Set by any slider change and cleared on every finger release, so only a release that ends an
	/// actual change can commit.
	/// </summary>
	protected bool m_is_value_changed;
	protected float slider_value;
	/// <summary>
	/// Last committed slider value. OnFingerUp compares against it so that a drag ending where it
	/// started saves nothing and plays no sound.
	/// </summary>
	protected float slider_value_prev;
	/// <summary>
	/// -1 until LoadParam runs. A negative stored volume is shown as an empty slider.
	/// </summary>
	protected int m_volume = -1;

	//----------------------------------------
	protected virtual void Awake()
	{
	}

	//----------------------------------------
	// 処理関数
	//----------------------------------------
	protected virtual void Start () 
	{
		LoadParam();
		FingerGestures.OnFingerUp += OnFingerUp;
		EventDelegate.Add(m_slider.onChange, OnBtnSliderValueChange);
		// ボタン自体も触れるようにする
		if (m_slider.thumb != null)
		{
			UISprite sprThumb = m_slider.thumb.GetComponent<UISprite>();
			// The collider is added only when none exists and a UISprite is present. It is 2 units
			// wider and taller than the sprite, so taps right at the edge still hit.
			if (m_slider.thumb.GetComponent<BoxCollider>() == null && sprThumb != null)
			{
				BoxCollider bc = m_slider.thumb.gameObject.AddComponent<BoxCollider>();
				bc.isTrigger = true;
				bc.size = new Vector3(sprThumb.width + 2, sprThumb.height + 2, 0.0f);
			}
		}
		if (m_slider.backgroundWidget != null)
		{
			UISprite sprBG = m_slider.backgroundWidget.GetComponent<UISprite>();
			if (m_slider.backgroundWidget.GetComponent<BoxCollider>() == null && sprBG != null)
			{
				BoxCollider bc = m_slider.backgroundWidget.gameObject.AddComponent<BoxCollider>();
				bc.isTrigger = true;
				bc.size = new Vector3(sprBG.width + 2, sprBG.height + 2, 0.0f);
			}
		}
	}

	//----------------------------------------
	// Update(毎フレーム行われる処理)
	protected virtual void Update () 
	{
	}

	//----------------------------------------
	protected virtual void OnDestroy()
	{
		FingerGestures.OnFingerUp -= OnFingerUp;
	}

	//----------------------------------------
	// 処理関数
	//----------------------------------------
	/// <summary>
	/// スライダーボタンの値が変わった処理
	/// </summary>
	public void OnBtnSliderValueChange()
	{
		if (!this.m_is_value_changed)
		{
			m_is_value_changed = true;
		}
		// slider_value takes the new slider value whenever it differs from the current value.
		if( this.slider_value != this.m_slider.value)
		{
			this.slider_value = this.m_slider.value;
		}
	}

	/// <summary>
	/// ドラッグ終了イベント
	/// スライダーを動かすと兼用され、リニア動き用
	/// </summary>
	/// <param name="fingerIndex"></param>
	/// <param name="fingerPos"></param>
	/// <param name="timeHeldDown"></param>
	public void OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown) 
	{
		// Every finger release in the app reaches this handler, so the changed flag keeps
		// unrelated taps from saving.
		if(this.m_is_value_changed && this.slider_value != this.slider_value_prev)
		{
			this.slider_value_prev = this.slider_value;
			this.SaveParam();
			this.PlaySound();
		}
		this.m_is_value_changed = false;
	}

	//----------------------------------------
	// パラメーターをロード
	protected void LoadParam()
	{
		m_volume = OptionContext.volumeBGM;
		m_enable_sound = OptionContext.enableBGM;

		if (m_slider != null)
		{
			// The stored volume is divided by VOLUME_MAX, so the slider shows the volume as a 0–1
			// fraction.
			float vol = m_volume < 0 ? 0.0f : m_volume;
			vol /= OptionContext.VOLUME_MAX;
			m_slider.value = vol;
			slider_value = slider_value_prev = m_slider.value;
		}
	}

	// パラメーターをセーブ
	protected bool SaveParam()
	{
		if (m_slider != null)
		{
			// Rounds the 0–1 slider value to the nearest integer step: 0.66 gives 6.6 + 0.5 = 7.1,
			// so 7; 0.64 gives 6.9, so 6.
			m_volume = (int)(m_slider.value * 10.0f + 0.5f);
		}

		// Max1までの値で計算
		if( m_volume > -1 &&
            m_volume <= OptionContext.VOLUME_MAX)
		{
			OptionContext.volumeBGM = m_volume;
			// A volume of 0 also turns BGM off, so the slider acts as the on/off switch.
			OptionContext.enableBGM = m_volume > 0;
            CriAtomWrapper.SetCurrentVolume_BGM();
            return true;
		}

        return false;
	}

	/// <summary>
	/// SEを再生する処理
	/// </summary>
	protected void PlaySound()
	{
		// Stops whatever SE is playing before the OK sound, so rapid releases do not stack sounds.
		SeManager.StopAllSE(string.Empty);
		SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
	}
}
