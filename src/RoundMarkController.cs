/*
 * Lays out a row of marker dots, one per banner, and moves a single highlight object onto the
 * selected dot. InitContainers rebuilds the row by cloning the template m_ContainerZero beside it
 * under the same parent. ClearContainers destroys the clones and hides the template. SetLightFocus
 * places the highlight at a dot's local position and ignores out-of-range indices.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoundMarkController : MonoBehaviour
{
	public GameObject m_ContainerZero;

	public List<GameObject> m_ContainerList;

	public GameObject m_LightMark;

	public int m_interval = 24;

	private int m_mark_max;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnDestory()
	{
	}

	/// <summary>
	/// Dots are spaced by m_interval with the row centred on zero using integer arithmetic. With
	/// interval 24 and 3 dots, the first x is 24 * -2 / 2 = -24, giving -24, 0, 24; with 4 dots it
	/// is -36, giving -36, -12, 12, 36. The highlight starts on the first dot.
	/// </summary>
	public void InitContainers(int ball_num)
	{
		this.ClearContainers();
		if (ball_num > 0)
		{
			this.m_ContainerList = new List<GameObject>();
			float num = (float)(this.m_interval * -(ball_num - 1) / 2);
			this.m_ContainerList.Add(this.m_ContainerZero);
			this.m_ContainerList[0].transform.localPosition = new Vector3(num, 0f, 0f);
			this.m_ContainerList[0].SetActive(true);
			for (int i = 1; i < ball_num; i++)
			{
				num += (float)this.m_interval;
				this.m_ContainerList.Add(UnityEngine.Object.Instantiate<GameObject>(this.m_ContainerZero));
				this.m_ContainerList[i].transform.parent = this.m_ContainerList[0].transform.parent;
				this.m_ContainerList[i].transform.localScale = Vector3.one;
				this.m_ContainerList[i].transform.localPosition = new Vector3(num, 0f, 0f);
				this.m_ContainerList[i].name = this.m_ContainerZero.name + "_" + i;
			}
			if (this.m_LightMark != null)
			{
				this.ExecSetLightPos(this.m_ContainerList[0].transform.localPosition);
				this.m_LightMark.SetActive(true);
			}
			this.m_mark_max = ball_num;
		}
	}

	public void ClearContainers()
	{
		if (this.m_ContainerList != null && this.m_ContainerList.Count > 1)
		{
			// Destroys from the end down to index 1; index 0 is the template itself and is only
			// reset and hidden.
			for (int i = this.m_ContainerList.Count - 1; i > 0; i--)
			{
				UnityEngine.Object.Destroy(this.m_ContainerList[i]);
			}
		}
		if (this.m_ContainerZero != null)
		{
			this.m_ContainerZero.transform.localPosition = Vector3.zero;
			this.m_ContainerZero.SetActive(false);
		}
		if (this.m_LightMark != null)
		{
			this.ExecSetLightPos(Vector3.zero);
			this.m_LightMark.SetActive(false);
		}
		this.m_ContainerList = null;
		this.m_mark_max = 0;
	}

	public void SetLightFocus(int to_pos)
	{
		if (this.m_ContainerList != null && to_pos > -1 && to_pos < this.m_ContainerList.Count)
		{
			this.ExecSetLightPos(this.m_ContainerList[to_pos].transform.localPosition);
		}
	}

	private void ExecSetLightPos(Vector3 to_pos)
	{
		if (this.m_LightMark != null)
		{
			this.m_LightMark.transform.localPosition = to_pos;
		}
	}
}
