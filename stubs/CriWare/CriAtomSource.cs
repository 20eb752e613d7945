// Stand-in for CRI ADX2's CriAtomSource component (a sound emitter playing one cue of a cue
// sheet). Nothing is heard: Play checks that the cue sheet is registered, then the source is
// Playing; as the cue's length is not read, a one-shot cue has ended (PlayEnd) once the engine
// clock has moved on past the frame it started in, and a looped cue plays until Stop.
using UnityEngine;

public class CriAtomSource : MonoBehaviour
{
	public enum Status
	{
		Stop,
		Playing,
		PlayEnd,
		Error,
	}

	public string cueSheet = string.Empty;
	public string cueName = string.Empty;
	public bool loop;
	public float volume = 1.0f;

	private Status playStatus = Status.Stop;
	private float startTime;

	public Status status
	{
		get
		{
			if (playStatus == Status.Playing && !loop && Time.time > startTime)
			{
				playStatus = Status.PlayEnd;
			}
			return playStatus;
		}
	}

	/// <summary>Plays the cue named by cueName.</summary>
	public void Play()
	{
		Begin();
	}

	/// <summary>Plays the cue with the given id in cueSheet.</summary>
	public void Play(int cueId)
	{
		Begin();
	}

	public void Stop()
	{
		playStatus = Status.Stop;
	}

	private void Begin()
	{
		if (CriAtom.GetCueSheet(cueSheet) == null)
		{
			playStatus = Status.Error;
			return;
		}
		startTime = Time.time;
		playStatus = Status.Playing;
	}
}
