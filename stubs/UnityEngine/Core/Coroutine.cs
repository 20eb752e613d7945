// Stand-in for Unity's coroutine types: YieldInstruction, Coroutine, WaitForSeconds,
// WaitForEndOfFrame, WaitForFixedUpdate, WaitUntil, WaitWhile, CustomYieldInstruction and
// AsyncOperation. The engine (Engine.cs) resumes a coroutine once a frame, after Update, according
// to what it yielded:
//   null, WaitForFixedUpdate or any other value  -> the next frame
//   WaitForSeconds                             -> once Time.time has advanced by that many seconds
//   WaitForEndOfFrame                          -> at the end of the frame, after LateUpdate
//   Coroutine                                  -> once that coroutine has finished
//   IEnumerator (a nested routine)             -> runs it at once, inside, until it finishes
//   CustomYieldInstruction                     -> each frame while keepWaiting is true
//   AsyncOperation                             -> each frame until isDone
//   any object with a bool property isDone or keepWaiting -> each frame until isDone / while keepWaiting
// How other stand-ins plug in: an object a coroutine can wait on (WWW, UnityWebRequest's
// operation, AssetBundleRequest...) either derives from CustomYieldInstruction and overrides
// keepWaiting (e.g. `public class WWW : CustomYieldInstruction, IDisposable { public override bool
// keepWaiting { get { return !isDone; } } }`), or derives from AsyncOperation and calls the
// protected SetDone() (or overrides isDone), or just exposes a public bool isDone property.
// A stand-in that works on another thread (an HTTP call) also hands its Task to Engine.Track(task),
// so that the next frame waits for it and runs stay the same from one run to the next.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	// A running coroutine, as returned by MonoBehaviour.StartCoroutine; yielding it waits for its end.
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Root;
		internal string m_MethodName;
		internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;

		// what the coroutine waits for
		internal int m_WaitKind;
		internal int m_WaitFrame;
		internal float m_WaitTime;
		internal object m_WaitObject;

		internal Coroutine()
		{
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public virtual void Reset()
		{
		}
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		private Func<bool> m_Predicate;

		public WaitUntil(Func<bool> predicate)
		{
			m_Predicate = predicate;
		}

		public override bool keepWaiting
		{
			get { return !m_Predicate(); }
		}
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		private Func<bool> m_Predicate;

		public WaitWhile(Func<bool> predicate)
		{
			m_Predicate = predicate;
		}

		public override bool keepWaiting
		{
			get { return m_Predicate(); }
		}
	}

	// An engine operation that finishes later (a level load, an unload of unused assets).
	public class AsyncOperation : YieldInstruction
	{
		private bool m_IsDone;

		public AsyncOperation()
		{
		}

		internal AsyncOperation(bool done)
		{
			m_IsDone = done;
		}

		public virtual bool isDone
		{
			get { return m_IsDone; }
		}

		protected internal void SetDone()
		{
			m_IsDone = true;
		}
	}
}
