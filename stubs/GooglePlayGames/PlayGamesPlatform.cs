// Stand-in for the Google Play Games plug-in (GooglePlayGames.PlayGamesPlatform), a sign-in
// service. No such service is here: sign-in always answers not signed in.
using System;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		private static PlayGamesPlatform instance;

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new PlayGamesPlatform();
				}
				return instance;
			}
		}

		public static PlayGamesPlatform Activate()
		{
			return Instance;
		}

		public void Authenticate(Action<bool> callback, bool silent)
		{
			if (callback != null)
			{
				callback(false);
			}
		}

		public void SignOut()
		{
		}
	}
}
