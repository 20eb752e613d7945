/*
 * The friend sort types are paired with their display strings in a static array, and
 * GetFriendSortName looks up a type's string there. The strings come from Localization.Get when
 * the class's static fields are initialised. Every later lookup reuses those stored strings and
 * does not call Localization again.
 */
namespace SortAndFilterDef
{
	using System;

	/// <summary>
	/// The names of the friend list's sort orders, as for the guild list.
	/// </summary>
	public partial class SortAndFilterContext
	{
		/// <summary>
		/// There are 13 pairs, one per listed FriendSortType. A sort type left out of this array
		/// has no name, and GetFriendSortName returns null for it.
		/// </summary>
		public static readonly Tuple<FriendSortType, string>[] FriendSortNameList = new Tuple<FriendSortType, string>[]
		{
			new Tuple<FriendSortType, string>(FriendSortType.LOGIN_LATEST, Localization.Get("FRIEND_SORT_LOGIN_LATEST")),
			new Tuple<FriendSortType, string>(FriendSortType.RARITY_HIGH, Localization.Get("FRIEND_SORT_RARITY_HIGH")),
			new Tuple<FriendSortType, string>(FriendSortType.RARITY_LOW, Localization.Get("FRIEND_SORT_RARITY_LOW")),
			new Tuple<FriendSortType, string>(FriendSortType.RANK_HIGH, Localization.Get("FRIEND_SORT_RANK_HIGH")),
			new Tuple<FriendSortType, string>(FriendSortType.RANK_LOW, Localization.Get("FRIEND_SORT_RANK_LOW")),
			new Tuple<FriendSortType, string>(FriendSortType.LV_HIGH, Localization.Get("FRIEND_SORT_LV_HIGH")),
			new Tuple<FriendSortType, string>(FriendSortType.LV_LOW, Localization.Get("FRIEND_SORT_LV_LOW")),
			new Tuple<FriendSortType, string>(FriendSortType.TOTAL_HIGH, Localization.Get("FRIEND_SORT_TOTAL_HIGH")),
			new Tuple<FriendSortType, string>(FriendSortType.HP_HIGH, Localization.Get("FRIEND_SORT_HP_HIGH")),
			new Tuple<FriendSortType, string>(FriendSortType.ATK_HIGH, Localization.Get("FRIEND_SORT_ATK_HIGH")),
			new Tuple<FriendSortType, string>(FriendSortType.DEF_HIGH, Localization.Get("FRIEND_SORT_DEF_HIGH")),
			new Tuple<FriendSortType, string>(FriendSortType.AGI_HIGH, Localization.Get("FRIEND_SORT_AGI_HIGH")),
			new Tuple<FriendSortType, string>(FriendSortType.LOGIN_OLDEST, Localization.Get("FRIEND_SORT_LOGIN_OLDEST"))
		};

		public static string GetFriendSortName(FriendSortType sortType)
		{
			// Array.Find returns the first pair whose Item1 equals sortType, or null when there is
			// none. For example, LV_LOW gives the string stored from
			// Localization.Get("FRIEND_SORT_LV_LOW"). If a type appeared twice, only its first
			// entry would count.
			Tuple<FriendSortType, string> ret = Array.Find(FriendSortNameList, (Tuple<FriendSortType, string> t) => t.Item1 == sortType);

			if (ret != null)
			{
				return ret.Item2;
			}
			// Callers must handle null for a sort type that is not in the list.
			return null;
		}
	}
}
