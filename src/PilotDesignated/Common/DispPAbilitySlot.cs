/*
 * Fills a fixed row of ability display slots from a pilot chip's skill array and shows used versus
 * total VC. InitDisp clears every slot, then fills slot i from skill i, so slot positions follow
 * the skill array. The other methods pass one call on to every slot in the row.
 */
namespace PilotDesignated.Common
{
    using System;
    using UnityEngine;

    /// <summary>
    /// 変換後の情報表示スロット
    /// </summary>
    [Serializable]
    public class DispPAbilitySlot
    {
        public DispPAbility[] dispPAbilityList;
        public UILabel txtTotalCostTitle;
        public UILabel txtTotalCost;

        /// <summary>
        /// 現在のVC使用
        /// </summary>
        public int UseCost { get; set; }

        /// <summary>
        /// 総VC
        /// </summary>
        public int TotalCost { get; set; }

        public void InitDisp(SSvInventoryPilotChip tgtPilot_, bool isBadge_ = true, Action<PilotDesignated.AbilityDetail.Manager.Type, int, bool, bool> onFinishedExecution_ = null)
        {
            this.ClearDisp();
            this.UseCost = 0;

            if (tgtPilot_.skill != null)
            {
                // Skills beyond the slot count are ignored, and slots past the skill count stay
                // cleared.
                for (int i = 0; i < tgtPilot_.skill.Length; i++)
                {
                    //dispPAbilityList.Lengthより長くなった時、Indexで参照エラーが発生するのでここでbreak
                    if (dispPAbilityList.Length <= i)
                    {
                        break;
                    }

                    SSvUserPilotChipSkill s = tgtPilot_.skill[i];
                    // An id or rank of 0 marks an empty skill: its slot stays cleared and adds
                    // nothing to UseCost.
                    if (s.id == 0 || s.rank == 0)
                    {
                        continue;
                    }
                    this.dispPAbilityList[i].InitDisp(s, isBadge_, onFinishedExecution_);

                    //VCは、ボタン表示中のみ教えてほしい
                    UseCost += this.dispPAbilityList[i].Cost;
                }
            }
            // The cap comes from the pilot's base id and rank, not from which skills are set. For
            // example, skills costing 2 and 3 with a cap of 10 show "5/10".
            TotalCost = DataContext.GetPilotSkillCostReflectedPilotRankBonus(tgtPilot_.b_id, tgtPilot_.rank);
            if (this.txtTotalCost != null)
            {
                this.txtTotalCost.text = UseCost.ToString() + "/" + TotalCost;
            }
            
        }

        /// <summary>
        /// ClearDisp and ClearInfo only forward to each slot's method of the same name.
        /// </summary>
        public void ClearDisp()
        {
            for (int i = 0; i < this.dispPAbilityList.Length; i++)
            {
                this.dispPAbilityList[i].ClearDisp();
            }
        }

        public void ClearInfo()
        {
            for (int i = 0; i < this.dispPAbilityList.Length; i++)
            {
                this.dispPAbilityList[i].ClearInfo();
            }
        }

        public void SetEnableSlotBtn(bool isEnable_)
        {
            for (int i = 0; i < this.dispPAbilityList.Length; i++)
            {
                this.dispPAbilityList[i].SetEnableBtn(isEnable_);
            }
        }

        /// <summary>
        /// ボタンエフェクト変更(点滅、光演出ON/OFF)
        /// </summary>
        public void ChangeSlotBtnEffect(DispPAbility.BtnEffect btnEffect_)
        {
            for (int i = 0; i < this.dispPAbilityList.Length; i++)
            {
                this.dispPAbilityList[i].ChangeBtnEffect(btnEffect_);
            }
        }

        /// <summary>
        /// Returns the parent of the first slot whose SkillInfo matches both id and rank, or null
        /// if none does. Every slot is checked, including ones left cleared by InitDisp.
        /// </summary>
        public GameObject GetSlotParent(int skillId_, int skillRank_)
        {
            for (int i = 0; i < this.dispPAbilityList.Length; i++)
            {
                if (this.dispPAbilityList[i].SkillInfo.id == skillId_
                 && this.dispPAbilityList[i].SkillInfo.rank == skillRank_)
                {
                    return this.dispPAbilityList[i].parent;
                }
            }
            return null;
        }
    }
}
