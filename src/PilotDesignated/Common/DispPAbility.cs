using System;
using UnityEngine;

namespace PilotDesignated
{
namespace Common
{
	/// <summary>
	/// One pilot ability slot: the ability's icon, name, rank and cost, a badge, and a button that
	/// opens the ability's detail to learn it or raise its rank (AbilityDetail.Manager).
	/// dispTreeStatus holds the slot's on/off button on the ability tree.
	/// </summary>
	[Serializable]
	public class DispPAbility
	{
		/// <summary>
		/// How the slot's button is shown: as usual, or only as a way to see the details.
		/// </summary>
		public enum BtnEffect
		{
			Normal,
			DetailOnly
		}

		[Serializable]
		public class DispTreeStatus
		{
			public UIEventListener btnOnOff;
		}

		public GameObject parent;

		public UITexture icon;

		public UILabel name;

		public UILabel rank;

		public UILabel cost;

		public GameObject badge;

		public UIEventListener btn;

		/// <summary>
		/// Effect shown on the button when it is Normal; hidden for DetailOnly.
		/// </summary>
		public GameObject btnEffect;

		public DispTreeStatus dispTreeStatus;

		/// <summary>
		/// The ability shown, or an empty one when the slot is cleared.
		/// </summary>
		public SSvUserPilotChipSkill SkillInfo { get; private set; }

		/// <summary>
		/// Cost of the ability shown; 0 when the slot is empty.
		/// </summary>
		public int Cost { get; private set; }

		private bool isBadge;

		private PilotDesignated.TACTree.TreeView.DispContaints.Status status;

		public void InitDisp(SSvUserPilotChipSkill skill_, bool isBadge_, Action<PilotDesignated.AbilityDetail.Manager.Type, int, bool, bool> onFinishedExecution_)
		{
			SkillInfo = skill_;
			isBadge = isBadge_;
			SSvSkillUnitArenaPilotBaseData data = DataContext.GetSkillUnitArenaPilotBaseData(skill_.id, skill_.rank, false);
			Cost = (data != null) ? data.cost : 0;
			if (parent != null) parent.SetActive(true);
			if (name != null) name.text = (data != null) ? data.name : string.Empty;
			if (rank != null) rank.text = skill_.rank.ToString();
			if (cost != null) cost.text = Cost.ToString();
			if (icon != null && data != null && !string.IsNullOrEmpty(data.image))
			{
				TextureLoader.SetBasename(icon, TextureUtil.Path.ABILITY_ICON, data.image);
			}
			if (badge != null) badge.SetActive(isBadge_);
			if (btn != null)
			{
				// An ability not learned yet (rank 0) opens the detail to learn it, a learned one the
				// detail to raise its rank.
				btn.onClick = delegate(GameObject go)
				{
					if (SkillInfo.rank == 0)
					{
						PilotDesignated.AbilityDetail.Manager.SetupPAbilityGet(SkillInfo, onFinishedExecution_);
						return;
					}
					PilotDesignated.AbilityDetail.Manager.SetupPAbilityLvUP(SkillInfo, onFinishedExecution_);
				};
			}
		}

		/// <summary>
		/// Hides the slot and forgets its ability.
		/// </summary>
		public void ClearDisp()
		{
			ClearInfo();
			if (parent != null) parent.SetActive(false);
		}

		/// <summary>
		/// Forgets the slot's ability and empties its texts.
		/// </summary>
		public void ClearInfo()
		{
			SkillInfo = new SSvUserPilotChipSkill();
			Cost = 0;
			if (name != null) name.text = string.Empty;
			if (rank != null) rank.text = string.Empty;
			if (cost != null) cost.text = string.Empty;
			if (badge != null) badge.SetActive(false);
			if (btn != null) btn.onClick = null;
		}

		public void SetEnableBtn(bool isEnable_)
		{
			if (btn != null)
			{
				Collider collider = btn.GetComponent<Collider>();
				if (collider != null) collider.enabled = isEnable_;
			}
		}

		/// <summary>
		/// Draws the slot's ability again, for example after its rank has changed.
		/// </summary>
		public void RenewDisp()
		{
			if (SkillInfo == null || SkillInfo.id == 0)
			{
				return;
			}
			SSvSkillUnitArenaPilotBaseData data = DataContext.GetSkillUnitArenaPilotBaseData(SkillInfo.id, SkillInfo.rank, false);
			Cost = (data != null) ? data.cost : 0;
			if (name != null) name.text = (data != null) ? data.name : string.Empty;
			if (rank != null) rank.text = SkillInfo.rank.ToString();
			if (cost != null) cost.text = Cost.ToString();
		}

		/// <summary>
		/// Shows the badge again as set by InitDisp, while the slot can be selected.
		/// </summary>
		public void RenewBadge()
		{
			if (badge != null)
			{
				badge.SetActive(isBadge && status != PilotDesignated.TACTree.TreeView.DispContaints.Status.DISABLE);
			}
		}

		/// <summary>
		/// Shows the slot in its state on the ability tree, its ability drawn again (a rank just
		/// learned): hidden when disabled, and its on/off button usable only when it can be selected
		/// or is selected.
		/// </summary>
		public void SetDispStatus(PilotDesignated.TACTree.TreeView.DispContaints.Status status_)
		{
			status = status_;
			RenewDisp();
			if (parent != null)
			{
				parent.SetActive(status_ != PilotDesignated.TACTree.TreeView.DispContaints.Status.DISABLE);
			}
			if (dispTreeStatus != null && dispTreeStatus.btnOnOff != null)
			{
				Collider collider = dispTreeStatus.btnOnOff.GetComponent<Collider>();
				if (collider != null)
				{
					collider.enabled = status_ == PilotDesignated.TACTree.TreeView.DispContaints.Status.OPEN
						|| status_ == PilotDesignated.TACTree.TreeView.DispContaints.Status.SELECT;
				}
			}
			RenewBadge();
		}

		public void ChangeBtnEffect(BtnEffect btnEffect_)
		{
			if (btnEffect != null)
			{
				btnEffect.SetActive(btnEffect_ == BtnEffect.Normal);
			}
		}
	}
}
}
