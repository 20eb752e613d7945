using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tweens the colour of a set of materials together: the first material's colour is the start,
/// and every material in the list gets the same colour each frame until the target is reached.
/// </summary>
public class MaterialColorTweener : MonoBehaviour
{
	/// <summary>
	/// The materials driven by this tweener; the first one gives the start colour.
	/// </summary>
	public List<Material> m_mat_list = new List<Material>();

	private Color m_from;
	private Color m_to;
	private float m_duration;
	private float m_elapsed;
	private bool m_ignore_time_scale;
	private bool m_playing;
	private Action m_on_finish;

	/// <summary>
	/// Adds a tweener for the material to the given object.
	/// </summary>
	public static MaterialColorTweener CreateNewMatTweener(Material mat, Transform parent)
	{
		MaterialColorTweener tweener = parent.gameObject.AddComponent<MaterialColorTweener>();
		tweener.AddMatList(mat);
		return tweener;
	}

	public void AddMatList(Material mat)
	{
		m_mat_list.Add(mat);
	}

	/// <summary>
	/// Starts the tween from the first material's current colour to the target over duration
	/// seconds; on_finish runs once at the end.
	/// </summary>
	public void StartTweenColor(Color to, float duration, bool ignore_time_scale, Action on_finish)
	{
		m_from = (m_mat_list.Count > 0 && m_mat_list[0] != null) ? m_mat_list[0].color : to;
		m_to = to;
		m_duration = duration;
		m_elapsed = 0f;
		m_ignore_time_scale = ignore_time_scale;
		m_on_finish = on_finish;
		m_playing = true;
	}

	void Update()
	{
		if (!m_playing)
		{
			return;
		}
		m_elapsed += m_ignore_time_scale ? Time.unscaledDeltaTime : Time.deltaTime;
		float t = (m_duration > 0f) ? Mathf.Clamp01(m_elapsed / m_duration) : 1f;
		SetColor(Color.Lerp(m_from, m_to, t));
		if (t < 1f)
		{
			return;
		}
		m_playing = false;
		if (m_on_finish != null)
		{
			Action on_finish = m_on_finish;
			m_on_finish = null;
			on_finish();
		}
	}

	private void SetColor(Color color)
	{
		for (int i = 0; i < m_mat_list.Count; i++)
		{
			if (m_mat_list[i] != null)
			{
				m_mat_list[i].color = color;
			}
		}
	}
}
