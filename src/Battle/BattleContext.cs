/*
 * Keeps the player's battle settings (auto play, full auto play and battle speed) in local integer
 * storage. A separate set of keys is used while the current quest's type is 13. The static
 * constructor fills the public fields from storage on first use, so BattleDataManager.quest_base
 * must be readable by then. Each property writes through to storage on set. Each get reads storage
 * again and updates the matching field, so the fields only reflect the last property access.
 */
using UnityEngine;

namespace Battle
{
	public class BattleContext
	{
		//Key
		const string BATTLE_CONTEXT_BATTLE_SPEED	= "battle_context_battle_speed";
		const string BATTLE_CONTEXT_BATTLE_SPEED_SEIHA	= "battle_context_battle_speed_seiha";
		const string BATTLE_CONTEXT_IS_AUTO_PLAY	= "battle_context_is_auto_play";
		const string BATTLE_CONTEXT_IS_AUTO_PLAY_SEIHA = "battle_context_is_auto_play_seiha";
		const string BATTLE_CONTEXT_IS_FULL_AUTO_PLAY = "battle_context_is_full_auto_play";
		const string BATTLE_CONTEXT_IS_FULL_AUTO_PLAY_SEIHA = "battle_context_is_full_auto_play_seiha";
		
		/// <summary>
		/// The key is picked on every access, so it follows whichever quest is current at that
		/// moment rather than the quest from the first load.
		/// </summary>
		static string SpeedyKey
		{
			get
			{
				return BattleDataManager.quest_base.type == 13 ? BATTLE_CONTEXT_BATTLE_SPEED_SEIHA : BATTLE_CONTEXT_BATTLE_SPEED;
			}
		}

		static string AutoPlayKey
		{
			get
			{
				return BattleDataManager.quest_base.type == 13 ? BATTLE_CONTEXT_IS_AUTO_PLAY_SEIHA : BATTLE_CONTEXT_IS_AUTO_PLAY;
			}
		}

		static string FullAutoPlayKey
		{
			get
			{
				return BattleDataManager.quest_base.type == 13 ? BATTLE_CONTEXT_IS_FULL_AUTO_PLAY_SEIHA : BATTLE_CONTEXT_IS_FULL_AUTO_PLAY;
			}
		}

		public static bool isAutoPlay;
		public static BattleManager.BATTLE_SPEED battleSpeed;
		public static bool isFullAutoPlay;

		static BattleContext()
		{
			isAutoPlay = SystemFunction.LoadLocalInt(BATTLE_CONTEXT_IS_AUTO_PLAY, 0) == 0 ? false : true;
			// Falls back to X1 when no speed has been saved yet.
			battleSpeed = (BattleManager.BATTLE_SPEED)SystemFunction.LoadLocalInt(SpeedyKey, (int)BattleManager.BATTLE_SPEED.X1);
			isFullAutoPlay = SystemFunction.LoadLocalInt(FullAutoPlayKey, 0) == 0 ? false : true;
		}
		public static bool IsAutoPlay
		{
			set {
				isAutoPlay = value;
				// Booleans are stored as 1 or 0; the getters treat any nonzero value as true.
				int flg = value ? 1 : 0;
				SystemFunction.SaveLocalInt( AutoPlayKey, flg);
			}
			get {
				isAutoPlay = SystemFunction.LoadLocalInt(AutoPlayKey, 0) == 0 ? false : true;
				return isAutoPlay;
			}
		}
		public static BattleManager.BATTLE_SPEED BattleSpeed
		{
			set {
				battleSpeed = value;
				SystemFunction.SaveLocalInt( SpeedyKey, (int)battleSpeed );
			}
			get {
				battleSpeed = (BattleManager.BATTLE_SPEED)SystemFunction.LoadLocalInt(SpeedyKey, (int)BattleManager.BATTLE_SPEED.X1);
				return battleSpeed;
			}
		}
		public static bool IsFullAutoPlay
		{
			set {
				isFullAutoPlay = value;
				int flg = value ? 1 : 0;
				SystemFunction.SaveLocalInt( FullAutoPlayKey, flg);
			}
			get {
				isFullAutoPlay = SystemFunction.LoadLocalInt(FullAutoPlayKey, 0) == 0 ? false : true;
				return isFullAutoPlay;
			}
		}
	}
}
