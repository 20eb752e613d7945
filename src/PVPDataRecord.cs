/*
 * Accumulates battle statistics in static state shared by all callers. Init first calls ClearData
 * to zero every counter and then creates fresh player and enemy BattleRecordData. The Add methods
 * increment counters or add damage. ClearData also nulls both records, so using GetPlayerRecord or
 * GetEnemyRecord after it, without Init, yields null.
 */
using UnityEngine;

public class PVPDataRecord
{
	public class BattleRecordData
	{
		public int maximumDamage;

		public int atkCount;

		public int useSkillCount;

		public int useMindCount;

		public BattleRecordData()
		{
			maximumDamage = 0;
			atkCount = 0;
			useSkillCount = 0;
			useMindCount = 0;
		}

		/// <summary>
		/// Keeps the running maximum, for example 120 then 80 leaves 120; since the start value is
		/// 0, negative damage never registers.
		/// </summary>
		public void MaximumDamage(int damage)
		{
			maximumDamage = Mathf.Max(damage, maximumDamage);
		}

		public void AddAtkCount()
		{
			atkCount++;
		}

		public void AddUseSkillCount()
		{
			useSkillCount++;
		}

		public void AddUseMindCount()
		{
			useMindCount++;
		}
	}

	public static int KillEnemyCount;

	public static int DeadCount;

	public static int CriticalCount;

	public static int GuardCount;

	public static int AvoidCount;

	public static int BossDamage;

	public static int AssistUserId;

	public static int AssistDamage;

	public static int BattleShipDamage;

	public static BattleRecordData PlayerRecord;

	public static BattleRecordData EnemyRecord;

	public static BattleRecordData GetPlayerRecord => PlayerRecord;

	public static BattleRecordData GetEnemyRecord => EnemyRecord;

	/// <summary>
	/// Increments KillEnemyCount, not a skill counter.
	/// </summary>
	public static void AddEnemySkillCount()
	{
		KillEnemyCount++;
	}

	public static void AddDeadCount()
	{
		DeadCount++;
	}

	public static void AddCriticalCount()
	{
		CriticalCount++;
	}

	public static void AddGuardCount()
	{
		GuardCount++;
	}

	public static void AddAvoidCount()
	{
		AvoidCount++;
	}

	public static void AddBossDamage(int damage)
	{
		BossDamage += damage;
	}

	public static void AddAssistDamage(int damage)
	{
		AssistDamage += damage;
	}

	/// <summary>
	/// Leaves AssistUserId untouched when assist or its assist_user is null, so it keeps whatever
	/// value was there, 0 after ClearData.
	/// </summary>
	public static void SetAssistData(SSvMultiBattleAssist assist)
	{
		if (assist != null && assist.assist_user != null)
		{
			AssistUserId = assist.assist_user.user_id;
		}
	}

	public static void AddBattleShipDamage(int damage)
	{
		BattleShipDamage += damage;
	}

	/// <summary>
	/// Order matters: ClearData nulls both records, so creating them first would have them wiped.
	/// </summary>
	public static void Init()
	{
		ClearData();
		PlayerRecord = new BattleRecordData();
		EnemyRecord = new BattleRecordData();
	}

	/// <summary>
	/// Resets every counter and drops both records; unlike Init, this does not recreate them.
	/// </summary>
	public static void ClearData()
	{
		KillEnemyCount = 0;
		DeadCount = 0;
		CriticalCount = 0;
		GuardCount = 0;
		AvoidCount = 0;
		BossDamage = 0;
		AssistUserId = 0;
		AssistDamage = 0;
		BattleShipDamage = 0;
		PlayerRecord = null;
		EnemyRecord = null;
	}
}
