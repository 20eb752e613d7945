// Stand-in for Unity's UnityEngine.Social and UnityEngine.SocialPlatforms: the device's game service
// (Game Center / Play Games). No such service is here: the local user is never signed in,
// Authenticate calls back with false, no achievements load (an empty list), progress reports fail
// and the achievements screen does not open.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		private static readonly ILocalUser user = new AbsentLocalUser();

		public static ILocalUser localUser
		{
			get { return user; }
		}

		public static void ShowAchievementsUI()
		{
		}

		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			if (callback != null)
			{
				callback(new IAchievement[0]);
			}
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (callback != null)
			{
				callback(false);
			}
		}

		private sealed class AbsentLocalUser : ILocalUser
		{
			public bool authenticated
			{
				get { return false; }
			}

			public void Authenticate(Action<bool> callback)
			{
				if (callback != null)
				{
					callback(false);
				}
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	// Stand-in for Unity's ILocalUser: the player signed in to the game service.
	public interface ILocalUser
	{
		bool authenticated { get; }

		void Authenticate(Action<bool> callback);
	}

	// Stand-in for Unity's IAchievement: one achievement of the player.
	public interface IAchievement
	{
		string id { get; }

		bool completed { get; }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	// Stand-in for Unity's GameCenterPlatform: iOS Game Center's extras; no Game Center is here.
	public class GameCenterPlatform
	{
		public static void ShowDefaultAchievementCompletionBanner(bool value)
		{
		}
	}
}
