/*
 * Binds one ability node of the pilot tree view to its ability display, connector lines and tree
 * state. InitDisp records the slot number, skill, state and cost, wires the display's execution
 * callback so that it reaches the owner with the slot number added, and hangs a Containts
 * component on the node's object that points back here; InitDispOnly only draws. SetDispStatus
 * keeps the node's state and its connector lines in step.
 */
using System;
using UnityEngine;

namespace PilotDesignated
{
namespace TACTree
{
namespace TreeView
{
    [Serializable]
    public class DispContaints
    {
        public enum Status
        {
            DISABLE,       // 無効
            CLOSE,         // 枠線のみ
            OPEN,          // 選択可能
            SELECT,        // 選択中
            COSTOVER,      // CostOver
            DISCONNECT,    // 接続数が足りない
        }
        /// <summary>
        /// The display's execution result plus the slot number, so one handler can serve every
        /// node.
        /// </summary>
        public delegate void OnFinishedExecutionAppendNoDelegate(
            int no_, PilotDesignated.AbilityDetail.Manager.Type type_, int skillId_, bool isUseCp_, bool isDiscount_);

        public Common.DispPAbility dispPAbility;
        public Containts[] connectContaints;
        public UISprite[] lineList;

        int                           m_no;
        SSvUserPilotChipSkill         m_skill;
        public int No { get { return m_no; } }
        public SSvUserPilotChipSkill Skill { get { return m_skill; } }

        Status                        m_state;
        public Status State { get { return m_state; } }

        int                           m_cost;
        public int Cost { get { return m_cost; } }

        OnFinishedExecutionAppendNoDelegate m_onFinishedExecutionAppendNo;

        public GameObject ParentObject { get { return dispPAbility.parent; } }

        /// <summary>
        /// 名前のスロットNoからランクを取得する
        /// </summary>
        /// <returns></returns>
        public int GetRankByName()
        {
            // Takes the third underscore-separated part of the node object's name and parses what
            // follows its first four characters. Example: "a_b_xxxx12" gives 12; a name with fewer
            // parts or non-digits there throws.
            string name = dispPAbility.parent.name.Split('_')[2];
            int rank = int.Parse(name.Substring(4));
            return rank;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void InitDisp(
            int no_, SSvUserPilotChipSkill skill_, Status state_,
            OnFinishedExecutionAppendNoDelegate onFinishedExecutionAppendNo_=null,
            UIEventListener.VoidDelegate onClickEquipAbility_=null)
        {
            m_no    = no_;
            m_skill = skill_;
            m_state = state_;
            // Cost is computed from the skill's id and rank here only; SetDispStatus and
            // InitDispOnly leave it unchanged.
            m_cost  = DataUtil.GetAbilityCost(skill_.id, skill_.rank);
            m_onFinishedExecutionAppendNo = onFinishedExecutionAppendNo_;
            dispPAbility.InitDisp(skill_, true, OnFinishedExecution);
            dispPAbility.dispTreeStatus.btnOnOff.onClick = onClickEquipAbility_;
            SetDispStatus(m_state);

            // An existing component is reused, so repeated InitDisp calls repoint it instead of
            // stacking components.
            Containts containts = dispPAbility.parent.GetComponent<Containts>();
            if (containts == null)
            {
                containts = dispPAbility.parent.AddComponent<Containts>();
            }
            //本体
            containts.DispContaints = this;
        }

        /// <summary>
        /// 初期化のみ
        /// </summary>
        public void InitDispOnly(int no_, SSvUserPilotChipSkill skill_, Status state_)
        {
            // Leaves cost, the append callback and the button click as they were, and attaches no
            // Containts.
            m_no = no_;
            m_skill = skill_;
            m_state = state_;
            dispPAbility.InitDisp(skill_, false, null);
            SetDispStatus(m_state);
        }

        /// <summary>
        /// ボタン有効設定
        /// </summary>
        public void SetEnableBtn(bool isEnable_)
        {
            dispPAbility.SetEnableBtn(isEnable_);
            // The display's own button and the on/off switch take the same flag.
            dispPAbility.dispTreeStatus.btnOnOff.enabled = isEnable_;
        }

        public void RenewDisp()
        {
            dispPAbility.RenewDisp();
        }

        public void RenewBadge()
        {
            dispPAbility.RenewBadge();
        }

        /// <summary>
        /// Forwards the display's result with this node's slot number; with no handler set the
        /// result is dropped.
        /// </summary>
        private void OnFinishedExecution(PilotDesignated.AbilityDetail.Manager.Type type_, int skillId_, bool isUseCP_, bool isDiscount_)
        {
            if (m_onFinishedExecutionAppendNo != null)
            {
                m_onFinishedExecutionAppendNo(m_no, type_, skillId_, isUseCP_, isDiscount_);
            }
        }

        public void SetDispStatus(Status state_)
        {
            m_state = state_;
            dispPAbility.SetDispStatus(m_state);
            // lineList may be null for nodes without connector lines.
            if (lineList != null)
            {
                for (int index = 0; index < lineList.Length; ++index)
                {
                    // OPEN, SELECT and COSTOVER set every line to white at depth 50. The other
                    // three states change only lines that are not white: a white line in CLOSE
                    // keeps its colour and depth, while a line of (200,0,0,255) turns
                    // (128,128,128,255) at depth 49.
                    if (m_state != Status.CLOSE &&
                        m_state != Status.DISABLE &&
                        m_state != Status.DISCONNECT)
                    {
                        lineList[index].color = new Color32(255, 255, 255, 255);
                        lineList[index].depth = 50;
                    }
                    else
                    {
                        if (lineList[index].color != new Color32(255, 255, 255, 255))
                        {
                            lineList[index].color = new Color32(128, 128, 128, 255);
                            lineList[index].depth = 49;
                        }
                    }
                }
            }
        }
    }
}
}
}
