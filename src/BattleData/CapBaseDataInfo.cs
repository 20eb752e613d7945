/*
 * Groups one captain's base record with its two skill records and its regular and arena finisher
 * records.
 */
using BattleData;
using UnityEngine;

namespace BattleData
{
	public class CapBaseDataInfo
	{
		public SSvCaptainBaseData cap;

		public SSvSkillCaptainBaseData capSkill;

		public SSvSkillCaptainBaseData capSkill2;

		public SSvSkillFinisherCaptainBaseData finish;

		public SSvSkillFinisherCaptainArenaBaseData pvpFinish;
	}
}
