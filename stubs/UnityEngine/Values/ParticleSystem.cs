// Stand-in for Unity's UnityEngine.ParticleSystem and ParticleSystemRenderer: no particles are made
// or drawn; the system keeps its settings and its play state. A playing system's time advances each
// frame; one that does not loop stops when its start delay plus duration have passed. A blank
// system (no settings written) has zero duration and does not loop, so it ends at once.
using System;

namespace UnityEngine
{
	public enum ParticleSystemScalingMode
	{
		Hierarchy = 0,
		Local = 1
	}

	public enum ParticleSystemRenderMode
	{
		Mesh = 4
	}

	public class ParticleSystemRenderer : Renderer
	{
		public ParticleSystemRenderMode renderMode;
	}

	public class ParticleSystem : Component
	{
		private float m_Duration;

		public bool loop;
		internal bool playOnAwake = true;
		public float startDelay;
		public Color startColor = Color.white;
		public ParticleSystemScalingMode scalingMode = ParticleSystemScalingMode.Local;

		[NonSerialized]
		private bool m_Playing;
		[NonSerialized]
		private bool m_Paused;
		[NonSerialized]
		private float m_Time;

		// seconds one cycle lasts
		public float duration { get { return m_Duration; } }

		public bool isPlaying { get { return m_Playing && !m_Paused; } }
		public bool isPaused { get { return m_Paused; } }

		private ParticleSystem[] Systems(bool withChildren)
		{
			return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new ParticleSystem[] { this };
		}

		public void Play()
		{
			Play(true);
		}

		public void Play(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
			{
				if (!ps.m_Playing || ps.m_Paused)
				{
					if (!ps.m_Paused)
					{
						ps.m_Time = 0f;
					}
					ps.m_Playing = true;
					ps.m_Paused = false;
					ps.CheckEnd();
				}
			}
		}

		public void Stop()
		{
			Stop(true);
		}

		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
			{
				ps.m_Playing = false;
				ps.m_Paused = false;
			}
		}

		public void Pause()
		{
			foreach (ParticleSystem ps in Systems(true))
			{
				if (ps.m_Playing)
				{
					ps.m_Paused = true;
				}
			}
		}

		// Removes the live particles: there are none.
		public void Clear(bool withChildren)
		{
		}

		// Alive while it plays (there are no particles left over to wait for).
		public bool IsAlive()
		{
			foreach (ParticleSystem ps in Systems(true))
			{
				if (ps.m_Playing)
				{
					return true;
				}
			}
			return false;
		}

		// Moves the systems on by t seconds and leaves them paused, as Unity does.
		public void Simulate(float t)
		{
			Simulate(t, true, false);
		}

		// withChildren takes the child systems too; restart starts them from time 0.
		public void Simulate(float t, bool withChildren, bool restart)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
			{
				if (!ps.m_Playing || restart)
				{
					ps.m_Time = 0f;
				}
				ps.m_Playing = true;
				ps.m_Paused = true;
				ps.m_Time += t;
				ps.CheckEnd();
			}
		}

		private void CheckEnd()
		{
			if (!loop && m_Time >= startDelay + m_Duration)
			{
				m_Playing = false;
				m_Paused = false;
			}
		}

		// Unity starts a system that plays on awake when its object comes alive.
		private void OnEnable()
		{
			if (playOnAwake)
			{
				Play(false);
			}
		}

		private void Update()
		{
			if (m_Playing && !m_Paused)
			{
				m_Time += Time.deltaTime;
				CheckEnd();
			}
		}
	}
}
