/*
 * Plays a touch particle effect made of one-shot and looping particle systems, and reports when
 * all of them have died out. Play starts every system, and Stop stops only the looping ones so the
 * effect can finish. Update polls IsAlive each frame and calls DoneDelegate once when nothing is
 * alive. While Time.timeScale is zero, Update steps the one-shot systems by hand so they keep
 * animating during a pause.
 */
using System;
using UnityEngine;

public class TouchEffect : MonoBehaviour 
{
	//============================================================
	//============================================================
	//#serializedField
	//============================================================
	//============================================================
	[SerializeField]
	private ParticleSystem[] m_ParticleInit;

	[SerializeField]
	private ParticleSystem[] m_ParticleLoop;

	//============================================================
	//============================================================
	//#public 
	//============================================================
	//============================================================

	public System.Action<TouchEffect> DoneDelegate
	{
		get;
		set;
	}

	public bool IsAlive 
	{
		get
		{
			// True while any system in either array is alive, so a looping system keeps the effect
			// running until Stop is called.
			for (int idx = 0; idx < m_ParticleInit.Length; ++idx)
			{
				if (m_ParticleInit[idx].IsAlive()) return true;
			}
			for (int idx = 0; idx < m_ParticleLoop.Length; ++idx)
			{
				if (m_ParticleLoop[idx].IsAlive()) return true;
			}
			return false;
		}
	}
	
	//============================================================
	//============================================================
	//#private
	//============================================================
	//============================================================

	private bool m_Playing;

	private bool m_Paused;

	void Awake()
	{
		foreach (var item in m_ParticleInit)
		{
			foreach (Material ma in item.GetComponent<Renderer>().materials)
			{
				// 4000 is Unity's Overlay render queue, so these particles draw after geometry and
				// transparent objects.
				ma.renderQueue = 4000;
			}
		}

		foreach (var item in m_ParticleLoop)
		{
			foreach (Material ma in item.GetComponent<Renderer>().materials)
			{
				ma.renderQueue = 4000;
			}
		}
	}

	void Start ()
	{
		m_Paused = false;
	}

	void Update () 
	{
		if (m_Playing)
		{
			if (!IsAlive) 
			{
				// DoneDelegate fires once per Play, since m_Playing is cleared right after.
				if (DoneDelegate != null) 
				{
					DoneDelegate(this);
				}
				m_Playing = false;
			} 
			else 
			{
				if (Time.timeScale == 0.0f) 
				{
					for (int idx = 0; idx < m_ParticleInit.Length; ++idx) 
					{
						// With restart false, Simulate advances from the current time by
						// fixedDeltaTime, because scaled time no longer moves. Looping systems are
						// not stepped.
						m_ParticleInit[idx].Simulate(Time.fixedDeltaTime, true, false);
					}
					m_Paused = true;
				} 
				else if (m_Paused)  
				{
					// Simulate leaves the systems paused, so once time resumes, each paused
					// one-shot system is played again once.
					for (int idx = 0; idx < m_ParticleInit.Length; ++idx) 
					{
						if (m_ParticleInit[idx].isPaused)
						{
							m_ParticleInit[idx].Play();
						}
					}
					m_Paused = false;
				}
			}
		}
	}
	
	void OnDestroy()
	{
	}

	//============================================================
	//============================================================
	//#public
	//============================================================
	//============================================================
	public void Play()
	{
		for (int idx = 0; idx < m_ParticleInit.Length; ++idx)
		{
			m_ParticleInit[idx].Play();
		}
		for (int idx = 0; idx < m_ParticleLoop.Length; ++idx) 
		{
			m_ParticleLoop[idx].Play();
		}
		// Arms the polling in Update; calling Play again before the effect ends simply restarts
		// the systems.
		m_Playing = true;
	}

	public void Stop()
	{
		// Only the looping systems are stopped; the one-shot systems finish on their own, after
		// which Update reports the effect done.
		for (int idx = 0; idx < m_ParticleLoop.Length; ++idx)
		{
			m_ParticleLoop[idx].Stop();
		}
	}
}
