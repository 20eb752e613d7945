// Stand-in for CRI Sofdec2 (CriMana, the CRIWARE movie middleware): CriMana.Player and the
// CriManaMovieController component. No frame is decoded or drawn: Start checks that the movie file
// is there (on disk, or a binder holding a bound CPK), then the player is Playing; as the movie's
// length is not read, a movie that does not loop has ended (PlayEnd) once the engine clock has moved
// on past the frame it started in, and a looping one plays until Stop. A missing file gives Error.
using System.IO;
using UnityEngine;

namespace CriMana
{
	public class Player
	{
		public enum Status
		{
			Stop,
			Ready,
			Playing,
			PlayEnd,
			Error,
		}

		private Status playStatus = Status.Stop;
		private CriFsBinder binder;
		private string moviePath;
		private bool loop;
		private float volume = 1.0f;
		private long seekFrame;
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

		public void SetFile(CriFsBinder binder, string moviePath)
		{
			this.binder = binder;
			this.moviePath = moviePath;
		}

		public void Loop(bool sw)
		{
			loop = sw;
		}

		public void SetVolume(float volume)
		{
			this.volume = volume;
		}

		public void SetSeekPosition(int frameNumber)
		{
			seekFrame = frameNumber;
		}

		public void Start()
		{
			bool found = binder != null ? binder.HasBinding : (!string.IsNullOrEmpty(moviePath) && File.Exists(moviePath));
			if (!found)
			{
				playStatus = Status.Error;
				return;
			}
			startTime = Time.time;
			playStatus = Status.Playing;
		}

		public void Stop()
		{
			playStatus = Status.Stop;
		}
	}
}

public class CriManaMovieController : MonoBehaviour
{
	public bool playOnStart;
	public bool useOriginalMaterial;
	public Material material;

	private CriMana.Player moviePlayer;

	public CriMana.Player player
	{
		get
		{
			if (moviePlayer == null)
			{
				moviePlayer = new CriMana.Player();
			}
			return moviePlayer;
		}
	}

	/// <summary>
	/// No frame is ever decoded into the material.
	/// </summary>
	public bool isMaterialAvailable
	{
		get { return false; }
	}
}
