// Stand-in for Unity's legacy animation component (UnityEngine.Animation, AnimationState,
// AnimationClip): nothing is posed, but the play state is kept. A playing state's time advances
// each frame by Time.deltaTime * speed, sending the clip's animation events it passes; a Once/Default state stops (and rewinds) when its time
// passes the clip's length, so a clip of unknown (zero) length ends at once; Loop, PingPong and
// ClampForever go on until stopped. A name that has no clip yet gets a blank clip of zero length,
// as a placeholder would.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Once = 1,
		Loop = 2,
		PingPong = 4,
		Default = 0,
		ClampForever = 8
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	public enum QueueMode
	{
		CompleteOthers = 0,
		PlayNow = 2
	}

	public class AnimationClip : Object
	{
		private float m_Length;

		public AnimationClip()
		{
		}

		// Seconds; a blank clip knows none and has zero length (a prefab's clip gives its own).
		public float length { get { return m_Length; } internal set { m_Length = value; } }

		// The clip's animation events (a prefab's data): at its time, the playing clip sends the
		// method, with its parameter (or none), to the components of the Animation's object.
		internal List<KeyValuePair<float, string[]>> m_Events = new List<KeyValuePair<float, string[]>>();

		public WrapMode wrapMode;

		// Poses the object at the given time: there is no pose to apply here.
		public void SampleAnimation(GameObject go, float time)
		{
		}
	}

	public class AnimationState
	{
		private readonly Animation m_Animation;
		private readonly AnimationClip m_Clip;
		private readonly string m_Name;
		private float m_Time;
		private WrapMode m_WrapMode;

		public float speed = 1f;
		internal int layer;

		internal bool m_Queued;
		internal QueueMode m_QueueMode;

		internal AnimationState(Animation animation, AnimationClip clip, string name)
		{
			m_Animation = animation;
			m_Clip = clip;
			m_Name = name;
			m_WrapMode = clip.wrapMode;
		}

		public AnimationClip clip { get { return m_Clip; } }

		public string name { get { return m_Name; } }

		public bool enabled;

		public float length { get { return m_Clip.length; } }

		public float time { get { return m_Time; } set { m_Time = value; } }

		public float normalizedTime
		{
			get { return length > 0f ? m_Time / length : 1f; }
			set { m_Time = value * length; }
		}

		// Default means: the Animation's own wrap mode.
		public WrapMode wrapMode { get { return m_WrapMode; } set { m_WrapMode = value; } }

		internal WrapMode EffectiveWrapMode
		{
			get { return m_WrapMode != WrapMode.Default ? m_WrapMode : m_Animation.wrapMode; }
		}

		// Whether an enabled state is still running at its current time.
		internal bool Running
		{
			get
			{
				if (!enabled)
				{
					return false;
				}
				WrapMode w = EffectiveWrapMode;
				if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever)
				{
					return true;
				}
				return speed >= 0f ? m_Time < length : m_Time > 0f;
			}
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		// the clips the component holds and the names they are held under (a prefab's data)
		private List<AnimationClip> m_Clips = new List<AnimationClip>();
		private List<string> m_ClipNames = new List<string>();
		private int m_DefaultClip = -1;

		public bool playAutomatically = true;
		public bool animatePhysics;
		public WrapMode wrapMode;

		[NonSerialized]
		private List<AnimationState> m_States;

		private List<AnimationState> States
		{
			get
			{
				if (m_States == null)
				{
					m_States = new List<AnimationState>();
					for (int i = 0; i < m_Clips.Count; i++)
					{
						m_States.Add(new AnimationState(this, m_Clips[i], m_ClipNames[i]));
					}
				}
				return m_States;
			}
		}

		private AnimationState Find(string name)
		{
			foreach (AnimationState s in States)
			{
				if (!s.m_Queued && s.name == name)
				{
					return s;
				}
			}
			return null;
		}

		// The state of that name; a name with no clip gets a blank one.
		private AnimationState FindOrAdd(string name)
		{
			AnimationState s = Find(name);
			if (s == null)
			{
				AnimationClip blank = new AnimationClip();
				blank.name = name;
				AddClip(blank, name);
				s = Find(name);
			}
			return s;
		}

		// The default clip; a component with none gets a blank one.
		public AnimationClip clip
		{
			get
			{
				if (m_DefaultClip < 0)
				{
					if (m_Clips.Count == 0)
					{
						AnimationClip blank = new AnimationClip();
						blank.name = string.Empty;
						AddClip(blank, blank.name);
					}
					m_DefaultClip = 0;
				}
				return m_Clips[m_DefaultClip];
			}
			set
			{
				if ((object)value == null)
				{
					m_DefaultClip = -1;
					return;
				}
				int i = m_Clips.IndexOf(value);
				if (i < 0)
				{
					AddClip(value, value.name);
					i = m_Clips.Count - 1;
				}
				m_DefaultClip = i;
			}
		}

		public AnimationState this[string name]
		{
			get { return FindOrAdd(name); }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState old = Find(newName);
			if (old != null)
			{
				int i = m_ClipNames.IndexOf(newName);
				m_Clips[i] = clip;
				States[States.IndexOf(old)] = new AnimationState(this, clip, newName);
				return;
			}
			m_Clips.Add(clip);
			m_ClipNames.Add(newName);
			if (m_States != null)
			{
				m_States.Add(new AnimationState(this, clip, newName));
			}
		}

		public AnimationClip GetClip(string name)
		{
			int i = m_ClipNames.IndexOf(name);
			return i < 0 ? null : m_Clips[i];
		}

		public bool HasClip(string name)
		{
			return m_ClipNames.Contains(name);
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in States)
				{
					if (s.Running)
					{
						return true;
					}
				}
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			foreach (AnimationState s in States)
			{
				if (s.name == name && s.Running)
				{
					return true;
				}
			}
			return false;
		}

		public bool Play()
		{
			return Play(clip.name, PlayMode.StopSameLayer);
		}

		public bool Play(string animation)
		{
			return Play(animation, PlayMode.StopSameLayer);
		}

		// Stops the others; a state already playing goes on from where it is, as in Unity.
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState target = FindOrAdd(animation);
			foreach (AnimationState s in States.ToArray())
			{
				if (s != target && (mode == PlayMode.StopAll || s.layer == target.layer))
				{
					StopState(s);
				}
			}
			if (!target.Running)
			{
				target.time = 0f;
			}
			target.enabled = true;
			return true;
		}

		public void CrossFade(string animation)
		{
			Play(animation, PlayMode.StopSameLayer);
		}

		// The blend is not computed: the target plays at once.
		public void CrossFade(string animation, float fadeLength)
		{
			Play(animation, PlayMode.StopSameLayer);
		}

		public AnimationState PlayQueued(string animation)
		{
			return PlayQueued(animation, QueueMode.CompleteOthers);
		}

		// A copy of the state that starts when the others have finished (CompleteOthers) or at once (PlayNow).
		public AnimationState PlayQueued(string animation, QueueMode queue)
		{
			AnimationState source = FindOrAdd(animation);
			AnimationState copy = new AnimationState(this, source.clip, source.name);
			copy.m_Queued = true;
			copy.m_QueueMode = queue;
			copy.speed = source.speed;
			copy.layer = source.layer;
			copy.wrapMode = source.wrapMode;
			States.Add(copy);
			if (queue == QueueMode.PlayNow || !isPlaying)
			{
				StartQueued(copy);
			}
			return copy;
		}

		public AnimationState CrossFadeQueued(string animation)
		{
			return PlayQueued(animation, QueueMode.CompleteOthers);
		}

		private void StartQueued(AnimationState s)
		{
			s.m_QueueMode = QueueMode.PlayNow;
			s.time = 0f;
			s.enabled = true;
		}

		private void StopState(AnimationState s)
		{
			s.enabled = false;
			s.time = 0f;
			if (s.m_Queued)
			{
				States.Remove(s);
			}
		}

		public void Stop()
		{
			foreach (AnimationState s in States.ToArray())
			{
				StopState(s);
			}
		}

		public void Stop(string name)
		{
			foreach (AnimationState s in States.ToArray())
			{
				if (s.name == name)
				{
					StopState(s);
				}
			}
		}

		public void Rewind()
		{
			foreach (AnimationState s in States)
			{
				s.time = 0f;
			}
		}

		public void Rewind(string name)
		{
			foreach (AnimationState s in States)
			{
				if (s.name == name)
				{
					s.time = 0f;
				}
			}
		}

		// Applies the current pose: there is none to apply.
		public void Sample()
		{
		}

		public IEnumerator GetEnumerator()
		{
			return States.FindAll(s => !s.m_Queued).GetEnumerator();
		}

		// Unity starts the default clip when the component comes alive.
		private void OnEnable()
		{
			if (playAutomatically && m_DefaultClip >= 0)
			{
				Play();
			}
		}

		// Sends the events of the state's clip whose time the state passed this frame (from
		// `before`, exclusive, to its time now, inclusive; a start at 0 includes 0), as Unity does.
		private void FireEvents(AnimationState s, float before)
		{
			float length = s.length;
			foreach (KeyValuePair<float, string[]> e in s.clip.m_Events)
			{
				// a looping state passes the event once each round
				float at = e.Key;
				while (at <= s.time)
				{
					if (at > before || (at == 0f && before == 0f))
					{
						if (e.Value.Length > 1)
						{
							int number;
							SendMessage(e.Value[0], int.TryParse(e.Value[1], out number) ? (object)number : e.Value[1], SendMessageOptions.DontRequireReceiver);
						}
						else
						{
							SendMessage(e.Value[0], SendMessageOptions.DontRequireReceiver);
						}
					}
					if (length <= 0f || !(s.EffectiveWrapMode == WrapMode.Loop))
					{
						break;
					}
					at += length;
				}
			}
		}

		// The engine's frame: advance the playing states, end the finished ones, start queued ones.
		private void Update()
		{
			float dt = Time.deltaTime;
			foreach (AnimationState s in States.ToArray())
			{
				if (!s.enabled || (s.m_Queued && s.m_QueueMode == QueueMode.CompleteOthers))
				{
					continue;
				}
				float before = s.time;
				s.time += dt * s.speed;
				FireEvents(s, before);
				if (!s.Running)
				{
					StopState(s);
				}
			}
			foreach (AnimationState s in States.ToArray())
			{
				if (s.m_Queued && s.m_QueueMode == QueueMode.CompleteOthers)
				{
					bool othersDone = true;
					foreach (AnimationState o in States)
					{
						if (o != s && o.Running && !(o.m_Queued && o.m_QueueMode == QueueMode.CompleteOthers))
						{
							othersDone = false;
						}
					}
					if (othersDone)
					{
						StartQueued(s);
					}
					break;
				}
			}
		}
	}
}
