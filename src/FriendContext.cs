/// <summary>
/// Turns a past timestamp into elapsed time against TimeManager.CurrentTime, keeping only the
/// coarsest non-zero unit. That unit is whole days (capped at 100), else hours, else minutes. The
/// static helpers share one cached instance, so each call overwrites its fields. For example, 7500
/// elapsed gives day 0 and hour 2, so TotalMin is 120 and the label uses the hour text.
/// </summary>
public class FriendContext
{
	public class ElapsedTimeInfo
	{
		private static ElapsedTimeInfo cache = new ElapsedTimeInfo(0L);

		private long day;

		private long hour;

		private long min;

		/// <summary>
		/// Converts only the one unit that is set back into minutes, so 2 hours gives 120 even if
		/// extra minutes elapsed.
		/// </summary>
		public long TotalMin
		{
			get
			{
				if (day > 0)
				{
					return day * 24 * 60;
				}
				if (hour > 0)
				{
					return hour * 60;
				}
				if (min > 0)
				{
					return min;
				}
				return 0L;
			}
		}

		public ElapsedTimeInfo(long time)
		{
			SetValue(time);
		}

		public static long GetSortValue(long time)
		{
			cache.SetValue(time);
			return cache.TotalMin;
		}

		public static string GetDispLabel(long time)
		{
			cache.SetValue(time);
			if (cache.day > 0)
			{
				return string.Format(Localization.Get("FRIEND_LAST_PLAY_DAY"), cache.day);
			}
			if (cache.hour > 0)
			{
				return string.Format(Localization.Get("FRIEND_LAST_PLAY_HOUR"), cache.hour);
			}
			if (cache.min > 0)
			{
				return string.Format(Localization.Get("FRIEND_LAST_PLAY_MIN"), cache.min);
			}
			return Localization.Get("FRIEND_LAST_PLAY_LESS_THEN_ONE_MINUTE");
		}

		public void SetValue(long time)
		{
			day = 0L;
			hour = 0L;
			min = 0L;
			long elapsed = TimeManager.CurrentTime - time;
			day = elapsed / 86400;
			if (day > 100)
			{
				day = 100L;
			}
			// Hours and minutes are computed only when no full day has passed. A timestamp in the
			// future makes every unit 0, which gives the under-one-minute label.
			if (day <= 0)
			{
				day = 0L;
				long totalHours = elapsed / 3600;
				hour = totalHours - day * 24;
				if (totalHours <= 0)
				{
					hour = 0L;
					min = elapsed / 60 - 60 * totalHours;
					if (min <= 0)
					{
						min = 0L;
					}
				}
			}
		}
	}

	public static string GetElapsedPlayTime(long lgTime)
	{
		return ElapsedTimeInfo.GetDispLabel(lgTime);
	}
}
