/*
 * Animates m_texAdd as a flipbook: every m_timeMax seconds one object is shown and the rest
 * hidden, with the index climbing through the list and then back down. At the bottom a random
 * pause comes before the next climb.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TexOverlayTest : MonoBehaviour {

	public List<GameObject> m_texAdd;

	protected int m_addNum;
	protected bool m_isMinus;
	protected bool m_isReady;
	protected float m_timer;
	protected int m_comboCount;
	protected Procedure m_proc = new Procedure();
	protected float m_timeMax = 0.03f;

	#region MONOBEHAVIOR
	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
		m_proc.Func = new Action(Init);
	}

	protected virtual void Update()
	{
		m_proc.Execute();
	}
	
	protected virtual void OnDestroy()
	{
	}
	
	#endregion

	public void Init() {
		// Needs at least two objects; otherwise the step stays Init and checks again every frame.
		if(m_texAdd == null || m_texAdd.Count < 2) {
			return;
		}

		for(int i = 0;i < m_texAdd.Count;i++) {
			m_texAdd[i].SetActive(false);
		}

		m_addNum = 0;
		m_isMinus = false;
		m_comboCount = 0;
		m_timer = m_timeMax;

		m_proc.Func = new Action(UpdateAnim);
	}

	protected void UpdateAnim() {
		m_timer -= Time.deltaTime;
		if(m_timer < 0.0f) {
			m_timer = m_timeMax;
			ExecChangeTexture();
		}
	}

	protected void ExecChangeTexture() {
		if(m_addNum == -1 && m_isMinus) {
			m_addNum = 0;
			m_isMinus = false;
		}
		else if(m_addNum == m_texAdd.Count && !m_isMinus) {
			m_addNum = m_texAdd.Count-1;
			m_isMinus = true;
		}

		if(m_isMinus) {
			m_addNum--;
			if(m_addNum == 0) {
				// The int form of Random.Range excludes its upper bound, so 2 to 5 seconds are
				// added. When that exceeds 4 and no repeat has happened yet, the pause is dropped;
				// the next bottom then resets the count.
				m_timer += UnityEngine.Random.Range(2,6);
				if(m_timer > 4.0f && m_comboCount < 1) {
					m_timer = 0.0f;
					m_comboCount++;
				}
				else {
					m_comboCount = 0;
				}
			}
		}
		else {
			m_addNum++;
		}

		for(int i = 0;i < m_texAdd.Count;i++) {
			if(i == m_addNum-1) {
				m_texAdd[i].SetActive(true);
			}
			else {
				m_texAdd[i].SetActive(false);
			}
		}
	}
}
