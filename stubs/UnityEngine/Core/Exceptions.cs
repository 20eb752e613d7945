// Stand-in for Unity's UnityEngine.MissingReferenceException: thrown when the game uses an engine
// object that has been destroyed (here by GameObject.SetActive, the use the game guards against).
using System;

namespace UnityEngine
{
	public class MissingReferenceException : Exception
	{
		public MissingReferenceException()
		{
		}

		public MissingReferenceException(string message) : base(message)
		{
		}
	}
}
