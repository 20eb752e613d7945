/*
 * Holds one reward as either a prize (type, id, count) or a unit skill (unit and skill ids), with
 * display text and new flags set directly; each setter sets the kind and zeroes the other kind's
 * values.
 */
using UnityEngine;


namespace Subsecne
{
	public class RewardData
	{
		public enum RewardType { Prize, UnitSkill };

		public delegate void DelegatePrePlayRewardWin(System.Action onEndPrePlay);

		public DelegatePrePlayRewardWin OnPrePlay;

		public RewardType rewardType { get; private set; }

		public int prizeType { get; private set; }
		public int prizeId { get; private set; }
		public int num { get; private set; }
		public string title;
		public string message;
		public string message2;
		public string buttonLabel;
		public bool isNew = false;
		public bool isNewPilotChipSkin = false;

		public int unitID { get; private set; }
		public int skillID { get; private set; }



		public void SetPrizeData(int prizeType, int prizeID, int num)
		{
			rewardType = RewardType.Prize;
			this.prizeType = prizeType;
			prizeId = prizeID;
			this.num = num;
			// Zeroing the skill ids keeps a reused instance from keeping old skill data.
			unitID = 0;
			skillID = 0;
		}

		public void SetSkillData(int unitID, int skillID)
		{
			rewardType = RewardType.UnitSkill;
			// Prize values are cleared the same way for a skill reward.
			prizeType = 0;
			prizeId = 0;
			num = 0;
			this.unitID = unitID;
			this.skillID = skillID;
		}
	}
}
