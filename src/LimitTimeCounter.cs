using System;
using UnityEngine;

/// <summary>
/// Counts down to a deadline and writes the time left to the UILabel on its object, each frame.
/// The text comes from one of three formats, for more than a day, more than an hour and less than
/// an hour, in which [day], [hour], [minute] and [second] are replaced by the parts of the time
/// left, each written with its number format (SetTimeFormatter, "00" for two digits). When the
/// time is up the count stops and the time-up callback runs once.
/// </summary>
public class LimitTimeCounter : MonoBehaviour
{
	/// <summary>
	/// Text written by ResetTimeCounter(true).
	/// </summary>
	public string ResetString = string.Empty;

	private UILabel m_label;

	private string m_formatDay;

	private string m_formatHour;

	private string m_formatLessHour;

	private string m_formatterDay = string.Empty;

	private string m_formatterHour = string.Empty;

	private string m_formatterMinute = string.Empty;

	private string m_formatterSecond = string.Empty;

	/// <summary>
	/// Deadline in seconds of server time (TimeManager.CurrentTime).
	/// </summary>
	private long m_deadend;

	private bool m_counting;

	private Action m_onTimeUp;

	private UILabel Label
	{
		get
		{
			if (m_label == null)
			{
				m_label = GetComponent<UILabel>();
			}
			return m_label;
		}
	}

	public void SetTimeDisplayFormat(string moreThanADay, string moreThanAnHour, string lessThanAnHour)
	{
		m_formatDay = moreThanADay;
		m_formatHour = moreThanAnHour;
		m_formatLessHour = lessThanAnHour;
	}

	public void SetTimeFormatter(string day, string hour, string minute, string second)
	{
		m_formatterDay = day;
		m_formatterHour = hour;
		m_formatterMinute = minute;
		m_formatterSecond = second;
	}

	/// <summary>
	/// Starts counting down to deadend, given in milliseconds. Without display formats, the label's
	/// present text is used as the format.
	/// </summary>
	public void SetTimeByDeadend(long deadend, Action onTimeUp = null)
	{
		m_deadend = deadend / 1000L;
		m_onTimeUp = onTimeUp;
		m_counting = true;
		if (m_formatDay == null && Label != null)
		{
			m_formatDay = m_formatHour = m_formatLessHour = Label.text;
		}
		UpdateDisplay();
	}

	/// <summary>
	/// Stops the count without calling the time-up callback; with showResetString the label shows
	/// ResetString.
	/// </summary>
	public void ResetTimeCounter(bool showResetString = true)
	{
		m_counting = false;
		m_onTimeUp = null;
		if (showResetString && Label != null)
		{
			Label.text = ResetString;
		}
	}

	private void Update()
	{
		if (m_counting)
		{
			UpdateDisplay();
		}
	}

	private void UpdateDisplay()
	{
		long remain = m_deadend - TimeManager.CurrentTime;
		if (remain < 0)
		{
			remain = 0;
		}
		if (Label != null)
		{
			Label.text = Format(remain);
		}
		if (remain == 0)
		{
			m_counting = false;
			Action onTimeUp = m_onTimeUp;
			m_onTimeUp = null;
			if (onTimeUp != null)
			{
				onTimeUp();
			}
		}
	}

	private string Format(long remain)
	{
		long day = remain / 86400L;
		long hour = remain / 3600L % 24L;
		long minute = remain / 60L % 60L;
		long second = remain % 60L;
		string format;
		if (remain >= 86400L)
		{
			format = m_formatDay;
		}
		else if (remain >= 3600L)
		{
			format = m_formatHour;
		}
		else
		{
			format = m_formatLessHour;
		}
		if (format == null)
		{
			return string.Empty;
		}
		return format.Replace("[day]", day.ToString(m_formatterDay))
			.Replace("[hour]", hour.ToString(m_formatterHour))
			.Replace("[minute]", minute.ToString(m_formatterMinute))
			.Replace("[second]", second.ToString(m_formatterSecond));
	}
}
