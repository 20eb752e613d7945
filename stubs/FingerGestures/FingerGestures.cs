// Stand-in for the FingerGestures input plug-in: the finger table and the gesture events the game
// subscribes to. No touch screen is read here; the host feeds fingers in through the Raise*
// methods (for instance FingerGestures.RaiseTap(pos) for a tap), and each raise updates the
// finger's state on the engine clock and fires the events a real touch would fire.
using System.Collections.Generic;
using UnityEngine;

public class FingerGestures
{
	public enum FingerPhase
	{
		None,
		Began,
		Moved,
		Stationary,
		Ended,
	}

	public class Finger
	{
		internal int Index;
		public FingerPhase Phase = FingerPhase.None;
		public Vector2 Position;
		public Vector2 StartPosition;
		internal float StartTime;
		internal bool Moved;
	}

	public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerUpEventHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);
	public delegate void FingerMoveEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerDragMoveEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 delta);
	public delegate void TapEventHandler(Vector2 fingerPos);
	public delegate void LongPressEventHandler(Vector2 fingerPos);
	public delegate void DragMoveEventHandler(Vector2 fingerPos, Vector2 delta);
	public delegate void PinchMoveEventHandler(Vector2 fingerPos1, Vector2 fingerPos2, float delta);

	public static event FingerDownEventHandler OnFingerDown;
	public static event FingerUpEventHandler OnFingerUp;
	public static event FingerMoveEventHandler OnFingerMove;
	public static event FingerMoveEventHandler OnFingerMoveEnd;
	public static event FingerDragMoveEventHandler OnFingerDragMove;
	public static event TapEventHandler OnTap;
	public static event LongPressEventHandler OnLongPress;
	public static event DragMoveEventHandler OnDragMove;
	public static event PinchMoveEventHandler OnPinchMove;

	private const int FingerCount = 5;

	/// <summary>Seconds a finger stays down, unmoved, before its long press (RaiseLongPress).</summary>
	public const float LongPressDuration = 1f;

	private static FingerGestures instance;
	private static readonly Finger[] fingers = CreateFingers();
	private static readonly List<Finger> touches = new List<Finger>();
	private static float lastInputTime;

	public static FingerGestures Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new FingerGestures();
			}
			return instance;
		}
	}

	public int MaxFingers
	{
		get { return FingerCount; }
	}

	/// <summary>Seconds on the engine clock since the last finger input.</summary>
	public float IdleLength
	{
		get { return Time.time - lastInputTime; }
	}

	/// <summary>The fingers touching the screen now, in the order they went down.</summary>
	public static List<Finger> Touches
	{
		get { return touches; }
	}

	public static Finger GetFinger(int index)
	{
		if (index < 0 || index >= fingers.Length)
		{
			return null;
		}
		return fingers[index];
	}

	public static void RaiseFingerDown(int fingerIndex, Vector2 fingerPos)
	{
		Finger finger = GetFinger(fingerIndex);
		if (finger == null)
		{
			return;
		}
		lastInputTime = Time.time;
		finger.Phase = FingerPhase.Began;
		finger.Position = fingerPos;
		finger.StartPosition = fingerPos;
		finger.StartTime = Time.time;
		finger.Moved = false;
		if (!touches.Contains(finger))
		{
			touches.Add(finger);
		}
		if (OnFingerDown != null)
		{
			OnFingerDown(fingerIndex, fingerPos);
		}
	}

	public static void RaiseFingerMove(int fingerIndex, Vector2 fingerPos)
	{
		Finger finger = GetFinger(fingerIndex);
		if (finger == null || finger.Phase == FingerPhase.None || finger.Phase == FingerPhase.Ended)
		{
			return;
		}
		lastInputTime = Time.time;
		Vector2 delta = fingerPos - finger.Position;
		if (delta.sqrMagnitude == 0f)
		{
			// a finger held where it is stays stationary: no move or drag (a zero-length swipe is a tap)
			finger.Phase = FingerPhase.Stationary;
			return;
		}
		finger.Phase = FingerPhase.Moved;
		finger.Position = fingerPos;
		finger.Moved = true;
		if (OnFingerMove != null)
		{
			OnFingerMove(fingerIndex, fingerPos);
		}
		if (OnFingerDragMove != null)
		{
			OnFingerDragMove(fingerIndex, fingerPos, delta);
		}
		if (touches.Count == 1 && OnDragMove != null)
		{
			OnDragMove(fingerPos, delta);
		}
	}

	public static void RaiseFingerUp(int fingerIndex, Vector2 fingerPos)
	{
		Finger finger = GetFinger(fingerIndex);
		if (finger == null || finger.Phase == FingerPhase.None || finger.Phase == FingerPhase.Ended)
		{
			return;
		}
		lastInputTime = Time.time;
		finger.Phase = FingerPhase.Ended;
		finger.Position = fingerPos;
		touches.Remove(finger);
		if (finger.Moved && OnFingerMoveEnd != null)
		{
			OnFingerMoveEnd(fingerIndex, fingerPos);
		}
		if (OnFingerUp != null)
		{
			OnFingerUp(fingerIndex, fingerPos, Time.time - finger.StartTime);
		}
	}

	/// <summary>A tap: the first finger goes down and up at the position, then the tap fires.</summary>
	public static void RaiseTap(Vector2 fingerPos)
	{
		RaiseFingerDown(0, fingerPos);
		RaiseFingerUp(0, fingerPos);
		if (OnTap != null)
		{
			OnTap(fingerPos);
		}
	}

	public static void RaiseLongPress(Vector2 fingerPos)
	{
		lastInputTime = Time.time;
		if (OnLongPress != null)
		{
			OnLongPress(fingerPos);
		}
	}

	public static void RaisePinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta)
	{
		lastInputTime = Time.time;
		if (OnPinchMove != null)
		{
			OnPinchMove(fingerPos1, fingerPos2, delta);
		}
	}

	private static Finger[] CreateFingers()
	{
		Finger[] list = new Finger[FingerCount];
		for (int i = 0; i < list.Length; i++)
		{
			list[i] = new Finger();
			list[i].Index = i;
		}
		return list;
	}
}
