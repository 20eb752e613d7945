/*
 * Binds an NGUI slider to the stored voice volume. Start loads the stored value into the slider,
 * listens for slider changes and finger releases, and adds trigger colliders to the thumb and
 * background when they are missing. Slider changes only record the new value. Saving, the volume
 * update and the confirmation sound happen on finger release, and only when the value has moved.
 */
using UnityEngine;

public class VoiceVolumeSlider : MonoBehaviour {
	public UISlider m_slider = null;

	protected int m_volume = -1;
	protected bool m_enable_sound = false;
	protected bool m_is_value_changed = false;

	protected float slider_value = 0; 
	protected float slider_value_prev = 0; 

	protected virtual void Awake() {

	}
	
	protected virtual void Start ()
    {
		LoadParam();

		FingerGestures.OnFingerUp += OnFingerUp;
		EventDelegate.Add(m_slider.onChange, OnBtnSliderValueChange);

		
		if (m_slider.thumb != null)
		{
			UISprite thumb = m_slider.thumb.GetComponent<UISprite>();
			if (m_slider.thumb.GetComponent<BoxCollider>() == null
				&& thumb != null)
			{
				BoxCollider box_collider = m_slider.thumb.gameObject.AddComponent<BoxCollider>();
				box_collider.isTrigger = true;
				// The collider is the sprite size plus 2 on each axis, so a 40x40 thumb gets a
				// 42x42 collider.
				box_collider.size = new Vector3(thumb.width + 2, thumb.height + 2, 0);
			}		
		}
		
		if (m_slider.backgroundWidget != null)
		{
			UISprite bg = m_slider.backgroundWidget.GetComponent<UISprite>();
			if (m_slider.backgroundWidget.GetComponent<BoxCollider>() == null
				&& bg != null)
			{
				BoxCollider box_collider = m_slider.backgroundWidget.gameObject.AddComponent<BoxCollider>();
				box_collider.isTrigger = true;
				box_collider.size = new Vector3(bg.width + 2, bg.height + 2, 0);
			}		
		}
	}
	
	protected virtual void OnDestroy()
	{
		FingerGestures.OnFingerUp -= OnFingerUp;
	}

	protected virtual void Update()
	{

	}

	// コントローラーアクション転送
	public void OnBtnSliderValueChange()
	{
		if (!m_is_value_changed)
		{
			m_is_value_changed = true;
		}

		// slider_value follows the slider, except when the slider returns to the loaded value held
		// in slider_value_prev. OnFingerUp compares the two to decide whether to save.
		if (slider_value != m_slider.value && slider_value_prev != m_slider.value)
		{
			slider_value = m_slider.value;
		}
	}

	public void OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		if (m_is_value_changed && slider_value != slider_value_prev )
		{
			SaveParam();

			PlaySound();
		}

		m_is_value_changed = false;
	}

	/// <summary>
	/// パラメータの登録
	/// </summary>
	protected void LoadParam()
	{
		m_volume = OptionContext.volumeVoice;
		m_enable_sound = OptionContext.enableVoice;

		if( m_slider != null )
		{
			// A negative stored volume counts as 0. The result is divided by VOLUME_MAX into the
			// slider's 0 to 1 range; with a maximum of 10, a volume of 5 gives 0.5.
			float value_work = ( m_volume < 0 ) ? 0f : m_volume;
			value_work /= OptionContext.VOLUME_MAX;
			m_slider.value = value_work;
			slider_value = slider_value_prev = m_slider.value;
		}
	}

	/// <summary>
	/// パラメータの登録
	/// </summary>
	protected bool SaveParam()
	{
		if( m_slider != null )
		{
			// Converts back by rounding slider×10: 0.66 gives 7.1, which becomes 7, and 0.04 gives
			// 0.9, which becomes 0 and also turns voice off. A result outside 0..VOLUME_MAX is not
			// stored, and false is returned.
			m_volume = (int)(m_slider.value * 10 + 0.5f); 
		}

		if( 0 <= m_volume && m_volume <= OptionContext.VOLUME_MAX )
		{
			OptionContext.volumeVoice = m_volume;
			OptionContext.enableVoice = (m_volume > 0);
			CriAtomWrapper.SetCurrentVolume_Voice();
			return true;
		}

		return false;
	}

	/// <summary>
	/// サウンドのインゲーム中再生
	/// </summary>
	protected void PlaySound()
	{
		// Stops all playing sound effects first, so the confirmation sound plays on its own.
		SeManager.StopAllSE( string.Empty );
		SeManager.PlaySE (SECommonDef.BUTTON_OK, false);
	}
}
