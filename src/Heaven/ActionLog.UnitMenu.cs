/*
 * Maps the unit-menu screen's log ids onto ActionLog.ID, copying each from LogActionDef so either
 * name gives the same number.
 */
namespace Heaven
{
	public partial class ActionLog
	{
		/// <summary>
		/// 操作ログの種類: ユニットメニュー (値はLogActionDefのもの)
		/// </summary>
		public static class ID
		{
			public const int TOP_UNIT = LogActionDef.SCENE_UNIT_MENU;
			/// <summary>
			/// MENU1 through MENU8 are numbered by name only; their values are whatever
			/// LogActionDef gives, not 1 to 8.
			/// </summary>
			public const int TOP_UNIT_MENU1 = LogActionDef.UNIT_MENU_TEAMEDIT;
			public const int TOP_UNIT_MENU2 = LogActionDef.UNIT_MENU_SYNTHESIZATION;
			public const int TOP_UNIT_MENU3 = LogActionDef.UNIT_MENU_EVOLVE;
			public const int TOP_UNIT_MENU4 = LogActionDef.UNIT_MENU_REINFORCE;
			public const int TOP_UNIT_MENU5 = LogActionDef.UNIT_MENU_SELL;
			public const int TOP_UNIT_MENU6 = LogActionDef.UNIT_MENU_BELONGINGS;
			public const int TOP_UNIT_MENU7 = LogActionDef.UNIT_MENU_CHIP_TRADER;
			public const int TOP_UNIT_MENU8 = LogActionDef.UNIT_MENU_COLLECTION;
			/// <summary>
			/// Back takes the shared COMMON_BACK value.
			/// </summary>
			public const int BACK_BELU_BTN = LogActionDef.COMMON_BACK;
		}
	}
}
