/*
 * Drives a count badge: negative input is clamped to zero, counts above 99 show an overflow sprite
 * with an empty label, 1 to 99 show the number, and zero hides the badge. SetBubbleString shows
 * free text instead and leaves the stored count unchanged.
 */
using UnityEngine;

public class UICounterBubble : MonoBehaviour
{
	public UILabel m_txt_num_label;

	public UISprite m_spr_bubble_bg;

	public const int m_val_num_max = 99;

	private int m_val_num_count;

	public void SetBubbleCount(int new_val)
	{
		// With a stored count of 2, AddBubbleCount(-5) stores 0 rather than -3.
		new_val = Mathf.Max(new_val, 0);
		m_val_num_count = new_val;
		if (m_val_num_count > m_val_num_max)
		{
			m_txt_num_label.text = string.Empty;
			m_spr_bubble_bg.spriteName = "icon_infobadge_99over";
			m_spr_bubble_bg.gameObject.SetActive(true);
		}
		else if (m_val_num_count > 0)
		{
			m_txt_num_label.text = m_val_num_count.ToString();
			m_spr_bubble_bg.spriteName = "icon_infobadge";
			m_spr_bubble_bg.gameObject.SetActive(true);
		}
		else
		{
			m_txt_num_label.text = string.Empty;
			m_spr_bubble_bg.gameObject.SetActive(false);
			m_spr_bubble_bg.spriteName = "icon_infobadge";
		}
	}

	public void AddBubbleCount(int plus_val)
	{
		SetBubbleCount(m_val_num_count + plus_val);
	}

	public int GetBubbleCount()
	{
		return m_val_num_count;
	}

	public bool IsBubbleActive()
	{
		return m_spr_bubble_bg.gameObject.activeSelf;
	}

	public void SetBubbleString(string txt_to_show = "")
	{
		m_spr_bubble_bg.spriteName = "icon_infobadge";
		m_txt_num_label.text = txt_to_show;
		// Visibility follows the label text, so an empty string hides the badge.
		m_spr_bubble_bg.gameObject.SetActive(m_txt_num_label.text != string.Empty);
	}
}
