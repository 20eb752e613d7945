/*
 * Converts between unit roles, job types and mana. A unit's role picks a job, and the job picks a
 * cost mask of the kind ManaStocker cost checks accept, a stock colour index, and a sprite name.
 * Each lookup builds a small dictionary per call and falls back to a fixed default for keys it
 * does not list.
 */
using System.Collections;using System.Collections.Generic;


namespace BattleData
{
	/// <summary>
	/// 
	/// 戦闘用データユーティリティクラス
	/// 
	/// </summary>
	public static class BattleDataUtil
    {
        /// <summary>
        /// ロールの条件式からジョブタイプ取得します
        /// </summary>
        /// <returns>The job type.</returns>
        /// <param name="role">Role.</param>
        public static JOB_TYPE GetJobType( int role )
        {
            // Role 5 and any role not listed here fall back to FIGHTER.
            Dictionary< int, JOB_TYPE > _jobType = new Dictionary< int, JOB_TYPE >()
            {
                { 0, JOB_TYPE.FIGHTER },
                { 1, JOB_TYPE.SHOOTER },
                { 2, JOB_TYPE.TANK },
                { 3, JOB_TYPE.BRAVE },
                { 4, JOB_TYPE.CANNON },
                { 6, JOB_TYPE.ALL_FIGHTER },
                { 7, JOB_TYPE.ALL_SHOOTER },
            };
            
            if( _jobType.ContainsKey( role ) )
                return _jobType[ role ];
            
            return JOB_TYPE.FIGHTER;
        }

		/// <summary>
		/// Bit flags whose bit positions match the stock colour indices: YELLOW is bit 0, RED bit
		/// 1, BLUE bit 2, and ALMIGHTY bit 10 matches the wildcard index 10. MIX is 7, a cost mask
		/// that any of the three colours can pay.
		/// </summary>
		public enum ManaType
		{
			RED			= 1 << 1,
			YELLOW		= 1 << 0,
			BLUE		= 1 << 2,
			ALMIGHTY	= 1 << 10,
			MIX			= RED + YELLOW + BLUE,
		}

        /// <summary>
        /// マナタイプに応じたスプライト名を返す。
        /// </summary>
        public static string GetManaSpriteName(int manaType, bool unUseShift = false)
        {
            if (!unUseShift)
            {
			    // Turns a stock colour index into its flag, so 1 becomes 2 (RED) and 10 becomes
			    // 1024 (ALMIGHTY). With unUseShift the value is taken as a flag already, so 7
			    // finds MIX.
			    manaType = 1 << manaType;			// ビットシフトさせる
            }
            Dictionary<ManaType, string> list = new Dictionary<ManaType, string>() {
                {ManaType.RED , "mana_attacker"},
                {ManaType.YELLOW , "mana_shooter"},
                {ManaType.BLUE , "mana_defender"},
                {ManaType.ALMIGHTY , "mana_rainbow"},
                {ManaType.MIX, "mana_all_color" },
            };
            if (list.ContainsKey((ManaType)manaType))
            {
                return list[(ManaType)manaType];
            }
            // Index 3 shifts to 8, which matches no entry, so it gets an empty name.
            return string.Empty;
        }

        /// <summary>
        /// ジョブタイプに応じたマナの属性を返す。
        /// </summary>
        public static int GetManaType(JOB_TYPE jobType)
        {
            Dictionary<JOB_TYPE, ManaType> list = new Dictionary<JOB_TYPE, ManaType>()
            {
                {JOB_TYPE.FIGHTER, ManaType.RED },
                {JOB_TYPE.SHOOTER, ManaType.YELLOW },
                {JOB_TYPE.TANK, ManaType.BLUE },
                {JOB_TYPE.BRAVE, ManaType.MIX },
                {JOB_TYPE.CANNON, ManaType.MIX },
                {JOB_TYPE.ALL_FIGHTER, ManaType.MIX },
                {JOB_TYPE.ALL_SHOOTER, ManaType.MIX },
            };

            if (list.ContainsKey(jobType))
            {
                // Returns the flag value, which serves as one cost-entry mask. The four multi-role
                // jobs all get MIX (7), which any colour can pay.
                return (int)list[jobType];
            }
            // Unlisted jobs fall back to YELLOW, whose value is 1.
            return (int)ManaType.YELLOW;
        }

        /// <summary>
        /// Unlike GetManaType, this returns a stock colour index rather than a flag. Multi-role
        /// jobs map to the wildcard 10, and unlisted jobs fall back to 1.
        /// </summary>
        public static int GetManaColor(JOB_TYPE jobType)
        {
            Dictionary<JOB_TYPE, int> list = new Dictionary<JOB_TYPE, int>()
            {
                {JOB_TYPE.FIGHTER, 1 },	// Red
                {JOB_TYPE.SHOOTER, 0 },	// Yellow
                {JOB_TYPE.TANK, 2 },	// Blue
                {JOB_TYPE.BRAVE, 10 },
                {JOB_TYPE.CANNON, 10 },
                {JOB_TYPE.ALL_FIGHTER, 10 },
                {JOB_TYPE.ALL_SHOOTER, 10 },
			};

            if (list.ContainsKey(jobType))
            {
                return list[jobType];
            }
            return 1; // Red
        }

        /// <summary>
        /// ジョブタイプに応じたマナコストの配列を返す。
        /// </summary>
        public static int[] GetManaCost(int num, JOB_TYPE jobType)
        {
            List<int> manaCosts = new List<int>();
            int manaType = GetManaType(jobType);
            // Builds num copies of the job's mask. A num of zero or less yields an empty array,
            // which ManaStocker rejects as a cost.
            for (int i = 0; i < num; i++)
            {
                manaCosts.Add(manaType);
            }
            return manaCosts.ToArray();
        }

        /// <summary>
        /// JOBタイプに応じたマナコストを返す。
        /// </summary>
        public static int[] GetManaCost(int num, int uid)
        {
            SSvUnitBaseData userUnitStatusSheet = DataContext.GetUnitBaseData(uid, false);
            if (userUnitStatusSheet == null)
            {
                // Missing unit data falls back to a FIGHTER cost, which is num RED entries.
                return GetManaCost(num, JOB_TYPE.FIGHTER);
            }
            JOB_TYPE jobType = GetJobType(userUnitStatusSheet.role);
            return GetManaCost(num, jobType);
        }
    }
}
