/*
 * Shows a slider's 0–1 value on a label as a whole volume level scaled by
 * OptionContext.VOLUME_MAX.
 */
using UnityEngine;

public class SoundSliderValueUpdater : MonoBehaviour
{
	public UISlider m_slider;

	public UILabel m_txt;

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
	}

	protected virtual void OnDestroy()
	{
	}

	public void CallbackUpdateTxt()
	{
		if (!(m_slider == null) && !(m_txt == null))
		{
			// Adding 0.5 before truncating rounds to the nearest level: 0.47 with a max of 10
			// gives 5.2, shown as 5.
			int num = (int)(m_slider.value * (float)OptionContext.VOLUME_MAX + 0.5f);
			m_txt.text = num.ToString();
		}
	}
}
