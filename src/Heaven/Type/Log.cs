/*
 * Holds the menu-banner tap ids as an enum whose values follow declaration order from 0.
 */
namespace Heaven.Type
{
	/// <summary>
	/// 操作ログの種類 (Heaven.ToolLog.SetLogAction)
	/// </summary>
	public static class Log
	{
		/// <summary>
		/// メニューのバナーをタップした
		/// </summary>
		public enum Action
		{
			/// <summary>
			/// MenuBannerQuest is 0 and MenuBannerTwitter 18; adding a banner anywhere but the end
			/// shifts the later values.
			/// </summary>
			MenuBannerQuest,
			MenuBannerChallenge,
			MenuBannerExperience,
			MenuBannerEvent,
			MenuBannerYoubi,
			MenuBannerUnitLevelup,
			MenuBannerUnitReinforce,
			MenuBannerUnitTenkou,
			MenuBannerGasyaLimit,
			MenuBannerGasyaSakaba,
			MenuBannerGasyaFriend,
			MenuBannerGasyaEvent,
			MenuBannerCardTrader,
			MenuBannerGoods,
			MenuBannerBrowser,
			MenuBannerEnemyAppear,
			MenuBannerBossLabel,
			MenuBannerWebView,
			MenuBannerTwitter,
		}
	}
}
