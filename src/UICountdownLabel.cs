/*
 * Animates a label's number toward a target over about m_total_frame frames. SetCounter clamps the
 * target and computes a fixed step; Update then runs OnUpdateCountdown each frame, which moves the
 * value one step, snaps on the last step and calls the finish callback once. SetValue shows a
 * number at once instead.
 */
using System;
using UnityEngine;

public class UICountdownLabel : MonoBehaviour
{
	public UILabel m_txt_num_label;

	public int m_total_frame = 30;

	public long m_val_min = 0L;

	public long m_val_max = 999999999L;

	private long m_val_num_tmp;

	private long m_val_num_interval;

	private long m_val_num_target;

	private Action m_on_finish;

	private Procedure m_proc = new Procedure();

	private SECommonDef m_count_se;

	public bool m_is_changing => m_val_num_tmp != m_val_num_target;

	private void Update()
	{
		if (m_proc != null)
		{
			m_proc.Execute();
		}
	}

	public int GetValue()
	{
		int result = 0;
		// Returns 0 when the label text is not an int.
		int.TryParse(m_txt_num_label.text.ToString(), out result);
		return result;
	}

	public void SetValue(int value)
	{
		m_val_num_tmp = value;
		m_val_num_target = value;
		m_val_num_interval = 0L;
		DrawCurrentNumber();
	}

	public void SetCounter(long target_value, Action on_finish = null, SECommonDef se = SECommonDef.NONE)
	{
		// A call made while a count is running is ignored.
		if (m_proc.Func != null)
		{
			return;
		}
		m_on_finish = on_finish;
		m_count_se = se;
		m_val_num_interval = 0L;
		if (target_value > m_val_max)
		{
			target_value = m_val_max;
		}
		if (target_value < m_val_min)
		{
			target_value = m_val_min;
		}
		m_val_num_target = target_value;
		StartCount();
	}

	private void DrawCurrentNumber()
	{
		m_txt_num_label.text = m_val_num_tmp.ToString();
	}

	private void StartCount()
	{
		CalcInterval();
		m_proc.Func = OnUpdateCountdown;
	}

	private void CalcInterval()
	{
		if (m_total_frame > 0)
		{
			// The step is the distance divided by the frame count, with a minimum of 1. From 0 to
			// 100 over 30 frames it steps by 3, reaches 99 after 33 frames and then snaps to 100.
			// From 0 to 10, the division gives 0, so it steps by 1 for ten frames.
			m_val_num_interval = ((m_val_num_target <= m_val_num_tmp) ? (m_val_num_tmp - m_val_num_target) : (m_val_num_target - m_val_num_tmp));
			m_val_num_interval /= m_total_frame;
			if (m_val_num_interval == 0)
			{
				m_val_num_interval = 1L;
			}
		}
		else
		{
			m_val_num_interval = 0L;
		}
	}

	private void OnUpdateCountdown()
	{
		// A zero step, from m_total_frame at or below 0, ends the count on the first frame.
		if (m_val_num_interval == 0L || m_val_num_tmp == m_val_num_target)
		{
			DrawCurrentNumber();
			if (m_on_finish != null)
			{
				m_on_finish();
				m_on_finish = null;
			}
			m_proc.Func = null;
		}
		else if (m_val_num_tmp > m_val_num_target)
		{
			ExecMinus();
		}
		else if (m_val_num_tmp < m_val_num_target)
		{
			ExecPlus();
		}
	}

	private void ExecMinus()
	{
		// The final step is shorter, so the value never passes the target.
		if (m_val_num_tmp - m_val_num_target < m_val_num_interval)
		{
			m_val_num_tmp = m_val_num_target;
		}
		else
		{
			m_val_num_tmp -= m_val_num_interval;
		}
		DrawCurrentNumber();
		// The sound plays on each step unless m_count_se is the enum's zero value.
		if (m_count_se != 0)
		{
			SeManager.PlaySE(m_count_se);
		}
	}

	private void ExecPlus()
	{
		if (m_val_num_target - m_val_num_tmp < m_val_num_interval)
		{
			m_val_num_tmp = m_val_num_target;
		}
		else
		{
			m_val_num_tmp += m_val_num_interval;
		}
		DrawCurrentNumber();
		if (m_count_se != 0)
		{
			SeManager.PlaySE(m_count_se);
		}
	}
}
